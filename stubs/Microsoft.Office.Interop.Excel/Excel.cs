// Stand-in for the Excel interop assembly (Excel is a host program; neither it nor its interop
// is served here): only the members ExcelExportManager calls. A worksheet keeps the cells it is
// given; Workbook.SaveAs writes them out as text, one line a row, cells separated by tabs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlFileFormat
    {
        xlExcel8 = 56
    }

    public enum XlSaveAsAccessMode
    {
        xlShared = 2
    }

    public interface Application
    {
        Workbooks Workbooks { get; }

        void Quit();
    }

    public class ApplicationClass : Application
    {
        private readonly Workbooks workbooks = new Workbooks();

        public Workbooks Workbooks
        {
            get { return workbooks; }
        }

        public void Quit()
        {
        }
    }

    public class Workbooks
    {
        public Workbook Add(object template)
        {
            return new Workbook();
        }
    }

    public class Workbook
    {
        private readonly List<Worksheet> worksheets = new List<Worksheet> { new Worksheet() };

        /// <summary>
        /// Worksheets by their number, counted from 1.
        /// </summary>
        public Sheets Worksheets
        {
            get { return new Sheets(worksheets); }
        }

        public void SaveAs(object filename, object fileFormat, object password, object writeResPassword,
            object readOnlyRecommended, object createBackup, XlSaveAsAccessMode accessMode, object conflictResolution,
            object addToMru, object textCodepage, object textVisualLayout, object local)
        {
            File.WriteAllText((string)filename, worksheets[0].ToText());
        }

        public void Close(object saveChanges, object filename, object routeWorkbook)
        {
        }
    }

    public class Sheets
    {
        private readonly List<Worksheet> worksheets;

        internal Sheets(List<Worksheet> worksheets)
        {
            this.worksheets = worksheets;
        }

        public object this[object index]
        {
            get { return worksheets[Convert.ToInt32(index) - 1]; }
        }
    }

    public class Worksheet
    {
        private readonly Dictionary<Tuple<int, int>, object> cells = new Dictionary<Tuple<int, int>, object>();

        public Range Cells
        {
            get { return new Range(this, 1, 1); }
        }

        /// <summary>
        /// A range given as "A1" or "A1:B5"; its top-left cell is where values go.
        /// </summary>
        public Range get_Range(object cell1)
        {
            var match = Regex.Match(((string)cell1).Split(':')[0], @"^([A-Z]+)(\d+)$");
            int column = match.Groups[1].Value.Aggregate(0, (n, c) => n * 26 + c - 'A' + 1);
            return new Range(this, int.Parse(match.Groups[2].Value), column);
        }

        internal void Set(int row, int column, object value)
        {
            cells[Tuple.Create(row, column)] = value;
        }

        internal string ToText()
        {
            if (cells.Count == 0)
                return "";
            int rows = cells.Keys.Max(k => k.Item1);
            int columns = cells.Keys.Max(k => k.Item2);
            var lines = new List<string>();
            for (int row = 1; row <= rows; row++)
            {
                var line = new List<string>();
                for (int column = 1; column <= columns; column++)
                {
                    object value;
                    line.Add(cells.TryGetValue(Tuple.Create(row, column), out value) ? Convert.ToString(value) : "");
                }
                lines.Add(string.Join("\t", line));
            }
            return string.Join(Environment.NewLine, lines) + Environment.NewLine;
        }
    }

    public class Range
    {
        private readonly Worksheet sheet;
        private readonly int row;
        private readonly int column;

        internal Range(Worksheet sheet, int row, int column)
        {
            this.sheet = sheet;
            this.row = row;
            this.column = column;
        }

        /// <summary>
        /// One cell, counted from this range's top-left cell (1, 1).
        /// </summary>
        public object this[object rowIndex, object columnIndex]
        {
            set { sheet.Set(row + Convert.ToInt32(rowIndex) - 1, column + Convert.ToInt32(columnIndex) - 1, value); }
        }

        /// <summary>
        /// A block of values from the top-left cell on.
        /// </summary>
        public object Value2
        {
            set
            {
                var values = (object[,])value;
                for (int i = 0; i < values.GetLength(0); i++)
                    for (int j = 0; j < values.GetLength(1); j++)
                        sheet.Set(row + i, column + j, values[i, j]);
            }
        }
    }
}
