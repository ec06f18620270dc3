using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace SquidConfigurator2
{
    /// <summary>
    /// A recipient of the GSM router's messages.
    /// </summary>
    public struct UserDat
    {
        public int userID;
        public string userTelNo;
        public byte userMode;
    }

    /// <summary>
    /// Recipient list in a packed file: per record a 4-byte number, a 1-byte mode, a 4-byte length of
    /// the phone number and its bytes.
    /// </summary>
    class UserBase
    {
        public List<UserDat> _userList = new List<UserDat>();

        /// <summary>
        /// Reads records to the end of the file; on an error the records read before it stay.
        /// </summary>
        public bool Load(string fileName)
        {
            try
            {
                using (var reader = new BinaryReader(File.OpenRead(fileName)))
                {
                    while (reader.BaseStream.Position < reader.BaseStream.Length)
                    {
                        var user = new UserDat();
                        user.userID = reader.ReadInt32();
                        user.userMode = reader.ReadByte();
                        var number = new System.Text.StringBuilder();
                        foreach (byte b in reader.ReadBytes(reader.ReadInt32()))
                        {
                            number.Append((char)b);
                        }
                        user.userTelNo = number.ToString();
                        _userList.Add(user);
                    }
                }
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.Trace.TraceError("Exception caught {0}", ex.Message);
            }
            return true;
        }

        public void saveUserBase(string fileName)
        {
            using (var writer = new BinaryWriter(File.Create(fileName)))
            {
                foreach (UserDat user in _userList)
                {
                    writer.Write(user.userID);
                    writer.Write(user.userMode);
                    writer.Write(user.userTelNo.Length);
                    foreach (char c in user.userTelNo)
                    {
                        writer.Write((byte)c);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the list from the table: number, phone, mode (the cell's Tag).
        /// </summary>
        public void updateBase(DataGridView view)
        {
            _userList.Clear();
            foreach (DataGridViewRow row in view.Rows)
            {
                var user = new UserDat();
                user.userID = int.Parse(row.Cells[0].Value.ToString());
                user.userTelNo = row.Cells[1].Value.ToString();
                user.userMode = byte.Parse(row.Cells[2].Tag.ToString());
                _userList.Add(user);
            }
        }
    }
}
