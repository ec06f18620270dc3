/*
 * Converts proxy settings in both directions by copying the name, port and use flag into a new
 * object of the other type, so the result never shares an instance with its source.
 */
namespace SquidConfigurator2
{
    /// <summary>
    /// Converts proxy settings between the configurator's model and TalveVio.
    /// </summary>
    public static class ProxyInterfaceAdaptor
    {
        public static TalveVio.ProxySettings Convert(model.ProxySettings settings)
        {
            // A null settings argument throws NullReferenceException here.
            return new TalveVio.ProxySettings { ProxyName = settings.ProxyName, ProxyPort = settings.ProxyPort, UseProxy = settings.UseProxy };
        }

        public static model.ProxySettings Convert(TalveVio.ProxySettings settings)
        {
            return new model.ProxySettings { ProxyName = settings.ProxyName, ProxyPort = settings.ProxyPort, UseProxy = settings.UseProxy };
        }
    }
}
