/*
 * Lets the user pick a file with a short, 8.3-style name and send it to a device over the writer's
 * port. A Write click sends an AT+MFUPL command naming the file and reads the whole file into
 * memory. writeToDevice then runs an XMODEM-CRC transfer: it waits for the receiver's 'C' sync
 * bytes and sends 128-byte blocks, each framed with SOH, a block number, its complement and a
 * CRC-16. A NAK repeats the block, an ACK advances to the next, and the transfer ends with EOT.
 * Application.DoEvents between steps keeps the form live, so a Cancel click can set the flag that
 * both transfer loops check.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;
using TalveVio;

namespace SquidConfigurator2
{
    public partial class FileUploadForm : Form
    {
        /// <summary>
        /// Set only by Cancel and never cleared; it is seen by the loops only after an
        /// Application.DoEvents call lets the click through.
        /// </summary>
        bool canceled = false;
        /// <summary>
        /// Header bytes before the data in each block (SOH, block number, complement), so data sits
        /// at 3..130, the CRC at 131..132, and a block is 133 bytes.
        /// </summary>
        static readonly byte HEAD=3;
        static readonly byte CSUM = 2;
        /// <summary>
        /// Data bytes per block; a shorter last block is padded up to this length.
        /// </summary>
        static readonly byte PKT_LEN = 128;
        /// <summary>
        /// Starting value of the running CRC for each block.
        /// </summary>
        static readonly byte CRCXMODEM = 0;


        /// <summary>
        /// Filled anew on each Write click; its GetBuffer array may be longer than the file, so the
        /// file length passed with it bounds the copy.
        /// </summary>
        MemoryStream dataBuffer_;

        /// <summary>
        /// Bitwise CRC-16, polynomial 0x1021, starting at zero, most significant bit first: each
        /// byte is XORed into the high byte, then eight shifts apply the polynomial whenever bit 15
        /// was set. Short arithmetic runs in int and the cast back drops bits shifted past bit 15.
        /// </summary>
        static short calcCrc(Byte[] data)
        {
            short crc = 0;
            for (int i = 0; i < data.Length; i++)
            {
                crc ^= (short)(data[i] << 8);

                for (int j = 0; j < 8; j++)
                {
                    if ((crc & 0x8000) != 0)
                    {
                        crc = (short)((crc << 1) ^ 0x1021);
                    }
                    else
                    {
                        crc <<= 1;
                    }
                }
            }

            return crc;
        }

        // calculate xmodem CRC
        int xmodem_calculate_crc(int crc, Byte data)
        {
            // Table-free byte update of the same CRC: swap bytes, fold in the data byte, then
            // three shift-XOR steps apply the polynomial. Bits above 16 can remain in the int, but
            // no step shifts them back down, and the caller's UInt16 cast after each byte discards
            // them.
            crc = ((crc >> 8) | (crc << 8));
            crc ^= data;
            crc ^= (crc & 0xff) >> 4;
            crc ^= (crc << 8) << 4;
            crc ^= ((crc & 0xff) << 4) << 1;

            return crc;
        }

        private CommandWriter writer_;

        /// <summary>
        /// Sending needs this constructor, since sendCommand and writeToDevice both go through
        /// writer_.
        /// </summary>
        public FileUploadForm(CommandWriter writer)
        {
            InitializeComponent();
            writer_ = writer;
        }

        /// <summary>
        /// Leaves writer_ null.
        /// </summary>
        public FileUploadForm()
        {
            InitializeComponent();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            canceled = true;
            this.Close();
        }

        private string FileName
        {
            get; set;
        }

        private string FileNameFull
        {
            get; set;
        }

        private void buttonFileBrowse_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Title = "Open  File";  
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                string name = Path.GetFileNameWithoutExtension(openFileDialog.FileName);
                string ext = Path.GetExtension(openFileDialog.FileName); 
                // The name may have up to 8 characters and the extension up to 4 including the
                // dot: "firmware.bin" passes (8 and 4), "config.json" fails (".json" is 5).
                if (name.Length <= 8 && ext.Length <=4 )
                {
                    FileNameFull = openFileDialog.FileName;
                    FileName = Path.GetFileName(openFileDialog.FileName);
                    fileNameLabel.Text = FileName;
                }
                else
                {
                    MessageBox.Show("Имя файла должно содержать не более 8 символов, раcсширение - не более 3");
                }

            }
        }

        private void sendCommand(string fileName)
        {
            // For example "AT+MFUPL=fw.bin\n"; the 200 ms pause gives the device time before the
            // sync phase starts reading.
            string cmd = string.Format("AT+MFUPL={0}\n",fileName);

            writer_.WriteCommand(cmd);

            Thread.Sleep(200);
        }


        void writeToDevice(byte[] data,int size)
        {
            CommunicationManager comPort = writer_.ComManager;



            // With no port, nothing is sent and the progress bar is left as it was.
            if (comPort == null)
            {
                return;
            }

            byte[] rBuf = new byte[256];
            byte[] wBuf = new byte[256];

            int EscapeTime = 0;
            int byteRem;
            int finishing = 0;

            byteRem = size;


            int cpt = 1;
            int oldcpt = 0;
            int noCapt = 0;

            int start = 0;

            // Block count rounds up: 300 bytes give 2 full blocks plus 44 bytes, so 3 blocks and a
            // progress maximum of 3.
            int lenBlock = byteRem / PKT_LEN;
            if((byteRem % PKT_LEN) != 0)
            {
                ++lenBlock;
            }

            progressBar.Minimum = 0;
            progressBar.Maximum = lenBlock;
            progressBar.Step = 1;
            progressBar.Value = 0;

            groupBoxProgres.Text = "Синхронизация..";


            // 'C' (0x43) is the XMODEM receiver's request for CRC mode. noCapt is tested before it
            // is incremented, so the loop leaves on the seventh 'C' in a row; any other byte
            // resets the count and skips the sleep.
            while (canceled == false)
            {
                // capture C character
                if (comPort.ReadData(rBuf, 1) > 0)
                {
                    if (rBuf[0] == 0x43)
                    {
                        Trace.TraceInformation("SYNC : {0}", rBuf[0]);
                        if (noCapt++ > 5)
                        {
                            break;
                        }
                    }
                    else
                    {
                        Trace.TraceInformation("DATA : {0}", rBuf[0]);
                        noCapt = 0;
                        continue;
                    }
                }

                Thread.Sleep(300);
                // Lets the form repaint and take a cancel click while it waits.
                Application.DoEvents();

                // Only polls that sleep are counted, so the timeout is about 120 × (500 ms read
                // timeout + 300 ms) = 96 s.
                if (++EscapeTime == 120)
                    throw new System.Exception("Wait timeout");

            }

            groupBoxProgres.Text = "Начало записи...";


            // cpt is the block awaiting ACK and oldcpt the number of blocks built; a block is
            // built only after an ACK moves cpt past oldcpt, so after a NAK the same wBuf is sent
            // again. finishing counts sends of the current block for the log.
            while (byteRem > 0 && canceled == false)
            {
                if (oldcpt < cpt)
                {
                    finishing = 0;
                    // Prefills all 133 bytes with 0x1A so a short last block is padded; 44 data
                    // bytes leave 84 pad bytes, and the CRC covers them too.
                    for (int i = 0; i < PKT_LEN + 5; i++)
                    {
                        wBuf[i] = 0x1A;
                    }

                    wBuf[0] = 0x01;
                    // The byte cast wraps block numbers, so block 256 goes out as 0.
                    wBuf[1] = (byte)cpt;
                    wBuf[2] = (byte)~cpt;

                    for (int i = 0; i < PKT_LEN; i++)
                    {
                        if (start + i == size)
                            break;
                        wBuf[3 + i] = data[start + i];
                    }

                    UInt16 crc = CRCXMODEM;

                    for (byte i = 0; i < PKT_LEN; i++)
                    {
                        crc = (UInt16)xmodem_calculate_crc(crc, wBuf[i + HEAD]);
                    }
                    wBuf[PKT_LEN + HEAD + 1] = (byte)(crc & 0xff);
                    // CRC goes high byte first, then low byte.
                    wBuf[PKT_LEN + HEAD] = (byte)((crc & 0xff00) >> 8);

                    oldcpt++;
                    // byteRem can go negative on the last block (44 - 128 = -84), which ends the
                    // loop.
                    byteRem -= PKT_LEN;
                    start += PKT_LEN;
                }

                finishing++;

                Trace.TraceInformation(" cpt - {0} , oldcpt - {1}", cpt, oldcpt);
                comPort.WriteData(wBuf, PKT_LEN + 2 + HEAD);

                int byteCount = 0;
                int readByteCount;

                // Reads the reply to the block one byte at a time; a read of zero bytes aborts the
                // whole transfer with an exception.
                while (true)
                {
                    readByteCount = comPort.ReadData(rBuf, 1);
                    if (readByteCount == 0)
                    {
                        throw new System.Exception("Failed to read from com port");
                    }

                    byteCount += readByteCount;
                    if (byteCount == 1)
                    {
                        if (rBuf[0] == 0x15)
                        {
                            Trace.TraceInformation("ERROR[{0}] NACK\n", finishing);
                           break;
                        }
                        else if (rBuf[0] == 0x06)
                        {
                            Trace.TraceInformation("OK[{0}/{1}]", cpt,lenBlock);
                            cpt++;
                            progressBar.Value++;
                            break;
                        }
                        else
                        {
                            // Unexpected bytes are logged and skipped, so the next byte is checked
                            // again for an ACK or NAK.
                            Trace.TraceInformation("WARN: received {0} ", rBuf[0]);
                            byteCount = 0;
                        }
                    }
                    else
                    {
                        // byteCount passes 1 only when one read returns several bytes; those are
                        // logged in rows of 20.
                        if ((byteCount % 20) == 1)
                        {

                            Trace.TraceInformation("WARN: received ");
                        }
                        Trace.TraceInformation("{0} ", rBuf[0]);
                        if ((byteCount % 20) == 0)
                        {
                            Trace.TraceInformation("\n");
                        }
                    }
                }
                // Shows the progress and lets a cancel click through between blocks.
                Application.DoEvents();
            }

            // A cancelled transfer ends without EOT, so the device does not take it as complete.
            if (canceled)
            {
                return;
            }
            Trace.TraceInformation("End file");
            groupBoxProgres.Text = "Запись завершена";

            // EOT (0x04) is sent once and no reply is read.
            wBuf[0] = 0x04;
            comPort.WriteData(wBuf, 1);
        }

        private void buttonWrite_Click(object sender, EventArgs e)
        {
            // Nothing happens until a file has passed the name check in the browse handler.
            if (string.IsNullOrEmpty(this.FileNameFull))
            {
                return;
            }

            sendCommand(this.FileName);

            dataBuffer_ = new MemoryStream();

            using (System.IO.FileStream stream = new FileStream(this.FileNameFull, FileMode.Open, FileAccess.Read))
            {
                // The whole file is held in memory, and the int casts limit its length to the int
                // range.
                byte[] buf = new byte[stream.Length];
                

                stream.Read(buf, 0, (int)stream.Length);
                dataBuffer_.Write(buf, 0, (int)stream.Length);
                writeToDevice(dataBuffer_.GetBuffer(), (int)stream.Length);
            }
        }
    }
}
