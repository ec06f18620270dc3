/*
 * Works out Modbus frame lengths from the first bytes of a buffer, so callers know how many bytes
 * a complete request or its reply should have. Both size methods switch on the function code in
 * byte 1. A result of 0 means too few bytes are present to tell yet. GetResponsePacketSize returns
 * -1 for a function code it does not list.
 */
namespace QuasaVex.Network
{
    public  class ModbusPacketInfo
    {
        const int FUNCTION_NUMBER_BYTE = 1; 
        const int DEVICE_NUMBER = 0;
        // неизвестный тип функции
        public const int UNKNOWN_FUNCTION = -1;
        // слишком мало байт для определения типа функции
        const int TOO_FEW_BYTES = 0;
        // минимальный размер пакета для модбас
        const int MIN_PACKET_SIZE = 2;

        /// <summary>
        /// Reads and single writes (functions 3, 4, 6) and the listed custom functions are 8 bytes:
        /// address, function, four field bytes and a 2-byte CRC. Unlisted codes are assumed to be 8
        /// as well.
        /// </summary>
        public int GetRequestPacketSize(byte[] pWBuf, int bufSize)
        {
            if (bufSize <= MIN_PACKET_SIZE)
                return TOO_FEW_BYTES;

            int size = 0;

            switch (pWBuf[FUNCTION_NUMBER_BYTE])
            {
                case 3:
                    size = 8;
                    break;
                case 4:
                    size = 8;
                    break;
                case 6:
                    size = 8;
                    break;
                case 16:
                    // For function 16, byte 6 is the data byte count, so the frame is 7 header
                    // bytes plus that count plus 2 CRC bytes: a count of 4 gives 13.
                    if (bufSize > 6)
                        size = pWBuf[6] + 9; /* пакет с изменениями может быть длинным */
                    else
                        size = TOO_FEW_BYTES;
                    break;
                // пакеты к новому VI
                case 74: // 'J' = GSMOPDataGet
                    size = 8;
                    break;
                case 77: // 'M' = GSMOPModeTurn
                    size = 8;
                    break;
                case 80: // 'P' = GSMOPDataSetByAT
                    size = 8;
                    break;
                case 82: // 'R' = GSMOPRebootVI
                    size = 8;
                    break;
                default:
                    size = 8;
                    break;
            }

            return size;
        }

        public int GetDeviceNumber(byte[] pWBuf, int buffSize)
        {
            // Byte 0 is the device address; an empty buffer yields 0, which cannot be told apart
            // from address 0.
            if (buffSize>0)
                return pWBuf[DEVICE_NUMBER];
            else
                return  0;
        }
        /// <summary>
        /// Expects the outgoing request in pWBuf and predicts the length of its reply; needs at
        /// least 2 bytes to read the function code.
        /// </summary>
        public int GetResponsePacketSize(byte[] pWBuf, int buffSize)
        {
            int size = TOO_FEW_BYTES;
            if (buffSize <= FUNCTION_NUMBER_BYTE)
                return size;
            
             
            switch (pWBuf[FUNCTION_NUMBER_BYTE])
            {
                case 3:
                    // Byte 5 of a read request is the low byte of the register quantity. The reply
                    // carries address, function, byte count, two bytes per register and a CRC, so
                    // 10 registers give 10*2+5 = 25 bytes.
                    if (buffSize > 5)
                        size = pWBuf[5] * 2 + 5;
                    else
                        size = TOO_FEW_BYTES;
                    break;
                case 4:
                    if (buffSize> 5)
                        size = pWBuf[5] * 2 + 5;
                    else
                        size = TOO_FEW_BYTES;
                    break;
                // Replies to writes are fixed at 8 bytes.
                case 6:
                    size = 8;
                    break;
                case 16:
                    size = 8;
                    break;
                // пакеты к новому VI
                case 74: // 'J' = GSMOPDataGet
                    if (buffSize > 5)
                        size = pWBuf[5] * 2 + 5;
                    else
                        size = TOO_FEW_BYTES;
                    break;
                case 77: // 'M' = GSMOPModeTurn
                    if (buffSize > 5)
                        size = pWBuf[5] * 2 + 5;
                    else
                        size = TOO_FEW_BYTES;
                    break;
                case 80: // 'P' = GSMOPDataSetByAT
                    size = 7;
                    break;
                case 82: // 'R' = GSMOPRebootVI
                    size = 7;
                    break;
                // Unknown codes give -1 here, whereas the request side assumes 8 for them.
                default:
                    size = UNKNOWN_FUNCTION;
                    break;
            }

            return size;
        }
    }
}
