/*
 * Loads a saved model from a binary file beside the program's executable: the list of modems, then
 * the proxy settings, read in turn from one stream. It can also test whether the auto-save file
 * exists and load it, recording its name as the opened document.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using TalveVio;

namespace ClientDB
{
    public class NetModelSerController
    {
        public string OpenedDocument { get; set; }
        private readonly string _autoSaveFileName = "auto_save.tmp.xml";

        public NetModelSerController()
        {

        }
        public void LoadAutoSave(out List<Modem> modemsModel, out ProxySettings proxySettings)
        {
            OpenedDocument = _autoSaveFileName;
            // Path: entry assembly directory, a backslash, then the fixed file name.
            Load(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location)+"\\"+_autoSaveFileName, out modemsModel, out proxySettings);
        }
        public bool IsAutoSaveExist()
        {
            try
            {
                // Any failure to open, missing or locked alike, reports false.
                File.Open(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location)+"\\"+_autoSaveFileName, FileMode.Open).Close();
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
        private void Load(string fileName, out List<Modem> modemsModel, out ProxySettings proxySettings)
        {

            Stream openFileStream = File.Open(fileName, FileMode.Open);
            var deserializer = new BinaryFormatter();
            try
            {
                // If either read fails, both outputs are reset: modemsModel to null, proxy
                // settings to defaults.
                modemsModel = (List<Modem>)deserializer.Deserialize(openFileStream);
                proxySettings = (ProxySettings)deserializer.Deserialize(openFileStream);
            }
            catch (Exception)
            {
                modemsModel = null;
                proxySettings = new ProxySettings();
            }
            openFileStream.Close();

        }
    }
}
