/*
 * Unpacks a row of raw values into a dictionary: each value sits in its own 4-byte slot, and its
 * type comes from a parallel code list.
 */
using System.Collections.Generic;

namespace SquidConfigurator2
{
    class DataRowConvertor
    {
        public enum ConvertorType
        {
            /// <summary>
            /// Codes are 0 byte, 1 short, 2 int, 3 float, matching the bytes in typeList.
            /// </summary>
            TYPE_BYTE,
            TYPE_SHORT,
            TYPE_INT, 
            TYPE_FLOAT
        };


        public unsafe void FillData(Dictionary<string, float> dictionary, int* data, IList<byte> typeList)
        {

            int index = 0;
            var keys = new List<string>(dictionary.Keys);
            foreach (string name in keys)
            {
                // Each value takes one int-sized slot, and data moves to the next slot after it.
                switch ((ConvertorType)typeList[index++])
                {
                    case ConvertorType.TYPE_BYTE:
                        dictionary[name] = *((byte*)data);
                        break;
                    case ConvertorType.TYPE_INT:
                        dictionary[name] = *((int*)data);
                        break;
                    case ConvertorType.TYPE_SHORT:
                        dictionary[name] = *((short*)data);
                        break;
                    case ConvertorType.TYPE_FLOAT:
                        dictionary[name] = *((float*)data);
                        break;
                }
                // Advances one int, 4 bytes, whatever the type; types [0, 3] read a byte and then
                // a float, using 8 bytes in all. An unknown code leaves its entry unchanged.
                data++;
            }

        }
    }
}
