using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace SquidConfigurator2
{
    /// <summary>
    /// Measurement history of one database: first record's time, period and each tag's values.
    /// </summary>
    class HistoryDataWrapper
    {
        private List<KeyValuePair<string, float[]>> records = new List<KeyValuePair<string, float[]>>();

        public DateTime DataTimeStamp { get; private set; }

        /// <summary>
        /// Seconds between the first two records, 0 with fewer than two records.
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
        /// Dates in the form DataBaseManager.ImportData writes them.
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
        /// Values of tag i in record order.
        /// </summary>
        public float[] GetItemData(int i)
        {
            return records.Select(r => r.Value[i]).ToArray();
        }
    }
}
