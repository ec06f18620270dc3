/*
 * Wrapping one-byte sequence number: the first GetNextPacketNumber returns 1, and 255 is followed
 * by 0.
 */
namespace QuasaVex.Network
{
    public class PacketCounter
    {
        private byte _packetNumber;
        public byte GetCurrentPacketNumber()
        {
            return _packetNumber;
        }

        public byte GetNextPacketNumber()
        {
            ++_packetNumber;
            return _packetNumber;
        }
    }
}
