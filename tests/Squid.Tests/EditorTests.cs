/*
 * Drives the configuration-file editor through its handlers and grid: loading a tag or recipient
 * file, editing cells through their editing controls, adding and removing rows, and saving. Each
 * test builds its file with ChanelBase or UserBase and loads it through the editor's load handler.
 * It then edits, saves through the save handler, and reads the result back with the same classes.
 * Rows renders each grid row as its header and cell values, so whole rows compare as strings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SquidConfigurator2;
using Xunit;

namespace Squid.Tests
{
    /// <summary>
    /// The configuration-file editor (the main window's tab) through its own buttons.
    /// </summary>
    public class EditorTests : IDisposable
    {
        private readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        private readonly ConfigFileEditorForm editor = new ConfigFileEditorForm();
        private readonly DataGridView grid;

        public EditorTests()
        {
            editor.Show();
            grid = Gui.Get<DataGridView>(editor, "dataGridView1");
        }

        public void Dispose()
        {
            editor.Dispose();
            // The editor is disposed before its folder is deleted.
            Directory.Delete(dir, true);
        }

        private void Load(string file)
        {
            Gui.Answer(() => Gui.Click(editor, "loadChanelBaseMenuBtnClick"), file);
        }

        private string Save()
        {
            // A fresh name on each call, so a save never overwrites the file that was loaded.
            var file = Path.Combine(dir, Guid.NewGuid() + ".dbs");
            Gui.Answer(() => Gui.Click(editor, "saveChanelBaseMenuBtnClick"), file);
            return file;
        }

        private List<string> Rows()
        {
            // For example, the header Chanel 1 with cells T2, 3, 1, … gives "Chanel 1: T2;3;1;…".
            return grid.Rows.Cast<DataGridViewRow>().Select(r => r.HeaderCell.Value + ": " + string.Join(";", r.Cells.Cast<DataGridViewCell>().Select(c => c.Value))).ToList();
        }

        /// <summary>
        /// Picks an item in a combo cell through its editing control, as the user does.
        /// </summary>
        private void Choose(int row, int column, int item)
        {
            grid.CurrentCell = grid.Rows[row].Cells[column];
            grid.BeginEdit(false);
            ((ComboBox)grid.EditingControl).SelectedIndex = -1;
            ((ComboBox)grid.EditingControl).SelectedIndex = item;
            grid.EndEdit();
        }

        /// <summary>
        /// Types into a text cell through its editing control.
        /// </summary>
        private void Type(int row, int column, string text)
        {
            grid.CurrentCell = grid.Rows[row].Cells[column];
            grid.BeginEdit(false);
            // EndEdit commits the control's text into the cell, as a user's edit would.
            grid.EditingControl.Text = text;
            grid.EndEdit();
        }

        private void Remove(int row)
        {
            // The remove handler acts on the current row, so a cell of that row is made current
            // first.
            grid.CurrentCell = grid.Rows[row].Cells[0];
            Gui.Click(editor, "btnRemove_Click");
        }

        private static ChanelDat Channel(string title, byte function, byte device, ushort register, byte type, ushort divider, double min, double max, byte signal, byte notify)
        {
            return new ChanelDat { mTitle = title, mFunctionId = function, mDeviceID = device, mRegisterId = register, mDataType = type, mDecDivider = divider, mMin = min, mMax = max, mSignalType = signal, mNotify = notify };
        }

        private static string Text(ChanelDat c)
        {
            return string.Join(";", c.mTitle, c.mFunctionId, c.mDeviceID, c.mRegisterId, c.mDataType, c.mDecDivider, c.mMin, c.mMax, c.mSignalType, c.mNotify);
        }

        [Fact]
        public void ChannelListLoadsEditsAndSaves()
        {
            var channels = new ChanelBase();
            channels._chanelList.Add(Channel("Тиск", 4, 7, 300, 2, 10, -5.5, 99.25, 1, 1));
            channels._chanelList.Add(Channel("T2", 3, 1, 2, 0, 1000, 0, 10, 0, 0));
            channels._chanelList.Add(Channel("", 3, 2, 5, 4, 1, 1, 2, 0, 1));
            var file = Path.Combine(dir, "tags.dbs");
            channels.saveChanelBase(file);

            Load(file);
            // Stored codes show as display texts: data type 2 reads int, while divider 10 shows as
            // 000,0, 1000 as 0,000 and 1 as 0000.
            Assert.Equal(new[] { "Chanel 0: Тиск;4;7;300;int;000,0;-5.5;99.25;Дискретныий;True",
                                 "Chanel 1: T2;3;1;2;float;0,000;0;10;Аналоговый;False",
                                 "Chanel 2: ;3;2;5;byte;0000;1;2;Аналоговый;True" }, Rows());

            Type(0, 0, "Давление");
            Type(0, 6, "-1");
            // Combo items map to stored values by position. Type item 1 saves as 1, divider item 2
            // as 100, and signal item 0 as 0, as the saved text shows.
            Choose(0, 4, 1);
            Choose(0, 5, 2);
            Choose(0, 8, 0);
            // The added row goes last with default values, saved as title Chanel 3 and range 0 to
            // 100.
            Gui.Click(editor, "btnAdd_Click");
            Remove(1);
            // Row headers are renumbered after the removal.
            Assert.Equal(new[] { "Chanel 0", "Chanel 1", "Chanel 2" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.HeaderCell.Value));

            var saved = Save();
            Load(saved);
            var again = new ChanelBase();
            again.Load(saved);
            // The channel with an empty title keeps it empty through the round trip.
            Assert.Equal(new[] { "Давление;4;7;300;1;100;-1;99.25;0;1", ";3;2;5;4;1;1;2;0;1", "Chanel 3;3;1;1;0;1;0;100;0;0" },
                again._chanelList.Select(Text));
            Assert.Equal(3, Rows().Count);
        }

        [Fact]
        public void RecipientListLoadsEditsAndSaves()
        {
            var users = new UserBase();
            users._userList.Add(new UserDat { userID = 1, userTelNo = "+380501111111", userMode = 1 });
            users._userList.Add(new UserDat { userID = 2, userTelNo = "+380502222222", userMode = 0 });
            var file = Path.Combine(dir, "users.bin");
            users.saveUserBase(file);

            Load(file);
            Assert.Equal(new[] { "user 1: 1;+380501111111;прием/отправка", "user 2: 2;+380502222222;отправка" }, Rows());
            // Mode item 1 saves as 1. The added recipient gets ID 2 and a default number, so both
            // saved entries carry ID 2 once the first is removed.
            Choose(1, 2, 1);
            Type(1, 1, "+380507654321");
            Gui.Click(editor, "btnAdd_Click");
            Remove(0);

            var saved = new UserBase();
            saved.Load(Save());
            Assert.Equal(new[] { "2;+380507654321;1", "2;+380501234567;0" }, saved._userList.Select(u => u.userID + ";" + u.userTelNo + ";" + u.userMode));
        }

        [Fact]
        public void TypeChoiceClearsGridAndSaveNeedsAType()
        {
            var file = Path.Combine(dir, "none.dbs");
            // Before a file type is known, the save handler writes no file.
            Gui.Answer(() => Gui.Click(editor, "saveChanelBaseMenuBtnClick"), file);
            Assert.False(File.Exists(file));

            var old = Path.Combine(dir, "old.dbs");
            var channels = new ChanelBase();
            channels._chanelList.Add(Channel("T1", 3, 1, 1, 0, 1, 0, 100, 0, 0));
            channels.saveChanelBase(old);
            // A file cut short by 8 bytes still loads its one channel.
            File.WriteAllBytes(old, File.ReadAllBytes(old).Take((int)new FileInfo(old).Length - 8).ToArray());
            Load(old);
            Assert.Single(Rows());

            // Choosing a file type clears the grid and rebuilds its columns, and index 0 gives
            // three.
            Gui.Get<ComboBox>(editor, "typeSelector").SelectedIndex = 0;
            Assert.Empty(Rows());
            Assert.Equal(3, grid.Columns.Count);
        }
    }
}
