/*
 * Collects request and response bytes in two fixed 100-byte buffers and decides when each holds
 * one complete frame. AddRequestData appends request bytes. IsRequestPacketOk checks them against
 * ModbusPacketInfo, stores the expected reply length plus one, and clears any earlier response.
 * GetRequestData then appends a packet number from PacketCounter. IsResponsePacketOk accepts a
 * reply only if it has exactly the expected length and ends with that same number.
 * GetResponseDataSize leaves that trailing byte out.
 */
namespace ClientsStatus.Network
{
    class NetworkDataHandler
    {
        const int DEFAULT_BUFFER_SIZE = 100;
        const int PACKET_IDENTIFIER_BYTE = 1;
        /// <summary>
        /// The request buffer is also the outgoing frame that GetRequestData returns, with the
        /// packet number appended in place.
        /// </summary>
        private byte[] m_RequestBuffer;
        private byte[] m_ResponseBuffer;

        private int m_nRequestSize;
        private int m_nResponseSize;

        /// <summary>
        /// Expected reply length including the trailing packet number; it stays 0 until a request
        /// passes IsRequestPacketOk.
        /// </summary>
        private int m_nWaitForResponseWithSize;

        private ModbusPacketInfo modbusInfo= new ModbusPacketInfo();
        private PacketCounter packetCounter = new PacketCounter();
        private NetworkDataHandler()
        {
            m_RequestBuffer = new byte[DEFAULT_BUFFER_SIZE];
            m_ResponseBuffer = new byte[DEFAULT_BUFFER_SIZE];

            m_nRequestSize = 0;
            m_nResponseSize = 0;

            m_nWaitForResponseWithSize = 0;
        }
        public void AddRequestData(byte[] data, int size)
        {
            // An add that would overflow discards everything buffered so far, not just the new
            // chunk.
            if (m_nRequestSize + size > DEFAULT_BUFFER_SIZE)
            {
                m_nRequestSize = 0;
                return;
            }

            System.Array.Copy(data, 0, m_RequestBuffer, m_nRequestSize, size);
            m_nRequestSize += size;
        }

        public bool IsRequestPacketOk()
        {
            bool bOk = false;
            int requestPacketSize = modbusInfo.GetRequestPacketSize(m_RequestBuffer, m_nRequestSize);
            // Unreachable in practice, because GetRequestPacketSize never returns UNKNOWN_FUNCTION.
            if (ModbusPacketInfo.UNKNOWN_FUNCTION==requestPacketSize)
            {
                m_nRequestSize = 0;
            }

            // For example, a code 3 request is complete at exactly 8 bytes; the expected reply is
            // then byte 5 * 2 + 5 bytes, plus one.
            if (requestPacketSize > 0 && m_nRequestSize == requestPacketSize )//1 байт - добавляем в запрос номер пакета
            {
                bOk = true;
            
                m_nWaitForResponseWithSize=modbusInfo.GetResponsePacketSize(m_RequestBuffer, m_nRequestSize);

                m_nWaitForResponseWithSize++;//Обязательно есть байт с номером пакета. Прибавляем 1 байт

                // Clearing the response here stops bytes from a previous exchange from being
                // counted towards this reply.
                ResetResponse();//Сбрасываем ранее намеренный ответ
            }

            // Holding more bytes than one frame means the stream is out of step, so the whole
            // buffer is dropped.
            if (requestPacketSize < m_nRequestSize)
            {
                m_nRequestSize = 0;
            }

            return bOk;
        }

        public byte[] GetRequestData()
        {
            //Добавляем байт приадлежности к потоку
            if (m_nRequestSize + PACKET_IDENTIFIER_BYTE > DEFAULT_BUFFER_SIZE)
            {
                m_nRequestSize = 0;
                return null;
            }

            // The counter advances before the byte is written, so each call stamps a new number.
            m_RequestBuffer[m_nRequestSize] = packetCounter.GetNextPacketNumber();
            m_nRequestSize++;

            return m_RequestBuffer;
        }

        public int GetRequestDataSize()
        {
            return m_nRequestSize;
        }


        public void AddResponseData(byte[] data, int size)
        {
            if (m_nResponseSize + size > DEFAULT_BUFFER_SIZE)
            {
                m_nResponseSize = 0;
                return;
            }

            System.Array.Copy(data, 0, m_ResponseBuffer, m_nResponseSize, size);
            m_nResponseSize += size;
        }

        public bool IsResponsePacketOk()
        {
            bool bOk = false;

            // Nothing is accepted until a request has set the expected length.
            if (m_nWaitForResponseWithSize > 0)
            {
                if (m_nResponseSize == m_nWaitForResponseWithSize)
                {
                    bOk = true;
                    //Дополнительная проверка на номер пакета
                    byte pPacketCounter = packetCounter.GetCurrentPacketNumber();
                    // The last byte of the reply carries the packet number.
                    byte responseCounter = m_ResponseBuffer[m_nResponseSize - 1];
                    if (pPacketCounter != responseCounter)
                    {
                        bOk = false;
                        m_nResponseSize = 0;
                    }
                }
            }

            // Surplus bytes clear the buffer; while no request is pending, the expected length is
            // 0 and any response data is dropped here.
            if (m_nWaitForResponseWithSize < m_nResponseSize)
            {
                m_nResponseSize = 0;
            }
            
            return bOk;
        }

        public byte[] GetResponseData()
        {
            return m_ResponseBuffer;
        }

        public int GetResponseDataSize()
        {
            // Returns -1 when the response buffer is empty.
            return m_nResponseSize-1;//Исключаем байт с номером пакета ответа
        }

        public void ResetRequest()
        {
            m_nRequestSize = 0;
        }

        public void ResetResponse()
        {
            m_nResponseSize = 0;
        }

        private bool CheckPacketNumber(int packetNumber)
        {
            return packetCounter.GetCurrentPacketNumber()==packetNumber;
        }
        
    }
}
