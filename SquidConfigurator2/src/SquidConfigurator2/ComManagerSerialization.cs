/*
 * Binds one file path to the COM port settings. Load and Save hand that path to CommonSerializer,
 * and IsComSettingsExist checks that the file is there.
 */
using System.IO;
using TalveVio;

namespace SquidConfigurator2
{
    /// <summary>
    /// COM port settings file.
    /// </summary>
    public class ComManagerSerialization
    {
        private readonly string fileName;

        public ComManagerSerialization(string fileName)
        {
            this.fileName = fileName;
        }

        public bool IsComSettingsExist()
        {
            return File.Exists(fileName);
        }

        public CommunicationManager Load()
        {
            CommunicationManager manager;
            // The returned manager is whatever CommonSerializer stores in the out parameter.
            CommonSerializer.LoadCommunicationSettings(fileName, out manager);
            return manager;
        }

        public void Save(CommunicationManager manager)
        {
            CommonSerializer.SaveCommunicationSettings(fileName, manager);
        }
    }
}
