/*
 * Writes series of float values to a new Excel workbook through COM interop. Column A gets
 * timestamps that start at the given time and step by the period in seconds, and each added item
 * fills the next column from B onward. Calls go constructor, AddItem for each series, Save, then
 * Dispose, which closes the workbook, quits Excel and releases the COM objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MSExcel = Microsoft.Office.Interop.Excel;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;

namespace SquidConfigurator2
{
    class ExcelSourceItem
    {
        public float[] Data { get; set;}
        public string Name { get; set; }


        // c-tor
        public ExcelSourceItem(string name, float[] data)
        {
            Data = data;
            Name = name;
        }
        
        public ExcelSourceItem(string name, IList<float> data)
        {
            // ToArray copies the list, so later changes to it do not affect the item.
            Data = data.ToArray();
            Name = name;
        }

    }

    class ExcelExportManager : IDisposable
    {
        private MSExcel.Application xlApp;
        private MSExcel.Workbook xlWorkBook;
        private MSExcel.Worksheet xlWorkSheet;
        private List<ExcelSourceItem> items = new List<ExcelSourceItem>();

        private object misValue = Missing.Value;
        private DateTime dataDateTime;
        private int dataPeriod;


        // Публичные функции

        public ExcelExportManager(DateTime timeStamp, int period)
        {
            dataDateTime = timeStamp;
            dataPeriod = period;

            // Changes the culture for the whole calling thread, so later formatting there,
            // including the timestamps in Save, uses en-US.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");

            xlApp = new MSExcel.ApplicationClass();
            xlWorkBook = xlApp.Workbooks.Add(1);
            xlWorkSheet = (MSExcel.Worksheet)xlWorkBook.Worksheets[1];

            xlWorkSheet.Cells[1, 1] = "http://csharp.net-informations.com";
        }


        public void AddItem(ExcelSourceItem item)
        {
            items.Add(item);
        }

        public bool Save(string filename)
        {
           

            // Формируем excel таблицу
            int colCount = items[0].Data.Length;
            int rowCount = items.Count;

            // One rows-by-1 array is reused for the time column and then for each item, each
            // written in a single range assignment.
            object[,] valueArray = new Object[colCount, 1];
          
                // т.к записис добавляются в individual mode, то для каждого отдельного списка устанавливаем время сами.
            DateTime timeStamp = dataDateTime;
            for (int i = 0; i < colCount; i++)
            {
                valueArray[i, 0] = timeStamp.ToString();
                timeStamp = timeStamp.AddSeconds(dataPeriod);
            }

            string slice = String.Format("A1:A{0}", colCount);

            xlWorkSheet.get_Range(slice).Value2 = valueArray;


            char baseCol = 'B';
            for (int row = 0; row < rowCount; row++)
            {
                for (int e = 0; e < colCount; e++)
                {
                    valueArray[e, 0] = items[row].Data[e];
                }

                slice = String.Format("{0}1:{1}{2}", baseCol, baseCol, colCount);
                // Past Z the character runs on: '[' becomes AA and the next one AB, so the 26th
                // item lands in column AA.
                if(baseCol > 'Z')
                {
                    char secondCol = (char)('A' + (baseCol - 'Z' - 1));
                    slice = String.Format("A{0}1:A{1}{2}", secondCol, secondCol, colCount);
                }
                xlWorkSheet.get_Range(  slice).Value2 = valueArray;
                baseCol++;
            }
         

            // xlExcel8 is the Excel 97-2003 format, saved in shared access mode.
            xlWorkBook.SaveAs(filename, MSExcel.XlFileFormat.xlExcel8, misValue,misValue, misValue, misValue,
                            MSExcel.XlSaveAsAccessMode.xlShared, misValue, misValue, misValue, misValue, misValue);
            MessageBox.Show("Даные записаны");
            // Returns true whenever it gets here; failures come out as exceptions.
            return true; 
        }
        
        public void Dispose()
        {            

            // The workbook is closed before Excel quits, and then sheet, workbook and application
            // are released in that order.
            xlWorkBook.Close(true, misValue, misValue);
            xlApp.Quit();

            releaseObject(xlWorkSheet);
            releaseObject(xlWorkBook);
            releaseObject(xlApp);
        }


        // Приватные функции
        private void releaseObject(object obj)
        {
            try
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(obj);
                obj = null;
            }
            catch (Exception ex)
            {
                obj = null;
                MessageBox.Show("Exception Occured while releasing object " + ex.ToString());
            }
            finally
            {
                // Runs after each release, so three times per Dispose.
                GC.Collect();
            }
        }
    }
}
