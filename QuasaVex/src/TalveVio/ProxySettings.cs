/*
 * Holds proxy server name, port and an on/off flag, with custom binary serialization that
 * NetModelSerController reads after the modem list.
 */
using System;

namespace TalveVio
{
    using System.Runtime.Serialization;

    [Serializable]
    public class ProxySettings : ISerializable
    {
        public ProxySettings()
        {
            
        }

        /// <summary>
        /// All three keys must be present on load, matching the names written by GetObjectData.
        /// </summary>
        public ProxySettings(SerializationInfo info, StreamingContext ctxt)
        {
            _proxyPort = info.GetString("proxyPort");
            _proxyName = info.GetString("proxyName");
            _useProxy = info.GetBoolean("useProxy");
        }

        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            info.AddValue("proxyPort", _proxyPort);
            info.AddValue("proxyName", _proxyName);
            info.AddValue("useProxy", _useProxy);
        }
        public string ProxyName
        {
            get { return _proxyName; }
            set { _proxyName = value; }
        }
        public string ProxyPort
        {
            get { return _proxyPort; }
            set { _proxyPort = value; }
        }
        public bool UseProxy
        {
            get { return _useProxy; }
            set { _useProxy = value; }
        }

        /// <summary>
        /// Defaults for a new instance: proxy off, name and port empty; a failed model load uses
        /// these.
        /// </summary>
        private bool _useProxy;
        private string _proxyName = "";
        private string _proxyPort = "";
    }
}
