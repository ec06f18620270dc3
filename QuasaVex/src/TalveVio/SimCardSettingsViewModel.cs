namespace TalveVio
{
    /// <summary>
    /// Параметры COM-порта, которые сохраняет конфигуратор.
    /// </summary>
    public class SimCardSettingsViewModel
    {
        /// <summary>
        /// Имя файла с параметрами COM-порта.
        /// </summary>
        public static readonly string autoSerializeFileName_ = "com_settigns.tmp";
    }
}
