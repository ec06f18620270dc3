/*
 * A Windows Forms window for editing a tree of configured devices, talking to them over a serial
 * port, controlling a Windows service and browsing database history with graphs and Excel export.
 * On load it restores the device list and proxy settings from an auto-save file and reopens saved
 * serial settings. On close it writes both back, so the project survives between runs. Most
 * handlers pass work to configurationController_, serializationCntrl, dbManager or graphManager.
 * The form itself owns the shared state: comManager, proxySettings and the client-list timer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Linq;
using System.Text;
using System.Threading;
using System.IO;
using System.Xml.Linq;
using System.Windows.Forms;
using DevComponents.Tree;
using TalveVio;
using SquidConfigurator2;
using SquidConfigurator2.ConfigurationView;
using System.Security.Cryptography.X509Certificates;
using log4net;
using System.Data.SQLite;
using SquidConfigurator2.Layout;

namespace TestTree
{
    public class SquidConfiguratorForm : Form
    {
		/// <summary>
		/// Handles open, save, save-as and auto-save of the device list together with the proxy
		/// settings. Its DocumentNameChangedEvent is wired in the constructor so that saving
		/// retitles the window.
		/// </summary>
		private NetModelSerController serializationCntrl = new NetModelSerController();		
		/// <summary>
		/// This default instance is replaced in SquidConfiguratorForm_Load when saved serial
		/// settings exist. The port dialog, CommandWriter instances and FormClosing all use
		/// whichever instance the field holds at that moment.
		/// </summary>
		private CommunicationManager comManager = new CommunicationManager();		
		private PrintDialog printDialog = new PrintDialog();
		/// <summary>
		/// Kept in the model type. It is turned into the TalveVio type with
		/// ProxyInterfaceAdaptor.Convert on every save and converted back after every load.
		/// </summary>
		private SquidConfigurator2.model.ProxySettings proxySettings = new SquidConfigurator2.model.ProxySettings(); 

		private SquidServiceManager.ServiceManager serviceManager_;
		/// <summary>
		/// The folder of the entry assembly, used only to locate clients.xml. The auto-save file
		/// and the serial settings file are opened by relative name, so they resolve against the
		/// working directory instead.
		/// </summary>
		internal static string RootFolder
		{
			get
			{
				return Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location);
			}
		}
		private DataBaseManager dbManager;
		private GraphManager graphManager;


		/// <summary>
		/// Exists only while the service tab is entered. It is disposed and nulled on tab leave and
		/// on form closing.
		/// </summary>
		private System.Threading.Timer updateTimer_;


		//названия для файла конфигурации (автосохранение при закрытии)
		private static String _autoSaveFileName = "auto_save.tmp.xml";

		//layout
		private LayoutStrategy _layoutStrategy;


		//tree nodes manager
		private NodesManager nodesManager;

		//view controller
		private ConfigViewController configurationController_;

		//document header
		private String headerText;

		

		// command line interface(отправка команд )
		private CommandWriter writer;


        /// <summary>
        /// InitializeComponent must run first, because the managers and controller below wrap
        /// controls it creates. Because ListChanged is subscribed before FillList, any change
        /// FillList raises already reaches OnDbListChanged and fills listView1.
        /// </summary>
        public SquidConfiguratorForm()
		{
			
			
			InitializeComponent();
           

			nodesManager = new NodesManager(this,treeGX1);

			graphManager = new GraphManager(listView1, tagList, zedGraphControl1);


			//initialize controller
			configurationController_ = new ConfigViewController(configurationView, objectProperty);
			// The controller receives tree mouse events and property-grid events directly; the
			// form's own handlers for these controls do nothing.
			configurationView.MouseUp += configurationController_.HandleMouseUp;
			objectProperty.ParentChanged += configurationController_.objectPropertyParentChanged;
			objectProperty.PropertyValueChanged += configurationController_.objectPropertyPropertyValueChanged;

			// подписаться на событие изменения имени документа  (changing the name of the file)
			serializationCntrl.DocumentNameChangedEvent += documentNameChanged;

			// Controls the Windows service registered as "LanrovioService". Its Status is shown in
			// statusText.
			serviceManager_ = new SquidServiceManager.ServiceManager("LanrovioService");


			dbManager = new DataBaseManager();
			dbManager.ListChanged += OnDbListChanged;
			dbManager.FillList();

			// Column order matters: UpdateClientsList adds each row as [telephone number, device
			// name].
			clientList.Columns.Add("tel", "Подключенные устройства");
			clientList.Columns.Add("name", "Наименование");

		}
        #region event handlers

        //при загрузке формы
		private void SquidConfiguratorForm_Load(object sender, EventArgs e)
		{
			// UpdateHeader takes whatever title is set when it is first called as its base, so
			// this must be set before any open or save renames the window.
			Text = "Squid Configurator v1.01";

			_layoutStrategy = new DiagramLayout();


			// Stays empty when there is no auto-save file, which leads to the default project
			// below.
			List<Object> deviceList = new List<Object>();

			//автоматическая попытка заргрузить конфигурацию из файла, 
			if (File.Exists(_autoSaveFileName))
			{
				TalveVio.ProxySettings settings = new TalveVio.ProxySettings();

				// Both deviceList and settings are filled by reference from the auto-save file.
				CommonSerializer.LoadData(_autoSaveFileName, 
					ref  deviceList,
					ref settings);
				proxySettings = ProxyInterfaceAdaptor.Convert(settings);

				// A file that loads but holds no devices is treated like a missing file: a new
				// default project is created.
				if (deviceList.Count > 0)
				{

					configurationController_.AttachModems(deviceList);
				}
				else
				{
					// закгрузить структуру по умолчанию
					configurationController_.NewProject();
				}

			}
			else
			{
				// закгрузить структуру по умолчанию
				configurationController_.NewProject();
			}


			var localComSettings = new ComManagerSerialization("com_settigns.tmp");
			//try open port
			if (localComSettings.IsComSettingsExist())
			{
				// Replaces the field's default CommunicationManager with the saved one. Later port
				// dialogs and CommandWriter instances use this instance.
				comManager = localComSettings.Load();
				// The result only picks which status message is shown; the loaded manager stays in
				// comManager either way.
				if (configurationController_.AttachCommManager(comManager))
				{
					ShowStatusMessage(string.Format("GSM-маршрутизатор на {0} - ДОСТУПЕН. Есть возможность осуществлять конфигурацию ",comManager.PortName));
				}
				else
				{
					ShowStatusMessage(string.Format("GSM-маршрутизатор на {0} - НЕ ДОСТУПЕН. Нет возможности осуществлять конфигурацию  ",comManager.PortName));
				}

			}





			// Adds the config-file editor as a tab after the three pages the designer creates.
			AddTabPages();
		 
			// The service status is read once here; later it is refreshed on tab enter and after
			// start or stop.
			statusText.Text = serviceManager_.Status.ToString();
		}

        //создание нового проекта
        private void NewProjectButton_Click(object sender, EventArgs e)
        {
            configurationController_.NewProject();
        }

        //добавление шлюза
        private void AddClient_Click(object sender, EventArgs e)
        {
            configurationController_.AddClick();
            
           
        }

		//Удаление GSM-маршрутизатора
		private void Remove_Click(object sender, EventArgs e)
		{
			configurationController_.RemoveClick();
		}

		//сохранить
		private void SaveSplitButton_ButtonClick(object sender, EventArgs e)
		{
            // Converts proxy settings back to the TalveVio type because the serializer stores that
            // form.
            serializationCntrl.Save(configurationController_.Devices, ProxyInterfaceAdaptor.Convert(proxySettings));
        }

        //сохранить как
        private void SaveAsToolStripMenuItem_Click(object sender,System.EventArgs e)
        {
            serializationCntrl.SaveAs(configurationController_.Devices, ProxyInterfaceAdaptor.Convert(proxySettings));

        }
		private void OpenFileButton_Click(object sender, EventArgs e)
		{
			// Set to null in the catch, so a failed load leaves the current tree untouched.
			List<Object> deviceList = new List<object>();
			try
			{
				TalveVio.ProxySettings settings = new TalveVio.ProxySettings();


				serializationCntrl.Load(ref deviceList, ref settings);
                // Retitles the window with the opened file name before the proxy settings are
                // replaced.
                UpdateHeader(serializationCntrl.OpenedDocument);

				proxySettings = ProxyInterfaceAdaptor.Convert(settings);

			}
			catch(Exception ex)
			{
                // The message is shown and the exception stops here; the project stays as it was.
                MessageBox.Show("Error while open file"+ex.Message);
				deviceList = null;
			}

			// The devices are attached once, after a load that gave any; a cancelled, failed or
			// empty load keeps the current project.
			if (deviceList != null && deviceList.Count > 0)
			{
			    configurationController_.AttachModems(deviceList);
			}

		}

		//Подключение к GSM-маршрутизатору, настройка COM ПОРТА
		private void ComportSettingsClick(object sender, EventArgs e)
		{
			// The port is closed while the dialog edits the settings. It is reopened afterwards
			// whatever the dialog result, using the values the dialog left in comManager.
			comManager.ClosePort();
			ComportView.ComPortSettingsDialog comPortSettings = new ComportView.ComPortSettingsDialog(comManager);
			comPortSettings.ShowDialog();

			comManager.OpenPort();
		}

		//логгирование
		private void LogMenuButton_Click(object sender, EventArgs e)
		{
		}

		private void SquidConfiguratorForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Detached before saving so the controller stops using the port before its settings
			// are written.
			configurationController_.DetachCommManager();


			//автоматическое сохранение конфигурации системы
			var devices = configurationController_.Devices;


			// Writes the device tree and proxy settings that SquidConfiguratorForm_Load reads back from
			// auto_save.tmp.xml at the next start.
			serializationCntrl.AutoSave(devices, ProxyInterfaceAdaptor.Convert(proxySettings));


			//сохранение последовательного порта каждый раз при закрытии программы
			var comSettings = new ComManagerSerialization("com_settigns.tmp");
			// The serial settings are saved on every close under "com_settigns.tmp". That is the
			// same name SquidConfiguratorForm_Load checks, so the two strings must stay identical.
			comSettings.Save(comManager);


			

			// Stops the one-second ticks so they no longer try to Invoke onto a closing form.
			if (updateTimer_!=null)
			{
				updateTimer_.Dispose();
				updateTimer_ = null;
			}
		  
			
		}

        #endregion event handlers
        #region event handlers


        /// <summary>
        /// The first call captures the title set in SquidConfiguratorForm_Load as the base. Later calls append " -
        /// fileName" to that base instead of to the previous title, giving e.g. "Squid Configurator
        /// v1.01 - a.xml".
        /// </summary>
        private void UpdateHeader(String fileName)
        {
            // headerText is null only until the first call, so later titles never pile up
            // suffixes.
            if (headerText == null)
            {
                headerText = Text;
            }
            StringBuilder builder = new StringBuilder();
            builder.Append(headerText).Append(" - ").Append(fileName);
            Text = builder.ToString();
        }
    

		#endregion 


       
	    

       
        // загрузка настроек из шлюза
        public void OnDownloadSettings(object sender,EventArgs e)
        {
        }

        //сохранение настроек в шлюз
        public void OnUploadSettings(object sender, EventArgs e)
        {
        }

		//окно настройки прокси
		private void toolStripButton2_Click(object sender, EventArgs e)
		{
            // The dialog is pre-filled from proxySettings. Values are copied back only when it
            // reports a change, and nothing is written to disk until the next save or auto-save.
            ProxyView.ProxySettingsForm dlg = new ProxyView.ProxySettingsForm();

            dlg.SetProxyName(proxySettings.ProxyName);
            dlg.SetProxyPort(proxySettings.ProxyPort);
            dlg.SetProxyEnabled(proxySettings.UseProxy);

            dlg.ShowDialog();

            if (dlg.isSettingsChanged())
            {
                proxySettings.ProxyName = dlg.GetProxyName();
                proxySettings.ProxyPort = dlg.GetProxyPort();
                proxySettings.UseProxy = dlg.IsProxyEnabled();
            }
		}

        //открыть базу данных
		private void DBViewerBtn_Click(object sender, EventArgs e)
		{
			// A separate modal instance, independent of the editor hosted in the tab by
			// AddTabPages.
			SquidConfigurator2.ConfigFileEditorForm f = new SquidConfigurator2.ConfigFileEditorForm();
			f.ShowDialog();
			 
		}

        //печать
		private void printButton_Click(object sender, EventArgs e)
		{
			// OfType keeps only Modem entries from Devices, so other device kinds are left out of
			// the printout.
			printDialog.Document = new CNetworkPrinting(configurationController_.Devices.OfType<TalveVio.Modem>().ToList());
			if (printDialog.ShowDialog() == DialogResult.OK)
			{
				printDialog.Document.Print();
			}
        }

		private void configurationView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			
		}

		
		private void Configuration_Enter(object sender, EventArgs e)
		{
			  
		}

		private void configurationView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// Tree selection is forwarded to the controller, which updates the property grid it
			// was given.
			configurationController_.SelectionChange(e.Node);
		}

		private void configurationView_MouseUp(object sender, MouseEventArgs e)
		{
			
		}

		private void AddTabPages()
		{
            TabPage tabPage1 = new TabPage("Редактирование конфигурационных файлов");
            SquidConfigurator2.ConfigFileEditorForm dbEditor = new SquidConfigurator2.ConfigFileEditorForm();
            // A Form must stop being top-level before it can be hosted inside a TabPage. Docking
            // makes it fill the page; a maximized hosted form lands at the screen corner on Mono.
            dbEditor.WindowState = FormWindowState.Normal;
            dbEditor.TopLevel = false;
            dbEditor.Parent = tabPage1;

            tabNavigation.Controls.Add(tabPage1);

            dbEditor.Dock = DockStyle.Fill;
            dbEditor.Show();
		}


        //обновить заголовок формы при сохранении одокумента
		public void documentNameChanged(object sender, EventArgs e)
		{
			UpdateHeader(serializationCntrl.OpenedDocument);
		}

		private void groupBox2_Enter(object sender, EventArgs e)
		{
			  
		}

		private void ServiceManagerTab_Click(object sender, EventArgs e)
		{
			
		}

		/// <summary>
		/// Rebuilds the connected-devices grid from clients.xml in the entry assembly's folder.
		/// Reads the file only while holding the named mutex "Global\{LanrovioMutex}". If the mutex
		/// does not exist yet, OpenExisting throws, the catch swallows it, and the grid stays
		/// empty.
		/// </summary>
		private void UpdateClientsList()
		{
			// Rows are cleared first, so any failure below leaves the grid empty until the next
			// successful tick.
			clientList.Rows.Clear();
			Mutex mutex = null;
			bool mutexAcquired = false;

			Dictionary<string, string> numberNameMap = new Dictionary<string, string>();

			try
			{

				mutex = Mutex.OpenExisting("Global\\{LanrovioMutex}");
				// Waits at most 100 ms. On a timeout nothing is read and the grid stays empty for
				// this tick.
				if (mutex.WaitOne(100))
				{
					// Recorded so the finally block releases the mutex only when this thread holds
					// it.
					mutexAcquired = true;
					const string fileClientName = "clients.xml";
					string fullName = RootFolder + "\\" + fileClientName;

					// Returning inside the try still runs the finally block, which releases and
					// disposes the mutex.
					if (!File.Exists(fullName))
					{
						//нет такого файла 
						return;
					}



					//загружае
					XDocument xdoc = XDocument.Load(fullName);
					// Each Client element is handled in its own try, so one bad element does not
					// stop the rest.
					foreach (var element in xdoc.Descendants("Client"))
					{
						try
						{
							// A linear search over Devices for every element; a device matches
							// when it is a Modem whose SIM telephone number equals the element's
							// tel attribute.
							var foundModem = configurationController_.Devices.ToList().Find(
								x =>
								{
									var modem = (x as TalveVio.Modem);
									if (modem == null) return false;

									return (modem.SimCardSettings.TelNumber == element.Attribute("tel").Value);

								});


							string deviceName = "";
							if (foundModem != null)
							{
								deviceName = (foundModem as TalveVio.Modem).Name;
							}

							// A repeated tel makes Add throw, so the first occurrence wins. A
							// missing tel attribute throws earlier, and that element is skipped.
							// Example: two elements with tel="123" and one with tel="456", where
							// modem "A" has 123, give the rows (123, "A") and (456, "").
							numberNameMap.Add(element.Attribute("tel").Value,deviceName);
						}
						catch (Exception)
						{
						}

						 
					}

					// Rows are added only after the whole file is parsed, in the dictionary's
					// enumeration order.
					foreach (var item in numberNameMap)
					{
						clientList.Rows.Add(
							new object[]
							{
								item.Key,//telNumber
								item.Value//deviceName
							}
							);
					}
				}
			}
			catch (Exception)
			{
			}
			finally
			{
				if (mutex != null && mutexAcquired)
				{
					mutex.ReleaseMutex();
				}
				if (mutex != null)
				{
					mutex.Dispose();
				}
			}

		}
		
		private void ServiceManagerTab_Enter(object sender, EventArgs e)
		{
			statusText.Text = serviceManager_.Status.ToString();

			// Due time 0 and period 1000 ms: the first tick runs at once, then every second. Ticks
			// run on the thread pool, and Invoke moves UpdateClientsList onto the UI thread,
			// blocking the tick until it finishes.
			updateTimer_ = new System.Threading.Timer((o) =>
			{
			    try
			    {
			        this.Invoke(new MethodInvoker(() =>
			        {
			            UpdateClientsList();
			        }));
			    }
			    catch (InvalidOperationException)
			    {
			        // The form is closing or gone; the tick is dropped.
			    }
			},null,0,1000);
		}

		private void ServiceManagerTab_Leave(object sender, EventArgs e)
		{
			// Ends the polling that ServiceManagerTab_Enter started.
			if (updateTimer_ != null)
			{
				updateTimer_.Dispose();
				updateTimer_ = null;
			}
		}

		private void buttonServiceStart_Click(object sender, EventArgs e)
		{
			// The status text is reread right after the call, so it shows whatever state the
			// service reports at that moment.
			serviceManager_.Run();
			statusText.Text = serviceManager_.Status.ToString();
		}

		private void buttonServiceStop_Click(object sender, EventArgs e)
		{

			serviceManager_.Stop();
			statusText.Text = serviceManager_.Status.ToString();
		}

		private void OnDbListChanged(object sender, EventArgs ea)
		{
			// The list is rebuilt from dbManager.DataBaseList on each change, not updated item by
			// item.
			listView1.Items.Clear();
			foreach (var name in dbManager.DataBaseList)
			{
				listView1.Items.Add(name);
			}
		}

		private void btnCreateBase_Click(object sender, EventArgs e)
		{
			NewDbDialog dialog = new NewDbDialog();
		   
			

			// A database is created only when the dialog returns OK; an error is reported and
			// nothing else changes.
			if (dialog.ShowDialog() == DialogResult.OK )
			{
				try
				{
				  
					dbManager.CreateDb(dialog.DBName, dialog.FileName);
				}
				catch (Exception ex)
				{
					MessageBox.Show(string.Format(" Ошибка при создании базы : {0}", ex.Message));
				}
			}
		}

		private void buttonImport_Click(object sender, EventArgs e)
		{
			// Import needs at least one checked database; only the first checked item is used.
			if (listView1.CheckedItems.Count == 0)
			{
				return;
			}
			OpenFileDialog dialog = new OpenFileDialog();
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				try
				{
					dbManager.ImportData(listView1.CheckedItems[0].Text, dialog.FileName);
				}
				catch (Exception ex)
				{
					MessageBox.Show(string.Format(" Ошибка при импорте данных : {0}", ex.Message));
				}
				// Outside the try, so the graph refreshes even when the import failed.
				graphManager.OnItemCheck();
			}
		}

		

		private void tagList_SelectedValueChanged(object sender, EventArgs e)
		{
		 

		}

		// в список графиков
		private void tagList_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			// Both check events go to the same refresh, so database and tag selections redraw the
			// graph together.
			graphManager.OnItemCheck();
		}

		private void listView1_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			
			graphManager.OnItemCheck();
		}

		private void dateTimeBtn_Click(object sender, EventArgs e)
		{
			// Wraps the current comManager in a new CommandWriter. Show is modeless, so the main
			// form stays usable.
			DateTimeDialog dialog = new DateTimeDialog(new CommandWriter(comManager));
			dialog.Show();
		}

		private void btnSaveToExcel_Click(object sender, EventArgs e)
		{
			// Without a tag configuration there is nothing to export, so the user is told and no
			// file is read.
			if (graphManager.TagSet == null)
			{
				MessageBox.Show("Конфигурация тегов отсутсвует");
				return;


			}
			HistoryDataWrapper src = new HistoryDataWrapper();
			// Reads history from the data and configuration files that graphManager currently
			// points at.
			src.Load(graphManager.DataFilename, graphManager.ConfigFilename);
			SaveFileDialog fileDialog = new SaveFileDialog();
			if (fileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				// The using block disposes the export manager after Save. Tag indexes 0 to
				// TagsCount − 1 each add one item.
				using (ExcelExportManager manager = new ExcelExportManager(src.DataTimeStamp, src.Period))
				{
					for (int i = 0; i < src.TagsCount; i++)
					{
					 
						var data = src.GetItemData(i);
						ExcelSourceItem ei = new ExcelSourceItem("test",data);

						manager.AddItem(ei);
					}

					manager.Save(fileDialog.FileName);
				}
			}

		}

		/// <summary>
		/// Writes to the status strip label at the bottom of the window.
		/// </summary>
		private void ShowStatusMessage(String message)
		{
			//Update description
			stripInfoLabel.Text = message;

		}

		private void zedGraphControl1_Load(object sender, EventArgs e)
		{

		}

		private void objectProperty_Click(object sender, EventArgs e)
		{

		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Disposes the designer-created components, such as configViewImageList, only on an
			// explicit Dispose call.
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.TabPage Configuration;
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SquidConfiguratorForm));
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.configurationView = new SquidConfigurator2.ConfigurationView.BufferedTreeView();
			this.configViewImageList = new System.Windows.Forms.ImageList(this.components);
			this.objectProperty = new System.Windows.Forms.PropertyGrid();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.NetProjectButton = new System.Windows.Forms.ToolStripButton();
			this.OpenFileButton = new System.Windows.Forms.ToolStripButton();
			this.SaveSplitButton = new System.Windows.Forms.ToolStripSplitButton();
			this.SaveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolAddClient = new System.Windows.Forms.ToolStripButton();
			this.toolRemove = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
			this.printButton = new System.Windows.Forms.ToolStripButton();
			this.dateTimeBtn = new System.Windows.Forms.ToolStripButton();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.tabNavigation = new System.Windows.Forms.TabControl();
			Configuration = new System.Windows.Forms.TabPage();
			this.ServiceManagerTab = new System.Windows.Forms.TabPage();
			this.DataBaseTab = new System.Windows.Forms.TabPage();
			this.listView1 = new System.Windows.Forms.ListView();
			this.tagList = new System.Windows.Forms.CheckedListBox();
			this.zedGraphControl1 = new ZedGraph.ZedGraphControl();
			this.btnCreateBase = new System.Windows.Forms.Button();
			this.buttonImport = new System.Windows.Forms.Button();
			this.btnSaveToExcel = new System.Windows.Forms.Button();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.statusText = new System.Windows.Forms.TextBox();
			this.buttonServiceStop = new System.Windows.Forms.Button();
			this.buttonServiceStart = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.clientList = new System.Windows.Forms.DataGridView();
			this.infoLabel = new System.Windows.Forms.StatusStrip();
			this.stripInfoLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.Layout = new System.Windows.Forms.TabPage();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			Configuration.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.tabNavigation.SuspendLayout();
			this.ServiceManagerTab.SuspendLayout();
			this.DataBaseTab.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.clientList)).BeginInit();
			this.infoLabel.SuspendLayout();
			this.SuspendLayout();
			// 
			// Configuration
			// 
			Configuration.Controls.Add(this.splitContainer1);
			Configuration.Location = new System.Drawing.Point(4, 22);
			Configuration.Name = "Configuration";
			Configuration.Padding = new System.Windows.Forms.Padding(3);
			Configuration.Size = new System.Drawing.Size(763, 434);
			Configuration.TabIndex = 0;
			Configuration.Text = "Конфигурация";
			Configuration.UseVisualStyleBackColor = true;
			Configuration.Enter += new System.EventHandler(this.Configuration_Enter);
			// 
			// splitContainer1
			// 
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.Location = new System.Drawing.Point(3, 3);
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.configurationView);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.objectProperty);
			this.splitContainer1.Size = new System.Drawing.Size(757, 428);
			this.splitContainer1.SplitterDistance = 252;
			this.splitContainer1.TabIndex = 0;
			// 
			// configurationView
			// 
			this.configurationView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.configurationView.ImageIndex = 0;
			this.configurationView.ImageList = this.configViewImageList;
			this.configurationView.ItemHeight = 32;
			this.configurationView.Location = new System.Drawing.Point(0, 0);
			this.configurationView.Name = "configurationView";
			this.configurationView.SelectedImageIndex = 0;
			this.configurationView.Size = new System.Drawing.Size(252, 428);
			this.configurationView.TabIndex = 0;
			this.configurationView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.configurationView_AfterSelect);
			this.configurationView.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.configurationView_NodeMouseClick);
			// 
			// configViewImageList
			// 
			this.configViewImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("configViewImageList.ImageStream")));
			this.configViewImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.configViewImageList.Images.SetKeyName(0, "HomeServer.png");
			this.configViewImageList.Images.SetKeyName(1, "serialport.png");
			this.configViewImageList.Images.SetKeyName(2, "Modem_Blue.png");
			// 
			// objectProperty
			// 
			this.objectProperty.Dock = System.Windows.Forms.DockStyle.Fill;
			this.objectProperty.Location = new System.Drawing.Point(0, 0);
			this.objectProperty.Name = "objectProperty";
			this.objectProperty.PropertySort = System.Windows.Forms.PropertySort.NoSort;
			this.objectProperty.Size = new System.Drawing.Size(501, 428);
			this.objectProperty.TabIndex = 0;
			this.objectProperty.Click += new System.EventHandler(this.objectProperty_Click);
			// 
			// toolStrip1
			// 
			this.toolStrip1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.toolStrip1.AutoSize = false;
			this.toolStrip1.BackColor = System.Drawing.SystemColors.MenuBar;
			this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
			this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip1.ImageScalingSize = new System.Drawing.Size(32, 32);
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.NetProjectButton,
            this.OpenFileButton,
            this.SaveSplitButton,
            this.toolStripSeparator1,
            this.toolAddClient,
            this.toolRemove,
            this.toolStripSeparator4,
            this.toolStripButton1,
            this.toolStripButton2,
            this.printButton,
            this.dateTimeBtn});
			this.toolStrip1.Location = new System.Drawing.Point(0, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
			this.toolStrip1.Size = new System.Drawing.Size(777, 41);
			this.toolStrip1.TabIndex = 1;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// NetProjectButton
			// 
			this.NetProjectButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.NetProjectButton.Image = ((System.Drawing.Image)(resources.GetObject("NetProjectButton.Image")));
			this.NetProjectButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.NetProjectButton.Name = "NetProjectButton";
			this.NetProjectButton.Size = new System.Drawing.Size(36, 38);
			this.NetProjectButton.Text = "Новый Проект";
			this.NetProjectButton.Click += new System.EventHandler(this.NewProjectButton_Click);
			// 
			// OpenFileButton
			// 
			this.OpenFileButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.OpenFileButton.Image = ((System.Drawing.Image)(resources.GetObject("OpenFileButton.Image")));
			this.OpenFileButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.OpenFileButton.Name = "OpenFileButton";
			this.OpenFileButton.Size = new System.Drawing.Size(36, 38);
			this.OpenFileButton.Text = "Открыть";
			this.OpenFileButton.Click += new System.EventHandler(this.OpenFileButton_Click);
			// 
			// SaveSplitButton
			// 
			this.SaveSplitButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.SaveSplitButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SaveAsToolStripMenuItem});
			this.SaveSplitButton.Image = ((System.Drawing.Image)(resources.GetObject("SaveSplitButton.Image")));
			this.SaveSplitButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.SaveSplitButton.Name = "SaveSplitButton";
			this.SaveSplitButton.Size = new System.Drawing.Size(48, 38);
			this.SaveSplitButton.Text = "Сохранить";
			this.SaveSplitButton.ButtonClick += new System.EventHandler(this.SaveSplitButton_ButtonClick);
			// 
			// SaveAsToolStripMenuItem
			// 
			this.SaveAsToolStripMenuItem.Name = "SaveAsToolStripMenuItem";
			this.SaveAsToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
			this.SaveAsToolStripMenuItem.Text = "Сохранить как";
			this.SaveAsToolStripMenuItem.Click += new System.EventHandler(this.SaveAsToolStripMenuItem_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 41);
			// 
			// toolAddClient
			// 
			this.toolAddClient.AutoSize = false;
			this.toolAddClient.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolAddClient.Image = ((System.Drawing.Image)(resources.GetObject("toolAddClient.Image")));
			this.toolAddClient.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolAddClient.Name = "toolAddClient";
			this.toolAddClient.Size = new System.Drawing.Size(36, 38);
			this.toolAddClient.Text = "Добавить клиента";
			this.toolAddClient.Click += new System.EventHandler(this.AddClient_Click);
			// 
			// toolRemove
			// 
			this.toolRemove.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolRemove.Image = ((System.Drawing.Image)(resources.GetObject("toolRemove.Image")));
			this.toolRemove.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolRemove.Name = "toolRemove";
			this.toolRemove.Size = new System.Drawing.Size(36, 38);
			this.toolRemove.Text = "Удалить";
			this.toolRemove.Click += new System.EventHandler(this.Remove_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(6, 41);
			// 
			// toolStripButton1
			// 
			this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
			this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton1.Name = "toolStripButton1";
			this.toolStripButton1.Size = new System.Drawing.Size(36, 38);
			this.toolStripButton1.Text = "Настройка последовательного СОМ порта для конфигурации GSM-маршрутизатора";
			this.toolStripButton1.Click += new System.EventHandler(this.ComportSettingsClick);
			// 
			// toolStripButton2
			// 
			this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton2.Image")));
			this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton2.Name = "toolStripButton2";
			this.toolStripButton2.Size = new System.Drawing.Size(23, 38);
			this.toolStripButton2.Text = "Настройки Proxy - сервера";
			this.toolStripButton2.Click += new System.EventHandler(this.toolStripButton2_Click);
			// 
			// printButton
			// 
			this.printButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.printButton.Image = ((System.Drawing.Image)(resources.GetObject("printButton.Image")));
			this.printButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.printButton.Name = "printButton";
			this.printButton.Size = new System.Drawing.Size(36, 38);
			this.printButton.Text = "Печать параметров модемов";
			this.printButton.Click += new System.EventHandler(this.printButton_Click);
			// 
			// dateTimeBtn
			// 
			this.dateTimeBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.dateTimeBtn.Image = ((System.Drawing.Image)(resources.GetObject("dateTimeBtn.Image")));
			this.dateTimeBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.dateTimeBtn.Name = "dateTimeBtn";
			this.dateTimeBtn.Size = new System.Drawing.Size(36, 38);
			this.dateTimeBtn.Text = "Установка даты и времени GSM-маршрутизатора";
			this.dateTimeBtn.Click += new System.EventHandler(this.dateTimeBtn_Click);
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 777F));
			this.tableLayoutPanel1.Controls.Add(this.toolStrip1, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.tabNavigation, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.infoLabel, 0, 2);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 3;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 41F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 466F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.Size = new System.Drawing.Size(777, 533);
			this.tableLayoutPanel1.TabIndex = 2;
			// 
			// tabNavigation
			// 
			this.tabNavigation.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tabNavigation.Controls.Add(Configuration);
			this.tabNavigation.Controls.Add(this.ServiceManagerTab);
			this.tabNavigation.Controls.Add(this.DataBaseTab);
			this.tabNavigation.Location = new System.Drawing.Point(3, 44);
			this.tabNavigation.Name = "tabNavigation";
			this.tabNavigation.SelectedIndex = 0;
			this.tabNavigation.Size = new System.Drawing.Size(771, 460);
			this.tabNavigation.SizeMode = System.Windows.Forms.TabSizeMode.FillToRight;
			this.tabNavigation.TabIndex = 0;
			// 
			// ServiceManagerTab
			// 
			this.ServiceManagerTab.Controls.Add(this.groupBox2);
			this.ServiceManagerTab.Controls.Add(this.groupBox1);
			this.ServiceManagerTab.Location = new System.Drawing.Point(4, 22);
			this.ServiceManagerTab.Name = "ServiceManagerTab";
			this.ServiceManagerTab.Padding = new System.Windows.Forms.Padding(3);
			this.ServiceManagerTab.Size = new System.Drawing.Size(763, 434);
			this.ServiceManagerTab.TabIndex = 1;
			this.ServiceManagerTab.Text = "Сервис менеджер";
			this.ServiceManagerTab.UseVisualStyleBackColor = true;
			this.ServiceManagerTab.Click += new System.EventHandler(this.ServiceManagerTab_Click);
			this.ServiceManagerTab.Enter += new System.EventHandler(this.ServiceManagerTab_Enter);
			this.ServiceManagerTab.Leave += new System.EventHandler(this.ServiceManagerTab_Leave);
			// 
			// DataBaseTab
			// 
			this.DataBaseTab.Controls.Add(this.listView1);
			this.DataBaseTab.Controls.Add(this.tagList);
			this.DataBaseTab.Controls.Add(this.zedGraphControl1);
			this.DataBaseTab.Controls.Add(this.btnCreateBase);
			this.DataBaseTab.Controls.Add(this.buttonImport);
			this.DataBaseTab.Controls.Add(this.btnSaveToExcel);
			this.DataBaseTab.Location = new System.Drawing.Point(4, 22);
			this.DataBaseTab.Name = "DataBaseTab";
			this.DataBaseTab.Padding = new System.Windows.Forms.Padding(3);
			this.DataBaseTab.Size = new System.Drawing.Size(763, 434);
			this.DataBaseTab.TabIndex = 2;
			this.DataBaseTab.Text = "База данных";
			this.DataBaseTab.UseVisualStyleBackColor = true;
			// 
			// listView1
			// 
			this.listView1.CheckBoxes = true;
			this.listView1.Location = new System.Drawing.Point(6, 6);
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(180, 180);
			this.listView1.TabIndex = 0;
			this.listView1.View = System.Windows.Forms.View.List;
			this.listView1.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listView1_ItemChecked);
			// 
			// tagList
			// 
			this.tagList.Location = new System.Drawing.Point(6, 192);
			this.tagList.Name = "tagList";
			this.tagList.Size = new System.Drawing.Size(180, 199);
			this.tagList.TabIndex = 1;
			this.tagList.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.tagList_ItemCheck);
			this.tagList.SelectedValueChanged += new System.EventHandler(this.tagList_SelectedValueChanged);
			// 
			// zedGraphControl1
			// 
			this.zedGraphControl1.Location = new System.Drawing.Point(192, 6);
			this.zedGraphControl1.Name = "zedGraphControl1";
			this.zedGraphControl1.Size = new System.Drawing.Size(565, 385);
			this.zedGraphControl1.TabIndex = 2;
			this.zedGraphControl1.Load += new System.EventHandler(this.zedGraphControl1_Load);
			// 
			// btnCreateBase
			// 
			this.btnCreateBase.Location = new System.Drawing.Point(6, 400);
			this.btnCreateBase.Name = "btnCreateBase";
			this.btnCreateBase.Size = new System.Drawing.Size(120, 23);
			this.btnCreateBase.TabIndex = 3;
			this.btnCreateBase.Text = "Создать базу";
			this.btnCreateBase.UseVisualStyleBackColor = true;
			this.btnCreateBase.Click += new System.EventHandler(this.btnCreateBase_Click);
			// 
			// buttonImport
			// 
			this.buttonImport.Location = new System.Drawing.Point(132, 400);
			this.buttonImport.Name = "buttonImport";
			this.buttonImport.Size = new System.Drawing.Size(120, 23);
			this.buttonImport.TabIndex = 4;
			this.buttonImport.Text = "Импорт данных";
			this.buttonImport.UseVisualStyleBackColor = true;
			this.buttonImport.Click += new System.EventHandler(this.buttonImport_Click);
			// 
			// btnSaveToExcel
			// 
			this.btnSaveToExcel.Location = new System.Drawing.Point(258, 400);
			this.btnSaveToExcel.Name = "btnSaveToExcel";
			this.btnSaveToExcel.Size = new System.Drawing.Size(120, 23);
			this.btnSaveToExcel.TabIndex = 5;
			this.btnSaveToExcel.Text = "Экспорт в Excel";
			this.btnSaveToExcel.UseVisualStyleBackColor = true;
			this.btnSaveToExcel.Click += new System.EventHandler(this.btnSaveToExcel_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.statusText);
			this.groupBox2.Controls.Add(this.buttonServiceStop);
			this.groupBox2.Controls.Add(this.buttonServiceStart);
			this.groupBox2.Location = new System.Drawing.Point(59, 27);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(568, 57);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Состояние сервиса";
			this.groupBox2.Enter += new System.EventHandler(this.groupBox2_Enter);
			// 
			// statusText
			// 
			this.statusText.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.statusText.Location = new System.Drawing.Point(8, 19);
			this.statusText.Name = "statusText";
			this.statusText.ReadOnly = true;
			this.statusText.Size = new System.Drawing.Size(100, 23);
			this.statusText.TabIndex = 2;
			// 
			// buttonServiceStop
			// 
			this.buttonServiceStop.Location = new System.Drawing.Point(203, 19);
			this.buttonServiceStop.Name = "buttonServiceStop";
			this.buttonServiceStop.Size = new System.Drawing.Size(75, 23);
			this.buttonServiceStop.TabIndex = 1;
			this.buttonServiceStop.Text = "Стоп";
			this.buttonServiceStop.UseVisualStyleBackColor = true;
			this.buttonServiceStop.Click += new System.EventHandler(this.buttonServiceStop_Click);
			// 
			// buttonServiceStart
			// 
			this.buttonServiceStart.Location = new System.Drawing.Point(122, 19);
			this.buttonServiceStart.Name = "buttonServiceStart";
			this.buttonServiceStart.Size = new System.Drawing.Size(75, 23);
			this.buttonServiceStart.TabIndex = 0;
			this.buttonServiceStart.Text = "Старт";
			this.buttonServiceStart.UseVisualStyleBackColor = true;
			this.buttonServiceStart.Click += new System.EventHandler(this.buttonServiceStart_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.clientList);
			this.groupBox1.Location = new System.Drawing.Point(59, 90);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(568, 189);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Активные подключения";
			// 
			// clientList
			// 
			this.clientList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.clientList.Location = new System.Drawing.Point(6, 19);
			this.clientList.Name = "clientList";
			this.clientList.Size = new System.Drawing.Size(556, 164);
			this.clientList.TabIndex = 0;
			// 
			// infoLabel
			// 
			this.infoLabel.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.stripInfoLabel});
			this.infoLabel.Location = new System.Drawing.Point(0, 511);
			this.infoLabel.Name = "infoLabel";
			this.infoLabel.Size = new System.Drawing.Size(777, 22);
			this.infoLabel.TabIndex = 2;
			this.infoLabel.Text = "statusStrip1";
			// 
			// stripInfoLabel
			// 
			this.stripInfoLabel.Name = "stripInfoLabel";
			this.stripInfoLabel.Size = new System.Drawing.Size(0, 17);
			// 
			// Layout
			// 
			this.Layout.Location = new System.Drawing.Point(0, 0);
			this.Layout.Name = "Layout";
			this.Layout.Size = new System.Drawing.Size(200, 100);
			this.Layout.TabIndex = 0;
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.FileName = "openFileDialog1";
			// 
			// SquidConfiguratorForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(777, 533);
			this.Controls.Add(this.tableLayoutPanel1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(780, 534);
			this.Name = "SquidConfiguratorForm";
			this.Text = "і";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SquidConfiguratorForm_FormClosing);
			this.Load += new System.EventHandler(this.SquidConfiguratorForm_Load);
			Configuration.ResumeLayout(false);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.tabNavigation.ResumeLayout(false);
			this.ServiceManagerTab.ResumeLayout(false);
			this.DataBaseTab.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.clientList)).EndInit();
			this.infoLabel.ResumeLayout(false);
			this.infoLabel.PerformLayout();
			this.ResumeLayout(false);

		}


        #endregion
        #region Fields


        /// <summary>
        /// Container the designer uses for non-control components so that Dispose can release them
        /// together.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private TreeGX treeGX1;
        private Node rootNode;
		private NodeConnector nodeConnector2;
		private ElementStyle elementStyle1;
		private NodeConnector nodeConnector1;
		private NodeConnector nodeConnector3;
        
		
        
		private SplitContainer splitContainer1;
        
		/// <summary>
		/// Tree of configured devices; its AfterSelect drives the property grid through the
		/// controller.
		/// </summary>
		private BufferedTreeView configurationView;
		
		private ToolStrip toolStrip1;
		
		private ToolStripButton toolAddClient;
		
		private ToolStripButton toolRemove;
		
		private TableLayoutPanel tableLayoutPanel1;
		
		private ToolStripSeparator toolStripSeparator1;
       
		private ToolStripButton OpenFileButton;
		
		private OpenFileDialog openFileDialog1;
		
		private SaveFileDialog saveFileDialog1;
        
        private ToolStripSplitButton SaveSplitButton;
        
        private ToolStripMenuItem SaveAsToolStripMenuItem;
       

        
        private ToolStripButton NetProjectButton;
        
        private ToolStripSeparator toolStripSeparator4;
       
        
        private ToolStripButton toolStripButton1;
        private ToolStripButton toolStripButton2;
        private ToolStripButton printButton;
        private ToolStripButton dateTimeBtn;
        
        private TabPage Layout;
        private System.Windows.Forms.ImageList configViewImageList;
        
        private StatusStrip infoLabel;
        private ToolStripStatusLabel stripInfoLabel;
        private TabControl tabNavigation;
		
        private PropertyGrid objectProperty;
	    private TabPage ServiceManagerTab;
	    private GroupBox groupBox2;
	    private TextBox statusText;
	    private Button buttonServiceStop;
	    private Button buttonServiceStart;
	    private GroupBox groupBox1;
	    /// <summary>
	    /// Filled by UpdateClientsList with telephone numbers and matched device names.
	    /// </summary>
	    private DataGridView clientList;
	    private TabPage DataBaseTab;
	    /// <summary>
	    /// Lists database names from dbManager; checked items feed the graph and the first checked
	    /// one receives imports.
	    /// </summary>
	    private ListView listView1;
	    private CheckedListBox tagList;
	    private ZedGraph.ZedGraphControl zedGraphControl1;
	    private Button btnCreateBase;
	    private Button buttonImport;
	    private Button btnSaveToExcel;
        #endregion
    }
}
