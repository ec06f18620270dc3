/*
 * Holds five independent groups of modem settings: mobile network access point credentials, an NTP
 * time source, e-mail archive delivery, SIM card identity and RS-485 serial line parameters. Each
 * class implements ISerializable by hand. GetObjectData writes each property under a fixed string
 * key, and the (SerializationInfo, StreamingContext) constructor reads the same keys back, so the
 * two key lists in a class must stay identical for saved data to load. The parameterless
 * constructors set the values used when nothing has been loaded. The DisplayName, Description and
 * Category attributes supply the label, help text and group that property editors such as
 * PropertyGrid read.
 */
using System;
using System.ComponentModel;
using System.IO.Ports;
using System.Runtime.Serialization;

/// <summary>
/// Carries the access point name with its login and password. The default constructor leaves all
/// three null, and a null is written and read back as null by the key-based serialization below.
/// </summary>
[Serializable]
public class ModemNetworkSettings: ISerializable
    {
        public ModemNetworkSettings()
        {
        }

        /// <summary>
        /// GetValue throws a SerializationException when a key is absent, so stored data lacking
        /// "apn", "login" or "password" cannot be loaded into this class.
        /// </summary>
        public ModemNetworkSettings(SerializationInfo info, StreamingContext ctxt)
        {
            Apn = (string)info.GetValue("apn", typeof(string));
            Login = (string)info.GetValue("login", typeof(string));
            Password = (string)info.GetValue("password", typeof(string));
        }

        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            info.AddValue("apn", Apn);
            info.AddValue("login", Login);
            info.AddValue("password", Password);
        }
     
        [DisplayName("Точка доступа")]
        [Description("Наименование точки доступа провайдера.")]
        [Category("Свойства")]
        public string Apn { get; set; }

        [DisplayName("Логин")]
        [Description("Имя пользователя.")]
        [Category("Свойства")]
        public string Login { get; set; }

        [DisplayName("Пароль")]
        [Description("Пароль для подключение.")]
        [Category("Свойства")]
        public string Password { get; set; }

        /// <summary>
        /// Returns a fixed placeholder, so wherever the object itself is shown as a value, for
        /// example as a collapsed nested property, this short text appears instead of the type
        /// name; the other four classes do the same.
        /// </summary>
        public override string ToString()
        {
            return "--";
        }

   }

/// <summary>
/// Stores the NTP host and port, both as strings; neither is parsed or range-checked in this class,
/// so any text round-trips unchanged.
/// </summary>
[Serializable]
public class ModemTimeSettings : ISerializable
    {
        /// <summary>
        /// The default port 123 is the standard NTP port.
        /// </summary>
        public ModemTimeSettings()
        {
            NTPS = "time.in.ua";
            NTPP =  "123";
        }

        public ModemTimeSettings(SerializationInfo info, StreamingContext ctxt)
        {
            NTPS = (string)info.GetValue("ntps", typeof(string));
            NTPP = (string)info.GetValue("ntpp", typeof(string));
        }

        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            info.AddValue("ntps", NTPS);
            info.AddValue("ntpp", NTPP);
        }
        [DisplayName("Адрес NTP сервера")]
        [Description("Адрес NTP сервера.")]
        [Category("Свойства")]
        public string NTPS { get; set; }
        [DisplayName("Порт NTP сервера")]
        [Description("Порт NTP сервера.")]
        [Category("Свойства")]
        public string NTPP { get; set; }

        public override string ToString()
        {
            return "--";
        }

    }

