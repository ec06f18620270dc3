/*
 * Describes a serial port's settings for a property grid and saves them with custom binary
 * serialization. A new instance starts as COM1 at 115200 bit/s, 8 data bits, no parity, one stop
 * bit and RTS flow control. ViewModelToServerModelConverter reads the digits of PortName as the
 * COM port number for the modems after it.
 */
using System;
using System.ComponentModel;
using System.IO.Ports;
using System.Net.Sockets;
using System.Runtime.Serialization;

namespace TalveVio
{
	[Serializable]
	public class SerialPortModel : ISerializable
	{
		/// <summary>
		/// Конструктор для десериализации
		/// </summary>
		/// <param name="info"></param>
		/// <param name="ctxt"></param>
		public SerialPortModel(SerializationInfo info, StreamingContext ctxt)
		{
		    // All seven keys are read without fallbacks, so a file missing any of them, the
		    // address byte number included, fails to load.
		    this.PortName = (string)info.GetValue("name", typeof(string));
		    PortSpeed = (int)info.GetValue("speed", typeof(int));
			this.PortParity = (Parity)info.GetValue("parity", typeof(Parity));
		    PortFlowControl = (Handshake) info.GetValue("handshake", typeof (Handshake));
            PortStopBits = (StopBits)info.GetValue("stopBits", typeof(StopBits));
            PortDataBits= (int)info.GetValue("dataBits", typeof(int));
            PortAddressByteNumber = (int)info.GetValue("portAddressBtyeNumber",typeof(int));
		}

		/// <summary>
		/// Сериализация объекта
		/// </summary>
		/// <param name="info"></param>
		/// <param name="ctxt"></param>
		public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
		{
			// Key names here must stay identical to the ones read in the deserialization
			// constructor.
			info.AddValue("name", PortName);
			info.AddValue("speed", PortSpeed);
			info.AddValue("parity", PortParity);
			info.AddValue("handshake", PortFlowControl);
			info.AddValue("stopBits", PortStopBits);
			info.AddValue("dataBits", PortDataBits);
			info.AddValue("portAddressBtyeNumber", PortAddressByteNumber);
		}

		/// <summary>
		/// PortAddressByteNumber is not set here and so starts at 0.
		/// </summary>
		public SerialPortModel()
		{
			this.PortName = "COM1";
		    PortSpeed = 115200;
			this.PortFlowControl = Handshake.RequestToSend;
            PortStopBits = StopBits.One;
            this.PortParity = Parity.None;
			this.PortDataBits = 8;
		}

        [DisplayName("Скорость (бит/с) :")]
        [Description("Скорость обмена данными")]
        [Category("Свойства")]
        public int PortSpeed
        {
            get;
            set;
        }

        [DisplayName("Управление потоком :")]
        [Description("Управление потоком")]
        [Category("Свойства")]
        public Handshake PortFlowControl { get; set; }

        [DisplayName("Четность :")]
        [Description("Четность")]
        [Category("Свойства")]
        public Parity PortParity { get; set; }

        [DisplayName("Стоповые биты :")]
        [Description("Стоп бит")]
        [Category("Свойства")]
        public StopBits PortStopBits { get; set; }

        /// <summary>
        /// Kept as a string such as 'COM3'; it must contain at least one digit for the conversion
        /// to a port number.
        /// </summary>
        [DisplayName("Номер СОМ-порта :")]
        [Description("Имя коммуникационного порта")]
        [Category("Свойства")]
        public string PortName {get;set;}

        [DisplayName("Биты данных :")]
        [Description("Количество битов данных")]
        [Category("Свойства")]
        public int PortDataBits { get; set; }

        /// <summary>
        /// Only stored, shown and serialized here; nothing in this class uses its value.
        /// </summary>
        [DisplayName("Номер байта адреса :")]
        [Description("Порядковый номер байта адреса")]
        [Category("Свойства")]
        public int PortAddressByteNumber { get; set; }

    }
}
