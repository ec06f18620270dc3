/*
 * Holds the model's proxy name, port and use flag. Name and port start as empty strings and the
 * flag starts false. The Serializable attribute marks the private fields for runtime
 * serialization.
 */
using System;

namespace SquidConfigurator2.model
{
    /// <summary>
    /// Proxy server settings in the configurator's model.
    /// </summary>
    [Serializable]
    public class ProxySettings
    {
        public string ProxyName
        {
            get { return _proxyName; }
            set { _proxyName = value; }
        }
        /// <summary>
        /// The port is kept as text, and this class never checks that it is a number.
        /// </summary>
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

        private bool _useProxy;
        private string _proxyName = "";
        private string _proxyPort = "";
    }
}
