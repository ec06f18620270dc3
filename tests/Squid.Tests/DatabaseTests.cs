/*
 * Exercises the database tab: creating a database from a tag file, importing a binary data file
 * into it, plotting checked tags and exporting to a spreadsheet file. The constructor writes a
 * three-tag configuration into the temporary folder and starts the window. The database lands in a
 * randomly named folder under Data beside the test binaries, which Dispose removes. Most tests
 * create the database, check it in the list and let queued messages run before importing, plotting
 * or exporting.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SquidConfigurator2;
using TestTree;
using Xunit;
using ZedGraph;

namespace Squid.Tests
{
    /// <summary>
    /// The database tab: databases under Data beside the program, made from a tag configuration.
    /// </summary>
    public class DatabaseTests : FormTests
    {
        /// <summary>
        /// A random name keeps tests from colliding in the shared Data folder.
        /// </summary>
        private readonly string name = "db" + Guid.NewGuid().ToString("N").Substring(0, 8);
        private readonly string folder;
        private SquidConfiguratorForm form;

        public DatabaseTests()
        {
            folder = Path.Combine(ServiceTests.Bin, "Data", name);
            var tags = new ChanelBase();
            // Three tags, so each record DataFile writes carries three floats.
            foreach (var title in new[] { "T1", "T2", "T3" })
                tags._chanelList.Add(new ChanelDat { mTitle = title, mFunctionId = 3, mDecDivider = 1 });
            tags.saveChanelBase(Path.Combine(dir, "tags.dbs"));
            form = Start();
        }

        public override void Dispose()
        {
            base.Dispose();
            // This folder lies outside the temp folder the base class deletes, so it is removed
            // separately.
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
        }

        private List<string> Create()
        {
            // The callback fills in and confirms the create dialog, and the message box after it
            // gets OK. The shown texts are returned: one when creation succeeds.
            return Gui.Answer(() => Gui.Click(form, "btnCreateBase_Click"), (Action<Form>)(dialog =>
            {
                ((NewDbDialog)dialog).DBName = name;
                ((NewDbDialog)dialog).FileName = Path.Combine(dir, "tags.dbs");
                dialog.DialogResult = DialogResult.OK;
            }), "OK");
        }

        private ListViewItem Database()
        {
            return Gui.Get<ListView>(form, "listView1").Items.Cast<ListViewItem>().Single(i => i.Text == name);
        }

        /// <summary>
        /// A data file: header time and period, then records of one float a tag.
        /// </summary>
        private string DataFile(int records, int extraBytes = 0)
        {
            var file = Path.Combine(dir, "data.bin");
            using (var writer = new BinaryWriter(File.Create(file)))
            {
                // The six header bytes and the period of 10 set the record times, and the expected
                // keys in the import test step 10 seconds apart.
                writer.Write(new byte[] { 13, 12, 26, 9, 5, 0 });
                writer.Write((ushort)10);
                for (int r = 0; r < records; r++)
                    for (int t = 0; t < 3; t++)
                        writer.Write(r * 10f + t);
                // Trailing bytes shorter than one 12-byte record: with 6 extra bytes, the import
                // still yields exactly five records.
                writer.Write(new byte[extraBytes]);
            }
            return file;
        }

        private void Import(string file, params object[] more)
        {
            Gui.Answer(() => Gui.Click(form, "buttonImport_Click"), new object[] { file }.Concat(more).ToArray());
        }

        private static void Settle()
        {
            // A few rounds of message handling, so the form's reactions to a check or an import
            // have run before the test reads the form.
            for (int i = 0; i < 5; i++)
                Application.DoEvents();
        }

        private List<KeyValuePair<string, float[]>> Records()
        {
            // Opens the database file directly and closes it in finally, even when reading throws.
            var db = new SQLiteBaseWrapper(Path.Combine(folder, "data.db"));
            try
            {
                return db.ReadRecords(DataBaseManager.dataTableName);
            }
            finally
            {
                db.CloseInternalConnection();
            }
        }

        [Fact]
        public void CreateMakesADatabaseFromTheTagConfiguration()
        {
            Assert.Single(Create());
            Assert.NotNull(Database());
            var db = new SQLiteBaseWrapper(Path.Combine(folder, "data.db"));
            Assert.Equal(new[] { "date", "column1", "column2", "column3" }, db.GetColumnsDescription(DataBaseManager.dataTableName));
            db.CloseInternalConnection();

            var seen = Create();
            Assert.Equal(2, seen.Count);
            // Creating the same name again fails, and the second message reports it.
            Assert.Contains("Ошибка при создании базы", seen[1]);
        }

        [Fact]
        public void ImportAddsRecordsAndReportsAMissingFile()
        {
            Create();
            Database().Checked = true;
            Settle();
            Import(DataFile(5, 6));
            var records = Records();
            Assert.Equal(new[] { "13-12-2026 9-5-0", "13-12-2026 9-5-10", "13-12-2026 9-5-20", "13-12-2026 9-5-30", "13-12-2026 9-5-40" }, records.Select(r => r.Key));
            Assert.Equal(new[] { 40f, 41f, 42f }, records[4].Value);

            // A missing file is reported in the second message, and the record count stays at
            // five.
            Assert.Contains("Невозможно получить доступ к файлу", Gui.Answer(() => Gui.Click(form, "buttonImport_Click"), Path.Combine(dir, "none.bin"), "OK")[1]);
            Assert.Equal(5, Records().Count);

            // An empty tag configuration in the database folder disagrees with the three floats a
            // record, so the import is refused and nothing is added.
            new ChanelBase().saveChanelBase(Path.Combine(folder, "configuration.tag"));
            Assert.Contains("Неверное количество тегов", Gui.Answer(() => Gui.Click(form, "buttonImport_Click"), DataFile(1), "OK")[1]);
            Assert.Equal(5, Records().Count);
        }

        [Fact]
        public void GraphDrawsACurvePerCheckedTag()
        {
            Create();
            Database().Checked = true;
            Settle();
            Import(DataFile(5));
            Settle();
            var tags = Gui.Get<CheckedListBox>(form, "tagList");
            Assert.Equal(new object[] { "T1", "T2", "T3" }, tags.Items.Cast<object>());
            // Checking T1 and T3 gives one curve each, and curve 1 is T3, whose values are r*10+2:
            // 2, 12, 22, 32, 42.
            tags.SetItemChecked(0, true);
            tags.SetItemChecked(2, true);
            Settle();
            var curves = Gui.Get<ZedGraphControl>(form, "zedGraphControl1").GraphPane.CurveList;
            Assert.Equal(new[] { "T1", "T3" }, curves.Select(c => c.Label.Text));
            Assert.Equal(new[] { 2.0, 12, 22, 32, 42 }, Enumerable.Range(0, 5).Select(i => curves[1].Points[i].Y));
        }

        [Fact]
        public void ExportWritesTimesAndATagAColumn()
        {
            var file = Path.Combine(dir, "export.xls");
            // Without a checked database, the export stops at a message and writes no file.
            var seen = Gui.Answer(() => Gui.Click(form, "btnSaveToExcel_Click"), "OK");
            Assert.Contains("Конфигурация тегов отсутсвует", seen.Single());
            Assert.False(File.Exists(file));

            Create();
            Database().Checked = true;
            Settle();
            Import(DataFile(3));
            Settle();
            // The first answer gives the export path, and the OKs answer the message boxes that
            // follow.
            Gui.Answer(() => Gui.Click(form, "btnSaveToExcel_Click"), file, "OK", "OK", "OK", "OK");
            var rows = File.ReadAllLines(file).Select(l => l.Split('\t')).ToList();
            // Column 0 holds each record time as text, and each tag follows in its own column, so
            // row 2 holds 20, 21 and 22.
            Assert.Equal(new[] { "12/13/2026 9:05:00 AM", "12/13/2026 9:05:10 AM", "12/13/2026 9:05:20 AM" }, rows.Select(r => r[0]));
            Assert.Equal(new[] { "20", "21", "22" }, rows[2].Skip(1));
        }
    }
}
