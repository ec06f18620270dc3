/*
 * Works out the expected byte lengths of request and response frames. The length comes from the
 * function code in byte 1 and, for some codes, a count read from the buffer. GetDeviceNumber reads
 * the device number from byte 0. A result of 0 means too few bytes are buffered to decide yet.
 * GetResponsePacketSize also returns -1 for function codes it does not list. NetworkDataHandler
 * calls both size methods on its request buffer to decide when a request is complete and how long
 * the reply should be.
 */
namespace ClientsStatus.Network
{
    public class ModbusPacketInfo
    {
        const int FUNCTION_NUMBER_BYTE = 1;
        const int DEVICE_NUMBER = 0;

        public const int UNKNOWN_FUNCTION = -1;

        private const int TOO_FEW_BYTES = 0;
        /// <summary>
        /// Request sizing needs more than two bytes, while response sizing only needs byte 1 to
        /// exist.
        /// </summary>
        private const int MIN_PACKET_SIZE = 2;

        public int GetRequestPacketSize(byte[] pWBuf, int bufSize)
        {
            // A bufSize of 2 or less returns 0, so the caller can keep buffering.
            if (bufSize <= MIN_PACKET_SIZE)
            {
                return TOO_FEW_BYTES;
            }

            int functionCode = pWBuf[FUNCTION_NUMBER_BYTE];

            int nNumBytesMessage = 0;

            switch (functionCode) //See §6.0 Modbus_Messaging_Implementation_Guide_V1_0b.pdf
            {
                case 3: // ReadHoldingRegisters
                    nNumBytesMessage = 8;
                    break;

                case 4: // ReadInputRegisters
                    nNumBytesMessage = 8;
                    break;
                case 6: // WriteOneRegister
                    nNumBytesMessage = 8;
                    break;
                // Seven header bytes, the data byte count held in byte 6, and two CRC bytes.
                case 16:  // WriteMultipleRegisters
                    if (bufSize > 6)
                    {
                        // For example, a byte 6 value of 4 gives 4 + 9 = 13 bytes.
                        nNumBytesMessage = pWBuf[6] + 9;
                    }
                    else
                    {
                        nNumBytesMessage = TOO_FEW_BYTES;
                    }
                    break;
                case 74: // ReadDiscreteInputs
                    // "I" max OK   "J" 1 Байт больше/0x7fH генерируется ошибка № 3:
                    nNumBytesMessage = 8;
                    break;
                case 77: // ReadCoils
                    // "M" max OK "N" 1 Байт больше/0x7fH генерируется ошибка № 3:
                    nNumBytesMessage = 8;
                    break;
                case 80:  // WriteOneCoil
                    nNumBytesMessage = 8;
                    break;
                case 82:  // WriteMultipleCoils
                    nNumBytesMessage = 8;
                    break;

                // Unlisted codes are still sized at 8 bytes, so this method never returns
                // UNKNOWN_FUNCTION.
                default:
                    nNumBytesMessage = 8;
                    break;
            }

            return nNumBytesMessage;
        }

        public int GetDeviceNumber(byte[] pWBuf, int buffSize)
        {
            if (buffSize > 0)
            {
                // Returns the raw first byte, from 0 to 255; an empty buffer also gives 0, which
                // looks the same as device 0.
                return pWBuf[DEVICE_NUMBER];
            }

            return 0;
        }

        public int GetResponsePacketSize(byte[] pWBuf, int buffSize)
        {
            int answerSize = TOO_FEW_BYTES;

            // At least two bytes are needed so that byte 1 can be read.
            if (buffSize <= FUNCTION_NUMBER_BYTE)
            {
                return answerSize;
            }

            int functionCode = pWBuf[FUNCTION_NUMBER_BYTE];

            switch (functionCode) //See §6.0 Modbus_Messaging_Implementation_Guide_V1_0b.pdf
            {
                case 3: // ReadHoldingRegisters
                    if (buffSize > 5)
                    {
                        // Byte 5 is read from the buffer passed in, which NetworkDataHandler
                        // supplies from its request; for example, a value of 3 gives 3 * 2 + 5 =
                        // 11 bytes.
                        answerSize = pWBuf[5] * 2 + 5;
                    }
                    else
                    {
                        answerSize = TOO_FEW_BYTES;
                    }
                    break;

                case 4: // ReadInputRegisters
                    if (buffSize > 5)
                    {
                        answerSize = pWBuf[5] * 2 + 5;
                    }
                    else
                    {
                        answerSize = TOO_FEW_BYTES;
                    }
                    break;

                case 6: // WriteOneRegister
                    // These codes have fixed reply sizes: 8 bytes for codes 6 and 16, and 7 bytes
                    // for codes 80 and 82.
                    answerSize = 8;
                    break;

                case 16:  // WriteMultipleRegisters
                    answerSize = 8;
                    break;

                case 74: // ReadDiscreteInputs
                    if (buffSize > 5)
                    {
                        answerSize = pWBuf[5] * 2 + 5;
                    }
                    else
                    {
                        answerSize = TOO_FEW_BYTES;
                    }
                    break;

                case 77: // ReadCoils
                    if (buffSize > 5)
                    {
                        answerSize = pWBuf[5] * 2 + 5;
                    }
                    else
                    {
                        answerSize = TOO_FEW_BYTES;
                    }
                    break;

                case 80:  // WriteOneCoil
                    answerSize = 7;
                    break;

                case 82:  // WriteMultipleCoils
                    answerSize = 7;
                    break;

                default:
                    // Returning -1 lets callers tell an unlisted code apart from a short buffer,
                    // which returns 0.
                    answerSize = UNKNOWN_FUNCTION;
                    break;
            }

            return answerSize;
        }
    }
}
