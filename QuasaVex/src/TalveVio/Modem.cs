/*
 * Models one configured modem for editing in a property grid and for saving with binary
 * serialization. The attributes on each property supply its grid label, help text and editor;
 * DateTimePickerEditor gives the date property a drop-down picker. Serialization is custom:
 * GetObjectData writes every setting under a string key, and the deserialization constructor reads
 * them back, requiring the first nine keys and falling back to defaults for the last four.
 * DisableProperty flips a property's grid visibility at run time through reflection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace TalveVio
{
    /// <summary>
    /// Choices for the Role property, stored with the modem by its enum value.
    /// </summary>
    public enum Role
    {
        Server,
        Port,
        Client
    }

    [Serializable]
    public class Modem : ISerializable
    {
        /// <summary>
        /// Called by the formatter on load. Each key must match the one written in GetObjectData
        /// exactly, spelling included; the first nine reads throw if their key is absent, failing
        /// the whole load.
        /// </summary>
        public Modem(SerializationInfo info, StreamingContext ctxt)
        {
            Name = (string)info.GetValue("name", typeof(string));
            _serverPort = (string)info.GetValue("port", typeof(string));
            _ipAddress = (string)info.GetValue("ipadress", typeof(string));
            Role = (Role)info.GetValue("role", typeof(Role));
            SimCardSettings = (ModemSimCardSettins)info.GetValue("simcardSettings", typeof(ModemSimCardSettins));
            NetworkSettings = (ModemNetworkSettings)info.GetValue("networkSettins", typeof(ModemNetworkSettings));
            TimeSettings = (ModemTimeSettings)info.GetValue("timeSettings", typeof(ModemTimeSettings));
            EmailSettings = (ModemEmailSettings)info.GetValue("emailSettings", typeof(ModemEmailSettings));
            ConnectedDevices = (List<string>)info.GetValue("connectedDevices", typeof(List<string>));

            // These four settings are optional on load: a file without them still loads, taking a
            // new RS485 settings object, the current time, network Off and the DState member with
            // value 0.
            try
            {
                ModemSettings = (ModemRs485Settings)info.GetValue("modemSettings", typeof(ModemRs485Settings));
                }
            catch (Exception)
            {
                ModemSettings = new ModemRs485Settings();
            }

            try
            {
                ModemDateTime = (System.DateTime)info.GetValue("modemDateTime", typeof(System.DateTime));
            }
            catch (Exception)
            {
                ModemDateTime = DateTime.Now;
            }

            try
            {
                NetworkMode = (NetMode) info.GetValue("networkMode", typeof(NetMode));
            }
            catch (Exception)
            {
                NetworkMode = NetMode.Off;
            }

            try
            {
                DOState = (DState)info.GetValue("dostate", typeof(DState));
            }
            catch (Exception)
            {
                DOState = DState.Не_используется;
            }
        }

        /// <summary>
        /// Writes all thirteen values; renaming a key here without the matching change in the
        /// constructor makes saved files unreadable.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            info.AddValue("name", Name);
            info.AddValue("port", _serverPort);
            info.AddValue("ipadress", _ipAddress);
            info.AddValue("role", Role);
            info.AddValue("simcardSettings", SimCardSettings);
            info.AddValue("networkSettins", NetworkSettings);
            info.AddValue("timeSettings", TimeSettings);
            info.AddValue("emailSettings", EmailSettings);
            info.AddValue("connectedDevices", ConnectedDevices);
            info.AddValue("modemSettings", ModemSettings);
            info.AddValue("modemDateTime", ModemDateTime);
            info.AddValue("networkMode", NetworkMode);
            info.AddValue("dostate", DOState);
        }

        /// <summary>
        /// Parameterless constructor for new modems; the field initializers below provide the
        /// defaults.
        /// </summary>
        public Modem()
        {
        }

        /// <summary>
        /// Passing true shows the property in the grid and false hides it. The BrowsableAttribute
        /// instance is taken from TypeDescriptor's metadata for the Modem type, and the method uses
        /// this object only through GetType, so the change is not confined to this one modem. The
        /// name must be a Modem property carrying that attribute.
        /// </summary>
        public void DisableProperty(string propertyName, bool value)
        {
            var descriptor =
                (BrowsableAttribute)TypeDescriptor.GetProperties(GetType())[propertyName].Attributes[typeof(BrowsableAttribute)];
            // The private field 'browsable' holds the attribute's value; writing it by reflection
            // alters the attribute in place.
            var fieldToChange = descriptor.GetType().GetField("browsable",
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            fieldToChange.SetValue(descriptor, value);
        }

        /// <summary>
        /// Property grid editor that opens a DateTimePicker as a drop-down, showing day, month,
        /// year and 24-hour time with seconds.
        /// </summary>
        public class DateTimePickerEditor : UITypeEditor
        {
            public DateTimePickerEditor()
            {
                picker.Format = DateTimePickerFormat.Custom;
                picker.CustomFormat = "dd/MM/yyyy HH:mm:ss";
            }


            public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
            {
                return UITypeEditorEditStyle.DropDown;
            }

            /// <summary>
            /// Returns the value unchanged when no editor service is known; otherwise value must be
            /// a DateTime. If provider is null, the service found on an earlier call is reused.
            /// </summary>
            public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
            {
                if (provider != null)
                {
                    editorService = provider.GetService(typeof (IWindowsFormsEditorService)) as
                        IWindowsFormsEditorService;
                }
                if (editorService != null)
                {
                    picker.Value = (DateTime)value;
                    // Blocks until the drop-down closes, after which the picker holds the chosen
                    // value.
                    editorService.DropDownControl(picker);
                    value = picker.Value;
                }
                return value;
            }

            private IWindowsFormsEditorService editorService;
            /// <summary>
            /// One picker per editor instance, set up once in the constructor and reused for every
            /// edit.
            /// </summary>
            private DateTimePicker picker = new DateTimePicker();
        }

        private Role role;

        /// <summary>
        /// Values for NetworkMode, saved by enum value; Off is the load fallback.
        /// </summary>
        public enum NetMode
        {
            Off = 0,    // выключена
            On = 1      // включена
        }
        private NetMode networkMode;

        /// <summary>
        /// Values for DOState; the member with value 0 is the fallback when a saved file lacks this
        /// key.
        /// </summary>
        public enum DState
        {
            Не_используется = 0,
            Все_включенные = 1,
            Все_выключены = 2,
            Последнее_состояние = 3
        }
         private DState dostate;

        [DisplayName("Тип")]
        [Description("Тип устройства ( клиент/сервер)")]
        [Category("Свойства")]
        [Browsable(true)]
        public Role Role
        {
            get { return role; }
            set { role = value; }
        }

        [DisplayName("Имя")]
        [Description("Имя устройства")]
        [Category("Свойства")]
        [Browsable(true)]
        public string Name { get; set; }

        /// <summary>
        /// Edited in the grid by DeviceListEditor and shown as text by CsvConverter;
        /// ViewModelToServerModelConverter turns each entry into an int, so entries should be
        /// digits.
        /// </summary>
        [DisplayName("Список опрашиваемых адресов")]
        [Description("Необходимо указать весь перечень адресов устройств (включая Modbus адрес GSM-маршрутизатора)")]
        [Category("Свойства")]
        [Editor(typeof(DeviceListEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(CsvConverter))]
        [Browsable(true)]
        public  List<string> ConnectedDevices { 
            get { return _connectedDevices; }
            set { _connectedDevices = value; } }

        /// <summary>
        /// Its TelNumber is what ViewModelToServerModelConverter uses as the client's phone number;
        /// ServerObjectWrapper also exposes it.
        /// </summary>
        [DisplayName("Mаркер клиента")]
        [Description("Необходимо для формирования списка клиентов для сервера и для настройки параметров клиентов.")]
        [Category("Свойства")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Browsable(true)]
        public ModemSimCardSettins SimCardSettings
        {
            get { return _simCardSettings; }
            set { _simCardSettings = value; }
        }

        [DisplayName("Настройка мобильного Интернета")]
        [Description("Настройка мобильного Интернет подключения. Параметр необходим для настройки параметров клиента.")]
        [Category("Свойства")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Browsable(true)]
        public ModemNetworkSettings NetworkSettings { 
            get { return _networkSettings; }
            set { _networkSettings = value; } }

        /// <summary>
        /// Hidden in this class's grid view; ServerObjectWrapper shows it and ServerPort for server
        /// setup.
        /// </summary>
        [DisplayName("IP Адресс сервера")]
        [Description("IP адресс устройства")]
        [Category("Свойства")]
        [Browsable(false)]
        public string IpAddress { 
            get { return _ipAddress; }
            set { _ipAddress = value; } }

        [DisplayName("Порт")]
        [Description("Номер порта сервера для входящих подключений")]
        [Category("Свойства")]
        [Browsable(false)]
        public string ServerPort { 
            get { return _serverPort; }
            set { _serverPort = value; } }

        [DisplayName("Настройки RS485 GSM-маршрутизатора")]
        [Description("Настройки RS485 GSM-маршрутизатора")]
        [Category("Свойства")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Browsable(true)]
        public ModemRs485Settings ModemSettings { 
            get { return modemSettings; }
            set { modemSettings = value; } }

        [DisplayName("Электронная почта Email")]
        [Description("Электронная почта Email.")]
        [Category("Свойства")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Browsable(true)]
        public ModemEmailSettings EmailSettings { 
            get { return _emailSettings; }
            set { _emailSettings = value; } }

        [DisplayName("Автоматическая синхронизация времени")]
        [Description("Автоматическая синхронизация времени.")]
        [Category("Свойства")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Browsable(true)]
        public ModemTimeSettings TimeSettings { 
            get { return _timeSettings; }
            set { _timeSettings = value; } }

        /// <summary>
        /// Uses DateTimePickerEditor for grid editing; a new Modem starts with the time of its
        /// construction.
        /// </summary>
        [DisplayName("Дата и время")]
        [Editor(typeof(DateTimePickerEditor), typeof(UITypeEditor))]
        [Description("Установка даты и времени")]
        [Category("Свойства")]
        [Browsable(true)]
        public System.DateTime ModemDateTime
        {
            get { return modemDateTime; }
            set { modemDateTime = value; }
        }

        [DisplayName("Режим работы сети")]
        [Description("Режим работы сети")]
        [Category("Свойства")]
        [Browsable(true)]
        public NetMode NetworkMode
        {
            get { return networkMode; }
            set { networkMode = value; }
        }

        [DisplayName("Режим работы выходов")]
        [Description("Режим работы выходов")]
        [Category("Свойства")]
        [Browsable(true)]
        public DState DOState
        {
            get { return dostate; }
            set { dostate = value; }
        }
        /// <summary>
        /// Backing fields start as new objects so a fresh Modem has no null settings groups and the
        /// wrapper's nested access works.
        /// </summary>
        private List<string> _connectedDevices =new List<string>();
        private ModemSimCardSettins _simCardSettings = new ModemSimCardSettins();
        private ModemNetworkSettings _networkSettings = new ModemNetworkSettings();

        private string _ipAddress = "";

        private string _serverPort = "";

        private ModemRs485Settings modemSettings = new ModemRs485Settings();

        private ModemEmailSettings _emailSettings = new ModemEmailSettings();

        private ModemTimeSettings _timeSettings = new ModemTimeSettings();

        private System.DateTime modemDateTime = System.DateTime.Now;
    }
}
