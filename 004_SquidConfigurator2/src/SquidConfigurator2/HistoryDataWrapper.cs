using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace SquidConfigurator2
{
    /// <summary>
    /// История измерений одной базы: время первой записи, период и значения каждого тега.
    /// </summary>
    class HistoryDataWrapper
    {
        private List<KeyValuePair<string, float[]>> records = new List<KeyValuePair<string, float[]>>();

        public DateTime DataTimeStamp { get; private set; }

        /// <summary>
        /// Секунды между первыми двумя записями, 0 если записей меньше двух.
        /// </summary>
        public int Period { get; private set; }

        public int TagsCount { get; private set; }

        public void Load(string dataFile, string configFile)
        {
            var tags = new ChanelBase();
            tags.Load(configFile);
            TagsCount = tags._chanelList.Count;

            var db = new SQLiteBaseWrapper(dataFile);
            try
            {
                records = db.ReadRecords(DataBaseManager.dataTableName);
            }
            finally
            {
                db.CloseInternalConnection();
            }
            if (records.Count > 0)
            {
                DataTimeStamp = ParseDate(records[0].Key);
            }
            Period = records.Count > 1 ? (int)(ParseDate(records[1].Key) - DataTimeStamp).TotalSeconds : 0;
        }

        /// <summary>
        /// Даты в том виде, в каком их пишет DataBaseManager.ImportData.
        /// </summary>
        public static DateTime ParseDate(string date)
        {
            return DateTime.ParseExact(date, "d-M-yyyy H-m-s", CultureInfo.InvariantCulture);
        }

        public List<DateTime> GetTimes()
        {
            return records.Select(r => ParseDate(r.Key)).ToList();
        }

        /// <summary>
        /// Значения тега i в порядке записей.
        /// </summary>
        public float[] GetItemData(int i)
        {
            return records.Select(r => r.Value[i]).ToArray();
        }
    }
}
