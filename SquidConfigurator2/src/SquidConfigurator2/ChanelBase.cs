/*
 * Keeps a list of channel records and moves it between a flat binary file and a DataGridView. Load
 * appends records read back to back from the file, saveChanelBase writes the whole list to a new
 * file in the same field order, and updateBase replaces the list with the grid's rows. Fields are
 * copied through pointer casts, so numbers are stored in the machine's native byte order.
 * ChanelDat is a struct, since its fields' addresses are taken without fixed, so each record added
 * to the list is its own copy.
 */
using TalveVio;
using System;
using System.Collections.Generic;
using System.IO;

namespace SquidConfigurator2
{
    class ChanelBase
    {
        /// <summary>
        /// All three operations share this list. Load appends without clearing, so loading twice
        /// into one instance doubles it, while updateBase clears it first.
        /// </summary>
        public List<ChanelDat> _chanelList = new List<ChanelDat>();

        /// <summary>
        /// Each record is added as read; any exception stops loading, keeps the channels read so
        /// far and returns false.
        /// </summary>
        public bool Load(string fileName)
        {
            try
            {
                using (FileStream fs = File.OpenRead(fileName))
                {
                    // Each loadChanel call works on a fresh copy of this default record, so a
                    // field the file does not supply keeps its default value.
                    ChanelDat chnl = new ChanelDat();
                    ChanelDat chnl2;
                    // Reading stops at the first -1, which covers both a clean end of file and a
                    // truncated last record. Either way Load returns true and keeps the records
                    // read before it.
                    while (loadChanel(fs, chnl, out chnl2) > 0)
                    {
                        _chanelList.Add(chnl2);
                    }
                }
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.Trace.TraceError("Exception caught {0}", ex.Message);
                return false;
            }     

            return true;
        }

        /// <summary>
        /// File.Create truncates an existing file. Records are written in list order with no count
        /// and nothing between them, so the reader relies on reaching end of file.
        /// </summary>
        public void saveChanelBase(string fileName)
        {
            using (FileStream fs = File.Create(fileName))
            {
                foreach (ChanelDat chnl in _chanelList)
                {
                    saveChanel(fs, chnl);
                }
            }
        }

        private unsafe int saveChanel(FileStream fs, ChanelDat chanel)
        {
            // One 256-byte scratch buffer serves every field: each value is stored at its start,
            // and only its size in bytes is written.
            byte[] data = new byte[256];
            fixed (byte* pData = data)
            {
                *pData = chanel.mDataType;
            }
            // The fixed fields come in this order and size: data type 1, divider 2, device 1,
            // function 1, id 4, max 8, min 8, notify 1, register 2, signal type 1, for 29 bytes in
            // all; max precedes min.
            fs.Write(data, 0, 1);
            fixed (byte* pData = data)
            {
                *(ushort*)pData = chanel.mDecDivider;
            }
            fs.Write(data, 0, 2);
            fixed (byte* pData = data)
            {
                *pData = chanel.mDeviceID;
            }
            fs.Write(data, 0, 1);
            fixed (byte* pData = data)
            {
                *pData = chanel.mFunctionId;
            }
            fs.Write(data, 0, 1);
            fixed (byte* pData = data)
            {
                *(int*)pData = chanel.mID;
            }
            fs.Write(data, 0, 4);
            fixed (byte* pData = data)
            {
                *(double*)pData = chanel.mMax;
            }
            fs.Write(data, 0, 8);
            fixed (byte* pData = data)
            {
                *(double*)pData = chanel.mMin;
            }
            fs.Write(data, 0, 8);
            fixed (byte* pData = data)
            {
                *pData = chanel.mNotify;
            }
            fs.Write(data, 0, 1);
            fixed (byte* pData = data)
            {
                *(ushort*)pData = chanel.mRegisterId;
            }
            fs.Write(data, 0, 2);
            fixed (byte* pData = data)
            {
                *pData = chanel.mSignalType;
            }
            fs.Write(data, 0, 1);
            // The buffer is 256 bytes, so a title longer than 256 characters throws here; each
            // character is written as one Windows-1251 byte, so Cyrillic titles keep their letters.
            int len = chanel.mTitle.Length;
            fixed (byte* pData = data)
            {
                *(int*)pData = len;
            }
            // A 4-byte title length, the title bytes and an 8-byte hysteresis follow. A title
            // "AI1" gives 29 + 4 + 3 + 8, 44 bytes per record.
            fs.Write(data, 0, 4);
            System.Text.Encoding.GetEncoding(1251).GetBytes(chanel.mTitle, 0, len, data, 0);
            fs.Write(data, 0, len);
            fixed (byte* pData = data)
            {
                *(double*)pData = chanel.mHyst;
            }
            fs.Write(data, 0, 8);
            // The result is always 1, and saveChanelBase ignores it.
            return 1;
        }

