/*
 * Hands out one-byte packet numbers from a static counter shared by every instance; it wraps from
 * 255 to 0.
 */
namespace ClientsStatus.Network
{
    public class PacketCounter
    {
        private static byte _packetNumber = 0;

        public byte GetCurrentPacketNumber()
        {
            return _packetNumber;
        }

        public byte GetNextPacketNumber()
        {
            _packetNumber++;
            return _packetNumber;
        }
    }
}
