/*
 * Manages SQLite databases kept as subfolders of a Data folder beside the executable, each holding
 * data.db and a copy of its tag configuration. CreateDb makes the folder, creates the data table
 * with one float column per channel in the configuration, copies the configuration in, and
 * refreshes the list. ImportData reads a binary log file: a 6-byte timestamp, a 2-byte period,
 * then fixed-size records of floats. It inserts one row per record, with the time advancing by the
 * period. FillList rebuilds DataBaseList from the folder names and raises ListChanged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Data.SQLite;
using System.Diagnostics;

namespace SquidConfigurator2
{
    class DataBaseManager
    {
        /// <summary>
        /// Table names used by both CreateDb and ImportData; data rows go into dataTableName.
        /// </summary>
        public static String dataTableName = "data";
        public static String tagsTableName = "tags";
        string dataBaseFolder;
        List<String> dataBaseList;
        string rootFolder;
        /// <summary>
        /// Row buffer shared by ImportData and processData: ImportData sets its keys from the
        /// configuration, then processData overwrites the values for each record.
        /// </summary>
        Dictionary<String, float> internalRow = new Dictionary<string, float>();

        // Interface
        public EventHandler ListChanged;
        public IList<String> DataBaseList { get { return dataBaseList; } }


        public DataBaseManager()
        {
            dataBaseList = new List<string>();
            rootFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            dataBaseFolder = rootFolder + "\\Data";
            
        }

        void OnListChanged()
        {
            if (ListChanged != null)
                ListChanged(this, null);

        }
        
        public void FillList()
        {
            // The list is cleared first, so a failure below leaves it empty.
            dataBaseList.Clear();
            try
            {
                DirectoryInfo dir = new DirectoryInfo(dataBaseFolder);
                DirectoryInfo[] dirsInfo = dir.GetDirectories();
                foreach (DirectoryInfo info in dirsInfo)
                {
                    dataBaseList.Add(info.Name);
                }

                OnListChanged();
            }
            catch (Exception ex)
            {
                // A missing Data folder ends up here: the warning is traced, the list stays empty,
                // and ListChanged is not raised.
                Trace.TraceWarning("Exception in datamanager, {0}", ex.Message);
            }
        }

        void OpenDb(string dbFile)
        {
            SQLiteBaseWrapper dbWrapper = new SQLiteBaseWrapper(dbFile);
            dbWrapper.GetColumnsDescription(tagsTableName);
        }

        //Создает базу на основании имени и конфигурации тегов
        public void CreateDb(string dbName, string configurationName)
        {

            // Order matters: the folder must exist before data.db is created in it, and FillList
            // runs last so the new database appears in the list.
            string path = CreateFolder(dbName);
            
            path = path + "\\data.db";

            CreateDbInternal(path, LoadTagsConfiguration(configurationName));

            // копируем файл конфигурации в папку
            String configFileName = Path.GetDirectoryName(path) + "\\configuration.tag";
           
            // File.Copy does not overwrite, so this throws if the folder already has
            // configuration.tag; by then data.db has already been created.
            File.Copy(configurationName, configFileName);
            
            FillList();
            
        }
        private string CreateFolder(string dbName)
        {
             //Создаем папку
            string folder = this.dataBaseFolder + "\\" + dbName;
            Directory.CreateDirectory(folder);
            return folder;
        }

        //Создание базы
        private void CreateDbInternal(String dbName, Dictionary<String, float> configuration)
        {

            SQLiteBaseWrapper dbWrapper = new SQLiteBaseWrapper(dbName);
            dbWrapper.CreateDb(dataTableName, configuration);
                        
        }

        // Загрузка конфигурации
        Dictionary<string, float> LoadTagsConfiguration(string fileName)
        {
            ChanelBase chbase = new ChanelBase();
            chbase.Load(fileName);
            Dictionary<String, float> tagsConfiguration = new Dictionary<string,float>();

            int count = 0;
            foreach(ChanelDat chanel in chbase._chanelList)
            {
                 count++;
                 // Keys are column1, column2 and so on, one per channel and each starting at 0, so
                 // three channels give column1 to column3; only the channel count is used.
                 tagsConfiguration.Add(String.Format("column{0}", count), 0.0f);
                 // формируем словарь для таблицы
            }

            
            return tagsConfiguration;
        }

        // Загрузка данных
        public void ImportData(string dbName, string fileName)
        {
            // This path must match the folder and file name that CreateDb uses.
            string dbPath = this.dataBaseFolder + "\\" + dbName + "\\data.db";

            //Открываем базу, в которую будем писать
            SQLiteBaseWrapper dbWrapper = new SQLiteBaseWrapper(dbPath);

            try
            {
                // Загружаем конфигурацию измерений
                String confPath = Path.GetDirectoryName(dbPath) + "\\configuration.tag";
                
                // Column names come from the configuration.tag copied in by CreateDb, so their
                // count matches the table's columns.
                internalRow = LoadTagsConfiguration(confPath);
                
               
                // Начинаем получать данные
                if (File.Exists(fileName) == true)
                {
                    //Считываем файл
                    using (FileStream stream = new FileStream(fileName, FileMode.Open))
                    {
                        //Копируем его в память
                        using (MemoryStream mem = new MemoryStream())
                        {
                            byte[] memBuffer = new byte[1024 * 32];
                            int readed = 0;

                            // Оптимизация работы с памятью, читаем порциями из потока в буфер потока
                            while ((readed = stream.Read(memBuffer, 0, memBuffer.Length)) >
                                0)
                            {
                                //перемещаем данные в память
                                mem.Write(memBuffer, 0, readed);
                            }

                            // Rewinds so the header is read from the start of the copied file.
                            mem.Seek(0, SeekOrigin.Begin);

                            // Получение параметров из первой секции

                            //Получаем время
                            DateTime dataTime = GetDateTime(mem);
                            //Получаем период
                            int period = GetPeriod(mem);
                            
                            //Обработка и занесение данных в базу
                            processData(dbWrapper ,mem, dataTime, period);
                        }
                    }
                }
                else
                {
                  // Caught below and rethrown; the finally block still closes the connection.
                  throw new Exception(String.Format("Невозможно получить доступ к файлу : {0}", fileName));
                }
                
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                //Освобождаем сиилку
                dbWrapper.CloseInternalConnection();
            }
        }


        DateTime GetDateTime(Stream stream)
        {

            // Header layout: byte 0 day, 1 month, 2 year minus 2000, 3 hour, 4 minute, 5 second;
            // an invalid value such as month 0 makes the DateTime constructor throw.
            byte[] b_buf = new byte[6];

            if (stream.Read(b_buf, 0, 6) != 6)
            {
                throw new Exception("Неудалось прочитать данные из файла");
            }

            return new DateTime(2000 + b_buf[2],
                                b_buf[1],
                                b_buf[0],
                                b_buf[3],
                                b_buf[4],
                                b_buf[5]);

        }

        int GetPeriod(Stream stream)
        {
            byte[] b_buf = new byte[2];
            stream.Read(b_buf, 0, b_buf.Length);
            // Two bytes read as an unsigned 16-bit period in seconds, in the machine's byte order.
            return BitConverter.ToUInt16(b_buf, 0);
        }

        void processData(SQLiteBaseWrapper dbWrapper, Stream data, DateTime time, int period)
        {
            int count = internalRow.Count;
            // No tags, or more than 32, is rejected as an invalid file.
            if (count == 0 || count > 32)
            {
                throw new Exception("Неверное количество тегов ");
            }

           Debug.WriteLine("the Data is : ");

           // Получиить записи из data стрима

            byte[] buffer = new byte[count * 4];
            // просто считываем данные из стрима
            var keyList = new List<string>(internalRow.Keys);
            
            // Stamp text for each row: day-month-year then hour-minute-second, separated by
            // hyphens and not zero-padded.
            string date;
            // Each record is count 4-byte floats; with 3 columns a record is 12 bytes, so 100
            // bytes after the 8-byte header give 8 records, and the last 4 bytes are dropped
            // because a short read ends the loop.
            while (data.Read(buffer, 0, buffer.Length) == buffer.Length)
            {
                
                //Подготавливаем словарь
                int offset = 0;
                foreach(string key in keyList)
                {
                   // Values map to keys in the order the dictionary lists them, which must match
                   // the column order in the file.
                   float var = BitConverter.ToSingle(buffer, offset);
                   internalRow[key] = var;
                   offset += 4;
                }
                
               //Обновляем время
                date = String.Format("{0}-{1}-{2} {3}-{4}-{5}", time.Day, time.Month, time.Year,
                                                  time.Hour, time.Minute, time.Second);
                //записываем в базу

                dbWrapper.InsertRecord(dataTableName, date, internalRow);

                // Each record is stamped period seconds after the previous one; a period of 0
                // gives every row the header time.
                time = time.AddSeconds(period);
            }
        }
    }
}
