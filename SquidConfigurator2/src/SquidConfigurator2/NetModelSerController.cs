/*
 * Writes and reads a project, made of a list of modem objects plus proxy settings, through file
 * dialogs or a fixed autosave name. It keeps the current file in OpenedDocument, whose setter
 * raises DocumentNameChangedEvent. Public overloads take TalveVio.ProxySettings and go through
 * CommonSerializer.SaveData and LoadData; the private overloads taking the model ProxySettings
 * also use a BinaryFormatter restricted by ModelTypesBinder. SaveAs always asks for a name, Save
 * asks only while no document is open, and AutoSave writes the autosave name. Each file-name Save
 * records the path in the user registry value lastPath and then makes the written file the opened
 * document.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Microsoft.Win32;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;
using SaveFileDialog = System.Windows.Forms.SaveFileDialog;
using SquidConfigurator2.model;

namespace SquidConfigurator2
{
    public class NetModelSerController
    {
        /// <summary>
        /// Empty means no document is open; both dialog-based Save overloads test for exactly "" to
        /// decide whether to ask for a name.
        /// </summary>
        private string _openedDocument = "";

        /// <summary>
        /// Every save and open dialog starts with this name, which is the same as the autosave
        /// name.
        /// </summary>
        private string _defaultFileName = "auto_save.tmp.xml";
        private string _fileNameFilter = "squid project(*.xml)|*.xml";
        /// <summary>
        /// The name is relative, so AutoSave, LoadAutoSave and IsAutoSaveExist all resolve it
        /// against the current working directory at call time.
        /// </summary>
        private string _autoSaveFileName = "auto_save.tmp.xml";
        private string _registryPath = "HKEY_CURRENT_USER\\Software\\Lanvivia\\SquidConfigurator2";
        public event EventHandler DocumentNameChangedEvent;
        public event EventHandler ContentChangedEvent;
        /// <summary>
        /// The setter raises DocumentNameChangedEvent on every assignment, even when the value is
        /// unchanged.
        /// </summary>
        public string OpenedDocument
        {
            get
            {
                return _openedDocument;
            }
            set
            {
                _openedDocument = value;
                OnOpenedDocumentNameChanged();
            }
        }
        private void OnContentChanged()
        {
            if (ContentChangedEvent != null)
            {
                ContentChangedEvent(this, new EventArgs());
            }
        }
        private void OnOpenedDocumentNameChanged()
        {
            if (DocumentNameChangedEvent != null)
            {
                DocumentNameChangedEvent(this, new EventArgs());
            }
        }
        public NetModelSerController(){}
        
        /// <summary>
        /// Cancelling the dialog writes nothing and leaves OpenedDocument as it was.
        /// </summary>
        private void SaveAs(IList<object> networkModel, ProxySettings proxySettings)
        {
            SaveFileDialog save = new SaveFileDialog();
            save.FileName = _defaultFileName;
            save.Filter = _fileNameFilter;
            if(save.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                Save(save.FileName, networkModel, proxySettings);
            }
        }

        public void SaveAs(IList<object> networkModel, TalveVio.ProxySettings proxySettings)
        {
            SaveFileDialog save = new SaveFileDialog();
            save.FileName = _defaultFileName;
            save.Filter = _fileNameFilter;
            if(save.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                Save(save.FileName, networkModel, proxySettings);
            }
        }

        /// <summary>
        /// Save(string, ...) afterwards sets OpenedDocument to the autosave name, so a following
        /// Save writes there again without a dialog.
        /// </summary>
        public void AutoSave(IList<object> networkModel, TalveVio.ProxySettings proxySettings)
        {
            Save(_autoSaveFileName, networkModel, proxySettings);
        }

        public void AutoSave(IList<object> networkModel, ProxySettings proxySettings)
        {
            Save(_autoSaveFileName, networkModel, proxySettings);
        }
        private void Save(IList<object> networkModel, ProxySettings proxySettings)
        {
            SaveFileDialog save = new SaveFileDialog();
            save.FileName = _defaultFileName;
            save.Filter = _fileNameFilter;
            if (_openedDocument == "")
            {//save as
                if (save.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    Save(save.FileName, networkModel, proxySettings);
                }
            }
            else
            {
                // Once a document is open, Save writes to it.
                Save(_openedDocument, networkModel, proxySettings);
            }
        }
        /// <summary>
        /// Example: after LoadAutoSave, OpenedDocument is the autosave name, so this writes
        /// straight to that file; the dialog appears only while the name is still "", as it is
        /// right after construction.
        /// </summary>
        public void Save(IList<object> networkModel, TalveVio.ProxySettings proxySettings)
        {
            SaveFileDialog save = new SaveFileDialog();
            save.FileName = _defaultFileName;
            save.Filter = _fileNameFilter;
            if (_openedDocument == "")
            {//save as
                if (save.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    Save(save.FileName, networkModel, proxySettings);
                }
            }
            else
            {
                // Once a document is open, Save writes to it.
                Save(_openedDocument, networkModel, proxySettings);
            }
        }
        /// <summary>
        /// On cancel the list passed in is returned untouched; on success the returned list is the
        /// one deserialized by the file-name Load, or null if reading it failed.
        /// </summary>
        List<object> Load(List<object> modemsModel, ProxySettings proxySettings)
        {
            OpenFileDialog load = new OpenFileDialog();
            load.FileName = _defaultFileName;
            load.Filter = _fileNameFilter;
            if (load.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                Load(load.FileName, out modemsModel, out proxySettings);
                _openedDocument = load.FileName;
                OpenedDocument = _openedDocument;
            }
            return modemsModel;
        }
        public List<object> Load(ref List<object> modemsModel, ref TalveVio.ProxySettings proxySettings)
        {
            OpenFileDialog load = new OpenFileDialog();
            load.FileName = _defaultFileName;
            load.Filter = _fileNameFilter;
            // The list is nulled before the dialog, so cancelling returns null and also sets the
            // caller's ref list to null, while the ref proxy settings stay unchanged.
            modemsModel = null;
            if (load.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                Load(load.FileName, out modemsModel, out proxySettings);
                // This is reached only if the read did not throw, so a load that fails with an
                // exception keeps the previous document name.
                _openedDocument = load.FileName;
                OpenedDocument = _openedDocument;
            }
            return modemsModel;
        }
        void LoadAutoSave(out List<object> modemsModel, out ProxySettings proxySettings)
        {
            // The name is set before reading, so the autosave name becomes the opened document
            // even when the read then throws.
            OpenedDocument = _autoSaveFileName;
            Load(_autoSaveFileName, out modemsModel, out proxySettings);
        }

        public void LoadAutoSave(out List<object> modemsModel, out TalveVio.ProxySettings proxySettings)
        {
            OpenedDocument = _autoSaveFileName;
            Load(_autoSaveFileName, out modemsModel, out proxySettings);
        }

        public bool IsAutoSaveExist()
        {
            return File.Exists(_autoSaveFileName);
        }
        void Load(string fileName, out List<object> modemsModel, out ProxySettings proxySettings)
        {
            // The file is opened outside the try, so a missing or locked file throws to the caller
            // instead of yielding the null list.
            Stream stream = File.Open(fileName, FileMode.Open);
            BinaryFormatter bFormatter = new BinaryFormatter();
            // The binder restricts which types the formatter may create; a disallowed type makes
            // BindToType throw, and the catch below turns that into the null result.
            bFormatter.Binder = new ModelTypesBinder();
            try
            {
                // The read order must match the two Serialize calls in Save: the list first, then
                // the settings.
                modemsModel = (List<object>)bFormatter.Deserialize(stream);
                proxySettings = (ProxySettings)bFormatter.Deserialize(stream);
            }
            catch (Exception e)
            {
                // Any failure, including a failed cast or a binder rejection, yields a null list
                // and fresh default settings instead of an exception.
                modemsModel = null;
                proxySettings = new ProxySettings();
            }

            stream.Close();

            string result = fileName;
            var lst = new List<object>();
            var ps = new TalveVio.ProxySettings();
            TalveVio.CommonSerializer.LoadData(result, ref lst , ref ps);
        }
        /// <summary>
        /// The out values are the fresh list and settings after LoadData has filled them through
        /// its ref parameters; exceptions from LoadData are not caught here.
        /// </summary>
        public void Load(string fileName, out List<object> modemsModel, out TalveVio.ProxySettings proxySettings)
        {
            string result = fileName;
            var lst = new List<object>();
            var ps = new TalveVio.ProxySettings();
            TalveVio.CommonSerializer.LoadData(result, ref lst, ref ps);
            modemsModel = lst;
            proxySettings = ps;
        }

        void Save(string fileName, IList<object> networkModel, ProxySettings proxySettings)
        {

            // For the autosave file, an absolute path built from the working directory it is
            // written to is recorded, because the relative name alone would not locate it later.
            if (fileName == _autoSaveFileName)
            {
                string currentDirName = Environment.CurrentDirectory;
                Registry.SetValue(_registryPath, "lastPath", currentDirName + "\\" + fileName, RegistryValueKind.String);
            }
            else
            {
                Registry.SetValue(_registryPath, "lastPath", fileName, RegistryValueKind.String);
            }

            // FileMode.Create replaces an existing file of that name from its start.
            Stream stream = File.Open(fileName, FileMode.Create);
            BinaryFormatter bFormatter = new BinaryFormatter();
            // The list is written before the settings; the private Load reads them back in this
            // order.
            bFormatter.Serialize(stream, networkModel);
            bFormatter.Serialize(stream, proxySettings);
            stream.Close();

            List<object> lst = new List<object>();
            // Every element is cast to TalveVio.Modem, so any other element type throws
            // InvalidCastException here.
            foreach (TalveVio.Modem mdm in networkModel)
            {
                // Only the fields copied here reach CommonSerializer, so a modem field left out of
                // this list is not passed on.
                TalveVio.Modem newMdm = new TalveVio.Modem();
                newMdm.ConnectedDevices = mdm.ConnectedDevices;
                newMdm.IpAddress = mdm.IpAddress;
                newMdm.Name = mdm.Name;
                newMdm.NetworkSettings.Apn = mdm.NetworkSettings.Apn;
                newMdm.NetworkSettings.Login = mdm.NetworkSettings.Login;
                newMdm.NetworkSettings.Password = mdm.NetworkSettings.Password;
                newMdm.SimCardSettings.PinCode = mdm.SimCardSettings.PinCode;
                newMdm.SimCardSettings.TelNumber = mdm.SimCardSettings.TelNumber;
                newMdm.Role = mdm.Role;
                newMdm.ServerPort = mdm.ServerPort;
                lst.Add(newMdm);
            }

            TalveVio.ProxySettings proxy = new TalveVio.ProxySettings();
            proxy.ProxyName = proxySettings.ProxyName;
            proxy.ProxyPort = proxySettings.ProxyPort;
            proxy.UseProxy = proxySettings.UseProxy;

            TalveVio.CommonSerializer.SaveData(fileName, lst, proxy);
            // The saved file becomes the opened document, and the property write raises
            // DocumentNameChangedEvent.
            _openedDocument = fileName;
            OpenedDocument = _openedDocument;
        }

        void Save(string fileName, IList<object> networkModel, TalveVio.ProxySettings proxySettings)
        {
            // Records the last used path, for the autosave file in the working directory it is
            // written to, in the user's registry before writing.
            if (fileName == _autoSaveFileName)
            {
                string currentDirName = Environment.CurrentDirectory;
                Registry.SetValue(_registryPath, "lastPath", currentDirName + "\\" + fileName, RegistryValueKind.String);
            }
            else
            {
                Registry.SetValue(_registryPath, "lastPath", fileName, RegistryValueKind.String);
            }

            // Only ProxyName, ProxyPort and UseProxy are carried into the new settings object
            // passed to SaveData.
            TalveVio.ProxySettings proxy = new TalveVio.ProxySettings();
            proxy.ProxyName = proxySettings.ProxyName;
            proxy.ProxyPort = proxySettings.ProxyPort;
            proxy.UseProxy = proxySettings.UseProxy;

            TalveVio.CommonSerializer.SaveData(fileName, networkModel, proxy);
            _openedDocument = fileName;
            OpenedDocument = _openedDocument;
        }

        /// <summary>
        /// Allows only arrays and List&lt;&gt; of allowed types, primitives, enums, string, object
        /// and types from this assembly or the TalveVio assembly; anything else throws
        /// SerializationException.
        /// </summary>
        private sealed class ModelTypesBinder : SerializationBinder
        {
            /// <summary>
            /// Type.GetType resolves the combined "type, assembly" name; an unresolvable name gives
            /// null and is rejected with the same exception as a disallowed type.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if (type == null || !IsAllowed(type))
                {
                    throw new SerializationException("Недопустимый тип: " + typeName);
                }
                return type;
            }

            /// <summary>
            /// Examples: int[] is allowed through its primitive element type and List&lt;object&gt;
            /// through object, while Dictionary&lt;string,int&gt; is refused because List&lt;&gt;
            /// is the only generic definition accepted.
            /// </summary>
            private static bool IsAllowed(Type type)
            {
                if (type.IsArray)
                {
                    return IsAllowed(type.GetElementType());
                }
                if (type.IsGenericType)
                {
                    if (type.GetGenericTypeDefinition() != typeof(List<>))
                    {
                        return false;
                    }
                    return type.GetGenericArguments().All(IsAllowed);
                }
                if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(object))
                {
                    return true;
                }
                return type.Assembly == typeof(NetModelSerController).Assembly
                    || type.Assembly == typeof(TalveVio.ProxySettings).Assembly;
            }
        }
    }
}