/// <summary>
/// Keeps the recipient list and the send time as single free-form strings. Comma-separated
/// addresses and an HH:MM time such as 23:55 are stated only in the descriptions and are not
/// validated here.
/// </summary>
[Serializable]
public class ModemEmailSettings : ISerializable
    {
        public ModemEmailSettings()
        {
            emailAddressBook = "....@i.ua, ....@ukr.ua";
            EmailSchedule = "23:55";
        }
        /// <summary>
        /// The keys here are spelled exactly like the property names, unlike the short lower-case
        /// keys of the other classes, and they must keep matching GetObjectData.
        /// </summary>
        public ModemEmailSettings(SerializationInfo info, StreamingContext ctxt)
        {
            emailAddressBook = (string)info.GetValue("emailAddressBook", typeof(string));
            EmailSchedule = (string)info.GetValue("EmailSchedule", typeof(string));
        }

        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            info.AddValue("emailAddressBook", emailAddressBook);
            info.AddValue("EmailSchedule", EmailSchedule);
        }

        [DisplayName("Список EMAIL адресов")]
        [Description("Необходимо указать перечень адресатов (email адресов), на которые необходимо направлять архивные файлы. Разделять адреса, запятой.")]
        [Category("Свойства")]
        public string emailAddressBook { get; set; }
        [DisplayName("Время отправки")]
        [Description("Указать время отправки файла. Пример ввода времени, 23:55.")]
        [Category("Свойства")]
        public string EmailSchedule { get; set; }

        public override string ToString()
        {
            return "--";
        }

    }

/// <summary>
/// Stores the SIM phone number and PIN under "telnum" and "pincode"; the default constructor leaves
/// both null.
/// </summary>
[Serializable]
public class ModemSimCardSettins: ISerializable
    {
        public ModemSimCardSettins()
        {
        }

        public ModemSimCardSettins(SerializationInfo info, StreamingContext ctxt)
        {
            TelNumber = (string)info.GetValue("telnum", typeof(string));
            PinCode = (string)info.GetValue("pincode", typeof(string));
        }

        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            info.AddValue("telnum", TelNumber);
            info.AddValue("pincode", PinCode);
        }
        [DisplayName("Номер телефона SIM карты")]
        [Description("Номер телефона SIM карты, установленной в клиенте.")]
        [Category("Свойства")]
        public string TelNumber { get; set; }

        [DisplayName("PIN код")]
        [Description("PIN код SIM карты, установленной в клиенте.")]
        [Category("Свойства")]
        public string PinCode { get; set; }

        public override string ToString()
        {
            return "--";
        }

    }

[Serializable]
public class ModemRs485Settings : ISerializable
    {
        /// <summary>
        /// The defaults describe Modbus address 11 on a 115200 bit/s line with 8 data bits, no
        /// parity and one stop bit (8N1).
        /// </summary>
        public ModemRs485Settings()
        {
            Address = 11;
            Speed = 115200;
            StopBit = StopBits.One;
            Parity = Parity.None;
            DataBit = 8;
        }

        /// <summary>
        /// Address, speed and data bits are read with GetInt32, while Parity and StopBits are
        /// stored as boxed enum values and cast back after GetValue. All five keys must be present.
        /// </summary>
        public ModemRs485Settings(SerializationInfo info, StreamingContext ctxt)
        {
            Address = info.GetInt32("address");
            Speed = info.GetInt32("speed");
            Parity = (Parity)info.GetValue("parity", typeof(Parity));
            StopBit = (StopBits)info.GetValue("stopbits", typeof(StopBits));
            DataBit = info.GetInt32("databits");
        }

        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            info.AddValue("address", Address);
            info.AddValue("speed", Speed);
            info.AddValue("parity", Parity);
            info.AddValue("stopbits", StopBit);
            info.AddValue("databits", DataBit);
        }

        /// <summary>
        /// Any int is stored: nothing in this class limits the address to the 0 to 255 range its
        /// description names, and Speed and DataBit are not checked either.
        /// </summary>
        [DisplayName("Modbus адрес ")]
        [Description("Адрес GSM-маршрутизатора в сети Modbus. В диапазоне от 0 до 255.")]
        [Category("Свойства")]
        public int Address { get; set; }

        [DisplayName("Скорость (бит/с) :")]
        [Description("Скорость сетевого обмена (бит.с.).")]
        [Category("Свойства")]
        public int Speed { get; set; }

        [DisplayName("Четность :")]
        [Description("Тип четности.")]
        [Category("Свойства")]
        public Parity Parity { get; set; }

        [DisplayName("Стоповые биты :")]
        [Description("Количество стоповых битов.")]
        [Category("Свойства")]
        public StopBits StopBit { get; set; }

        [DisplayName("Биты данных :")]
        [Description("Количество бит данных.")]
        [Category("Свойства")]
        public int DataBit { get; set; }

        public override string ToString()
        {
            return "--";
        }

   }
