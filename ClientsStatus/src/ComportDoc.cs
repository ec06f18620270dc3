/*
 * Holds one SerialPort instance created with default settings.
 */
using System.IO.Ports;
namespace ClientsStatus
{
    class ComportDoc
    {
        SerialPort comport= new SerialPort();
    }
}