        /// <summary>
        /// Returns 1 on a full record, -1 when a field read returns nothing or the title is cut
        /// short; a short read of the other fields is not detected.
        /// </summary>
        private unsafe int loadChanel(FileStream fs, ChanelDat chanel, out ChanelDat outChnl)
        {
            byte[] data = new byte[256];
            outChnl = chanel;

            // Fields are read in the order saveChanel writes them; a read that returns zero bytes
            // ends loading with -1.
            if (fs.Read(data, 0, 1) <= 0)
            {
                return -1;
            }
            fixed (byte* pData = data)
            {
                *(&chanel.mDataType) = *pData;
            }

            if (fs.Read(data, 0, 2) <= 0)
            {
                return -1;
            }
            fixed (byte* pData = data)
            {
                *(&chanel.mDecDivider) = *(ushort*)pData;
            }

            if (fs.Read(data, 0, 1) <= 0)
            {
                return -1;
            }
            fixed (byte* pData = data)
            {
                *(&chanel.mDeviceID) = *pData;
            }

            if (fs.Read(data, 0, 1) <= 0)
            {
                return -1;
            }
            fixed (byte* pData = data)
            {
                *(&chanel.mFunctionId) = *pData;
            }

            if (fs.Read(data, 0, 4) <= 0)
            {
                return -1;
            }
            fixed (byte* pData = data)
            {
                *(&chanel.mID) = *(int*)pData;
            }

            if (fs.Read(data, 0, 8) <= 0)
            {
                return -1;
            }
            fixed (byte* pData = data)
            {
                *(&chanel.mMax) = *(double*)pData;
            }

            if (fs.Read(data, 0, 8) <= 0)
            {
                return -1;
            }
            fixed (byte* pData = data)
            {
                *(&chanel.mMin) = *(double*)pData;
            }

            if (fs.Read(data, 0, 1) <= 0)
            {
                return -1;
            }
            fixed (byte* pData = data)
            {
                *(&chanel.mNotify) = *pData;
            }

            if (fs.Read(data, 0, 2) <= 0)
            {
                return -1;
            }
            fixed (byte* pData = data)
            {
                *(&chanel.mRegisterId) = *(ushort*)pData;
            }

            if (fs.Read(data, 0, 1) <= 0)
            {
                return -1;
            }
            fixed (byte* pData = data)
            {
                *(&chanel.mSignalType) = *pData;
            }

            if (fs.Read(data, 0, 4) <= 0)
            {
                return -1;
            }
            // The length comes from the file as a signed int. A negative value makes Read throw,
            // which Load catches and turns into false.
            int len = 0;
            fixed (byte* pData = data)
            {
                *(&len) = *(int*)pData;
            }
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            // An empty title reads nothing and loading goes on; a length over 256 throws.
            if (fs.Read(data, 0, len) < len)
            {
                return -1;
            }
            sb.Append(System.Text.Encoding.GetEncoding(1251).GetString(data, 0, len));
            chanel.mTitle = sb.ToString();

            // для совместимости со старой базой
            if (fs.Read(data, 0, 8) > 0)
            {
                // When the file ends at this point, hysteresis keeps the value of the record
                // passed in, which is the default one from Load.
                fixed (byte* pData = data)
                {
                    *(&chanel.mHyst) = *(double*)pData;
                }
            }
            outChnl = chanel;
            return 1;

        }

        /// <summary>
        /// Rebuilds the list from the grid, one channel per row. Any exception from a cell
        /// propagates after the list has been cleared, leaving only the rows processed before it.
        /// </summary>
        public void updateBase(System.Windows.Forms.DataGridView view)
        {
            _chanelList.Clear();
            int nrows = view.Rows.Count;  
            for (int rowIdx = 0; rowIdx < nrows; rowIdx++)
            {
                System.Windows.Forms.DataGridViewRow row = view.Rows[rowIdx];
                ChanelDat chDat = new ChanelDat();
                // Columns are mapped by index. Columns 0 title, 1 function, 2 device, 3 register,
                // 6 min and 7 max are read from Value. Columns 4 data type, 5 divider and 8 signal
                // type are read from each cell's Tag, which must hold the numeric code. The id and
                // hysteresis are not taken from the grid and stay at their defaults.
                chDat.mTitle = row.Cells[0].Value.ToString();
                chDat.mFunctionId = byte.Parse(row.Cells[1].Value.ToString());
                chDat.mDeviceID = byte.Parse(row.Cells[2].Value.ToString());
                chDat.mRegisterId = ushort.Parse(row.Cells[3].Value.ToString());
                chDat.mDataType = byte.Parse(row.Cells[4].Tag.ToString());
                chDat.mDecDivider = ushort.Parse(row.Cells[5].Tag.ToString());
                chDat.mMax = double.Parse(row.Cells[7].Value.ToString());
                chDat.mMin = double.Parse(row.Cells[6].Value.ToString());
                chDat.mSignalType = byte.Parse(row.Cells[8].Tag.ToString());
                // The cell must hold a boxed bool; true is stored as 1 and false as 0.
                chDat.mNotify = ((bool)row.Cells[9].Value)?(byte)1:(byte)0;
                _chanelList.Add(chDat);                
            }
        }
    }
}
