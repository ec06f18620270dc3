/*
 * Maps serial port setting labels to the names of System.IO.Ports enum members, or to normalised
 * numbers, all returned as strings. Unknown parity, stop bit or handshake labels never throw here;
 * they fall back to the None member.
 */
using System;
using System.IO.Ports;

namespace TestTree.model
{
    class ComportSettingsConverter
    {
        static public string ConvertBaudRateFromString(string baudRate)
        {
            // Parsing and reformatting normalises the text, so " +9600" becomes "9600".
            // Non-numeric input throws FormatException, and a value beyond int range throws
            // OverflowException.
            return Int32.Parse(baudRate).ToString();
        }

        static public string ConvertDataBitsFromString(string dataBits)
        {
            return Int32.Parse(dataBits).ToString();
        }

        static public string ConvertParityFromString(string parity)
        {
            switch (parity)
            {
                case "Чет":
                    return Parity.Even.ToString();
                case "Нечет":
                    return Parity.Odd.ToString();
                case "Маркер(1)":
                    return Parity.Mark.ToString();
                case "Пробел(0)":
                    return Parity.Space.ToString();
                default:
                    // Any unmatched label, including "Нет", yields "None".
                    return Parity.None.ToString();
            }
        }

        static public string ConvertStopBitsFromString(string stopBits)
        {
            switch (stopBits)
            {
                case "1":
                    return StopBits.One.ToString();
                case "1.5":
                    return StopBits.OnePointFive.ToString();
                case "2":
                    return StopBits.Two.ToString();
                default:
                    return StopBits.None.ToString();
            }
        }

        static public string ConvertHandshakeFromString(string handshake)
        {
            switch (handshake)
            {
                case "Xon/Xoff":
                    return Handshake.XOnXOff.ToString();
                case "Аппаратное":
                    // "Нет" and any unknown label fall through to Handshake.None.
                    return Handshake.RequestToSend.ToString();
                default:
                    return Handshake.None.ToString();
            }
        }
    }
}
