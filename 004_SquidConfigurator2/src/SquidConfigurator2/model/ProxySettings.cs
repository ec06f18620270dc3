using System;

namespace SquidConfigurator2.model
{
    /// <summary>
    /// Параметры Proxy - сервера в модели конфигуратора.
    /// </summary>
    [Serializable]
    public class ProxySettings
    {
        public string ProxyName { get; set; } = "";

        public string ProxyPort { get; set; } = "";

        public bool UseProxy { get; set; }
    }
}
