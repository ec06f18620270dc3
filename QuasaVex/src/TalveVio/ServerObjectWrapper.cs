/*
 * Presents a modem's server-side settings in a property grid under server-specific labels. Every
 * property reads and writes straight through to the wrapped Modem, so edits land in that object
 * with no copy, and its IpAddress and ServerPort, hidden in Modem's own grid view, are shown here.
 * Phone number, login and password come from the modem's nested settings objects.
 */
using System.ComponentModel;

namespace TalveVio
{
    public class ServerObjectWrapper
    {
        #region Properties

        [DisplayName("Имя")]
        [Description("Имя устройства.")]
        [Category("Свойства")]
        [Browsable(true)]
        public string Name
        {
            get
            {
                return modem.Name;
            }
            set
            {
                modem.Name = value;
            }
        }

        /// <summary>
        /// The string is stored as typed; the '0' convention in the description is not interpreted
        /// here.
        /// </summary>
        [DisplayName("Внешний IP-адрес")]
        [Description("Если подключение персонального компъютера к сети Интернет имеет статический ip-адрес, необходимо указать ее, например, '203.0.113.15'. В противном случае указать '0'.")]
        [Category("Свойства")]
        [Browsable(true)]
        public string IpAddress
        {
            get { return modem.IpAddress; }
            set { modem.IpAddress = value; }
        }

        [DisplayName("Сетевой Порт")]
        [Description("Номер порта сервера для входящих подключений. Порт должен быть открыт для Вашего интернет подключения. Диапазон доступных портов от 0 до 65355.")]
        [Category("Свойства")]
        [Browsable(true)]
        public string ServerPort
        {
            get { return modem.ServerPort; }
            set { modem.ServerPort = value; }
        }

        [DisplayName("Тип")]
        [Description("Тип устройства ( клиент/сервер)")]
        [Category("Свойства")]
        [Browsable(true)]
        public Role Role
        {
            get { return modem.Role; }
            set { modem.Role = value; }
        }

        /// <summary>
        /// The server's marker is the same SimCardSettings.TelNumber that the converter uses as a
        /// client's phone number.
        /// </summary>
        [DisplayName("Маркер сервера")]
        [Description("Необходимо указать в числовом формате уникальный номер для сервера. Рекомендуется указывать в виде номера телефона (SIM карты).")]
        [Category("Свойства")]
        public string TelNumber
        {
            get
            {
                return modem.SimCardSettings.TelNumber;
            }
            set
            {
                modem.SimCardSettings.TelNumber = value;
            }
        }

        /// <summary>
        /// Login and password are kept in the modem's NetworkSettings, so they are saved with it.
        /// </summary>
        [DisplayName("Логин")]
        [Description("Администрирование доступа к серверу для защиты подключения. Имя пользователя в произвольной форме.")]
        [Category("Свойства")]
        public string Login
        {
            get { return modem.NetworkSettings.Login; }
            set { modem.NetworkSettings.Login = value; }
        }

        [DisplayName("Пароль")]
        [Description("Администрирование доступа к серверу для защиты подключения. Пароль в произвольной форме.")]
        [Category("Свойства")]
        public string Password
        {
            get { return modem.NetworkSettings.Password; }
            set { modem.NetworkSettings.Password = value; }
        }

        #endregion
        /// <summary>
        /// Set once by the constructor and never replaced; must be non-null, since every accessor
        /// dereferences it.
        /// </summary>
        private Modem modem;

        public ServerObjectWrapper(Modem modem)
        {
            this.modem = modem;
        }
    }
}
