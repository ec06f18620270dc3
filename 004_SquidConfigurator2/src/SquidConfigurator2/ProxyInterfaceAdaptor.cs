namespace SquidConfigurator2
{
    /// <summary>
    /// Преобразует параметры Proxy между моделью конфигуратора и TalveVio.
    /// </summary>
    public static class ProxyInterfaceAdaptor
    {
        public static TalveVio.ProxySettings Convert(model.ProxySettings settings)
        {
            return new TalveVio.ProxySettings { ProxyName = settings.ProxyName, ProxyPort = settings.ProxyPort, UseProxy = settings.UseProxy };
        }

        public static model.ProxySettings Convert(TalveVio.ProxySettings settings)
        {
            return new model.ProxySettings { ProxyName = settings.ProxyName, ProxyPort = settings.ProxyPort, UseProxy = settings.UseProxy };
        }
    }
}
