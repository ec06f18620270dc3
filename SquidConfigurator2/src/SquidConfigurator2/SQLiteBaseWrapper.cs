/*
 * Keeps one SQLite connection open from construction until CloseInternalConnection, and every
 * method runs its commands on it. CreateDb makes a table with a TEXT date column followed by one
 * REAL column per dictionary key. InsertRecord adds one row, and GetColumnsDescription and
 * ReadRecords read the layout and rows back in that same column order. Table and column names are
 * pasted into the SQL text and only values go through parameters, so names must already be valid
 * SQLite identifiers.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;

namespace SquidConfigurator2
{
    /// <summary>
    /// Measurement history database in an SQLite file: a table with a date column and a REAL column per tag.
    /// </summary>
    class SQLiteBaseWrapper
    {
        /// <summary>
        /// Opened in the constructor and used by every command until CloseInternalConnection; no
        /// method reopens it.
        /// </summary>
        private readonly SQLiteConnection connection;

        public SQLiteBaseWrapper(string dbFile)
        {
            // Пути собираются через "\\"; SQLite открывает файл сам, мимо отображения путей Mono.
            connection = new SQLiteConnection("Data Source=" + dbFile.Replace('\\', System.IO.Path.DirectorySeparatorChar));
            // System.Data.SQLite creates a missing file by default, so a new path gives an empty
            // database.
            connection.Open();
        }

        /// <summary>
        /// Only the dictionary keys are used; the float values are ignored. Example: keys T1 and P2
        /// with table data give CREATE TABLE data (date TEXT, T1 REAL, P2 REAL). An empty
        /// dictionary gives a table with only the date column.
        /// </summary>
        public void CreateDb(string table, Dictionary<string, float> columns)
        {
            var sql = string.Format("CREATE TABLE {0} (date TEXT{1})", table,
                string.Concat(columns.Keys.Select(c => ", " + c + " REAL")));
            using (var command = new SQLiteCommand(sql, connection))
            {
                command.ExecuteNonQuery();
            }
        }

        public void InsertRecord(string table, string date, Dictionary<string, float> row)
        {
            // Keys are copied once so that column names and @p parameters pair up by the same
            // index. Example: keys T1 and P2 give INSERT INTO data (date, T1, P2) VALUES (@date,
            // @p0, @p1), with @p0 bound to row["T1"].
            var keys = row.Keys.ToList();
            var sql = string.Format("INSERT INTO {0} (date{1}) VALUES (@date{2})", table,
                string.Concat(keys.Select(c => ", " + c)), string.Concat(keys.Select((c, i) => ", @p" + i)));
            using (var command = new SQLiteCommand(sql, connection))
            {
                command.Parameters.AddWithValue("@date", date);
                for (int i = 0; i < keys.Count; i++)
                {
                    command.Parameters.AddWithValue("@p" + i, row[keys[i]]);
                }
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Names of the table's columns.
        /// </summary>
        public List<string> GetColumnsDescription(string table)
        {
            // LIMIT 0 returns no rows, but the reader still carries the column names; for a table
            // made by CreateDb, date comes first, then the tags.
            using (var command = new SQLiteCommand("SELECT * FROM " + table + " LIMIT 0", connection))
            using (var reader = command.ExecuteReader())
            {
                return Enumerable.Range(0, reader.FieldCount).Select(reader.GetName).ToList();
            }
        }

        /// <summary>
        /// All records of the table in insertion order: date and tag values.
        /// </summary>
        public List<KeyValuePair<string, float[]>> ReadRecords(string table)
        {
            var records = new List<KeyValuePair<string, float[]>>();
            // Ordering by rowid follows the order in which InsertRecord appended the rows.
            using (var command = new SQLiteCommand("SELECT * FROM " + table + " ORDER BY rowid", connection))
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    // Column 0 is taken as the date and skipped. A table with a date and three
                    // tags gives arrays of three floats read from columns 1 to 3. A NULL cell
                    // makes Convert.ToSingle throw InvalidCastException.
                    var values = new float[reader.FieldCount - 1];
                    for (int i = 0; i < values.Length; i++)
                    {
                        values[i] = Convert.ToSingle(reader.GetValue(i + 1));
                    }
                    records.Add(new KeyValuePair<string, float[]>(reader.GetString(0), values));
                }
            }
            return records;
        }

        public void CloseInternalConnection()
        {
            connection.Close();
        }
    }
}
