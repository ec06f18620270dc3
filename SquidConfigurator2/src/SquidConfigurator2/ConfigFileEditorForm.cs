/*
 * Edits two kinds of configuration tables in one grid: a list of channels and a list of users.
 * typeSelector picks the kind, with index 1 meaning channels and any other index meaning users.
 * Loading picks the kind from the file name and switches typeSelector, which rebuilds an empty
 * grid through SelectionHandler and ResetLayout; it then fills the rows through showChanelBase or
 * showUser. Saving hands the grid to a fresh ChanelBase or UserBase, chosen by
 * ChanelBaseORUserBase. Combo cells keep their numeric meaning in Tag, set when a row is built and
 * updated by the SelectedIndexChanged handlers that the EditingControlShowing hooks attach by
 * column position, so column order and those index checks must change together.
 */
namespace SquidConfigurator2
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class ConfigFileEditorForm : Form
    {
        /// <summary>
        /// Set to true when a file is loaded and back to false after a save; button1_Click reads it
        /// to decide whether to ask before closing.
        /// </summary>
        private bool flagDirty;
        /// <summary>
        /// Holds 0 until typeSelector has a selection, then 1 for the channel table or 2 for the
        /// user table. While it is 0, saving writes nothing even after the dialog returns OK.
        /// </summary>
        private int ChanelBaseORUserBase;
        /// <summary>
        /// Index i pairs with stringdevDivider[i], e.g. divider 100 is index 2 and shows as "00,00";
        /// the two lists must keep the same length and order.
        /// </summary>
        private List<ushort> ushortdevDivider;

        public ConfigFileEditorForm()
        {
            // Must run first so the grid, buttons and selector exist before the settings and
            // handlers below are applied to them.
            this.InitializeComponent();
            // Entries are added in the same order as stringdevDivider, so IndexOf on a divider
            // gives the index of its display string.
            this.ushortdevDivider = new List<ushort>();
            this.ushortdevDivider.Add(1);
            this.ushortdevDivider.Add(1000);
            this.ushortdevDivider.Add(100);
            this.ushortdevDivider.Add(10);
            // With no automatic blank row, rows come only from loading a file or from
            // btnAdd_Click.
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.MultiSelect = false;
            // Each cell enters edit mode when it gets focus, so EditingControlShowing fires and
            // its column handlers attach as soon as a cell is selected.
            this.dataGridView1.EditMode = DataGridViewEditMode.EditOnEnter;
            // Tab moves between cells instead of leaving the grid.
            this.dataGridView1.StandardTab = false;
            this.ChanelBaseORUserBase = 0;
            this.btnLoad.Click += new EventHandler(this.loadChanelBaseMenuBtnClick);
            this.btnSave.Click += new EventHandler(this.saveChanelBaseMenuBtnClick);
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            this.btnRemove.Click += new EventHandler(this.btnRemove_Click);
            // Changing the selection rebuilds the grid for the chosen kind and records which save
            // path applies.
            this.typeSelector.SelectedIndexChanged += new EventHandler(this.SelectionHandler);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            if (this.flagDirty)
            {
                // Yes closes the form; No keeps it open with the unsaved rows.
                if (MessageBox.Show("Загруженая конфигурация не сохранена, продолжить ? ", "Предупреждение", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    this.Close();
                }
            }
            else
            {
                this.Close();
            }
        }

        private void saveChanelBaseMenuBtnClick(object sender, EventArgs e)
        {
            // The dialog has no filter, so any file name can be chosen.
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Title = "Save data to File";
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                // The table kind decides which base class turns the grid rows back into data and
                // writes them to the chosen file.
                if (this.ChanelBaseORUserBase == 1)
                {
                    ChanelBase chanelBase = new ChanelBase();
                    chanelBase.updateBase(this.dataGridView1);
                    chanelBase.saveChanelBase(saveFileDialog.FileName);
                    this.flagDirty = false;
                }
                else if (this.ChanelBaseORUserBase == 2)
                {
                    UserBase userBase = new UserBase();
                    userBase.updateBase(this.dataGridView1);
                    userBase.saveUserBase(saveFileDialog.FileName);
                    this.flagDirty = false;
                }
            }
        }

        /// <summary>
        /// Choices for the function combo column; showChanelBase turns mFunctionId into a string so
        /// it matches one of these entries.
        /// </summary>
        private string[] stringFNC = new string[] { "3", "4" };

        /// <summary>
        /// Indexed by (int)mDataType, so the position of each entry is its stored numeric value.
        /// </summary>
        private string[] stringdataType = new string[] { "float", "short", "int", "long int", "byte" };

        private string[] stringdevDivider = new string[] { "0000", "0,000", "00,00", "000,0" };

        /// <summary>
        /// Indexed by (int)mSignalType; the selected index becomes the cell Tag.
        /// </summary>
        private string[] stringsignal = new string[] { "Аналоговый", "Дискретныий" };

        /// <summary>
        /// Indexed by (int)userMode; the user table's mode column uses these entries.
        /// </summary>
        private string[] stringMode = new string[] { "отправка", "прием/отправка" };

        private void loadChanelBaseMenuBtnClick(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Title = "Open  File";
            if (openFileDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            UserBase userBase = new UserBase();
            ChanelBase chanelBase = new ChanelBase();

            // The dirty flag is raised before the file is read, so it stays set even if loading
            // fails.
            this.flagDirty = true;
            // The match ignores case and can sit anywhere after the first character. For example,
            // "plant.dbs" becomes "PLANT.DBS", where IndexOf gives 5, so it loads as a channel
            // base. Any other name loads as a user base.
            if (openFileDialog.FileName.ToUpper().IndexOf(".DBS") > 0)
            {
                // Setting the index fires SelectionHandler only if it changes. Either way
                // ChanelBaseORUserBase ends at 1, so a later save writes a channel base.
                this.typeSelector.SelectedIndex = 1;
                // Loading happens after the layout switch because showChanelBase clears and
                // rebuilds the grid anyway.
                chanelBase.Load(openFileDialog.FileName);
                this.showChanelBase(chanelBase);
            }
            else
            {
                this.typeSelector.SelectedIndex = 0;
                userBase.Load(openFileDialog.FileName);
                this.showUser(userBase);
            }
        }

        private void showUser(UserBase ub)
        {
            int j = 0;
            // Clearing the columns also drops every row, so the grid starts empty. The rows go
            // first: Mono fails to move the current cell when columns vanish under it.
            this.dataGridView1.Rows.Clear();
            this.dataGridView1.Columns.Clear();
            // Both handlers are removed before one is added. Without this, repeated calls would
            // stack copies of the handler, and the channel handler would also run against user
            // columns.
            this.dataGridView1.EditingControlShowing -= new DataGridViewEditingControlShowingEventHandler(this.dataGridView1_EditingControlShowing);
            this.dataGridView1.EditingControlShowing -= new DataGridViewEditingControlShowingEventHandler(this.dataGridView1_EditingControlShowingUser);
            this.dataGridView1.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this.dataGridView1_EditingControlShowingUser);
            DataGridViewColumn dataGridTextCol = new DataGridViewTextBoxColumn();
            dataGridTextCol.HeaderText = "ID";
            dataGridTextCol.Name = "idName";
            dataGridTextCol.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.dataGridView1.Columns.Add(dataGridTextCol);
            var dataGridMaskedCol = new MaskedTextBoxColumn();
            dataGridMaskedCol.HeaderText = "Номер";
            dataGridMaskedCol.Name = "telNo";
            dataGridMaskedCol.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.dataGridView1.Columns.Add(dataGridMaskedCol);
            DataGridViewColumn dataGridComboxCol = (DataGridViewColumn)new DataGridViewComboBoxColumn();
            dataGridComboxCol.HeaderText = "Tun";
            dataGridComboxCol.Name = "mode";
            dataGridComboxCol.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.dataGridView1.Columns.Add(dataGridComboxCol);
            DataGridViewTextBoxCell dataGridTextCell = new DataGridViewTextBoxCell();
            MaskedTextBoxCell dataGridMaskedCell = new MaskedTextBoxCell();
            DataGridViewComboBoxCell dataGridComboxCell = new DataGridViewComboBoxCell();
            DataGridViewRow dataGridRowUserDat = new DataGridViewRow();
            foreach (UserDat ud in ub._userList)
            {
                dataGridRowUserDat = new DataGridViewRow();
                // User headers count from 1, so the first row is "user 1".
                dataGridRowUserDat.HeaderCell.Value = "user " + (++j).ToString();
                dataGridTextCell = new DataGridViewTextBoxCell();
                dataGridTextCell.Value = ud.userID;
                dataGridRowUserDat.Cells.Add(dataGridTextCell);
                dataGridMaskedCell = new MaskedTextBoxCell();
                dataGridMaskedCell.Value = ud.userTelNo;
                dataGridRowUserDat.Cells.Add(dataGridMaskedCell);
                dataGridComboxCell = new DataGridViewComboBoxCell();
                dataGridComboxCell.DataSource = this.stringMode;
                dataGridComboxCell.Tag = ud.userMode;
                // userMode must be 0 or 1; any other value is outside stringMode and indexing it
                // throws.
                dataGridComboxCell.Value = this.stringMode[(int)ud.userMode];
                dataGridRowUserDat.Cells.Add(dataGridComboxCell);
                this.dataGridView1.Rows.Add(dataGridRowUserDat);
            }

            // Columns grow to fit both headers and cell contents once the rows are in place.
            this.dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            // Mono refuses to size the row headers of a grid without rows.
            if (this.dataGridView1.Rows.Count > 0)
            {
                // Header width is fitted to the longest header text.
                this.dataGridView1.AutoResizeRowHeadersWidth(DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders);
            }
        }

        private void showChanelBase(ChanelBase chanelBase)
        {
            this.dataGridView1.Rows.Clear();
            this.dataGridView1.Columns.Clear();
            // Same handler swap as in showUser, with the channel handler kept this time.
            this.dataGridView1.EditingControlShowing -= new DataGridViewEditingControlShowingEventHandler(this.dataGridView1_EditingControlShowingUser);
            this.dataGridView1.EditingControlShowing -= new DataGridViewEditingControlShowingEventHandler(this.dataGridView1_EditingControlShowing);
            this.dataGridView1.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this.dataGridView1_EditingControlShowing);
            // The column positions set up here (0 title, 1 function, 2 device, 3 register, 4 data
            // type, 5 divider, 6 min, 7 max, 8 signal, 9 notify) are the numbers that
            // dataGridView1_EditingControlShowing checks.
            DataGridViewColumn dataGridTextCol = new DataGridViewTextBoxColumn();
            dataGridTextCol.HeaderText = "Назвие";
            dataGridTextCol.Name = "title";
            dataGridTextCol.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.dataGridView1.Columns.Add(dataGridTextCol);
            DataGridViewColumn dataGridComboxCol = (DataGridViewColumn)new DataGridViewComboBoxColumn();
            dataGridComboxCol.HeaderText = "Функция";
            dataGridComboxCol.Name = "fnc";
            dataGridComboxCol.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.dataGridView1.Columns.Add(dataGridComboxCol);
            dataGridTextCol = new DataGridViewTextBoxColumn();
            dataGridTextCol.HeaderText = "Адрес";
            dataGridTextCol.Name = "dev";
            dataGridTextCol.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.dataGridView1.Columns.Add(dataGridTextCol);
            dataGridTextCol = new DataGridViewTextBoxColumn();
            dataGridTextCol.HeaderText = "Регистр";
            dataGridTextCol.Name = "regId";
            dataGridTextCol.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.dataGridView1.Columns.Add(dataGridTextCol);
            dataGridComboxCol = (DataGridViewColumn)new DataGridViewComboBoxColumn();
            dataGridComboxCol.HeaderText = "Тип даных";
            dataGridComboxCol.Name = "dataType";
            dataGridComboxCol.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.dataGridView1.Columns.Add(dataGridComboxCol);
            dataGridComboxCol = (DataGridViewColumn)new DataGridViewComboBoxColumn();
            dataGridComboxCol.HeaderText = "Децимальный разделитель";
            dataGridComboxCol.Name = "devDivider";
            dataGridComboxCol.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.dataGridView1.Columns.Add(dataGridComboxCol);
            dataGridTextCol = new DataGridViewTextBoxColumn();
            dataGridTextCol.HeaderText = "Мin";
            dataGridTextCol.Name = "min";
            dataGridTextCol.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.dataGridView1.Columns.Add(dataGridTextCol);
            dataGridTextCol = new DataGridViewTextBoxColumn();
            dataGridTextCol.HeaderText = "Мax";
            dataGridTextCol.Name = "max";
            dataGridTextCol.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.dataGridView1.Columns.Add(dataGridTextCol);
            dataGridComboxCol = (DataGridViewColumn)new DataGridViewComboBoxColumn();
            dataGridComboxCol.HeaderText = "Тип сигнала";
            dataGridComboxCol.Name = "signal";
            dataGridComboxCol.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.dataGridView1.Columns.Add(dataGridComboxCol);
            var dataGridChexBoxCol = (DataGridViewColumn)new DataGridViewCheckBoxColumn();
            dataGridChexBoxCol.HeaderText = "Раcсылка SMS";
            dataGridChexBoxCol.Name = "notify";
            dataGridChexBoxCol.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.dataGridView1.Columns.Add(dataGridChexBoxCol);
            DataGridViewTextBoxCell dataGridTextCell = new DataGridViewTextBoxCell();
            DataGridViewComboBoxCell dataGridComboxCell = new DataGridViewComboBoxCell();
            DataGridViewCheckBoxCell dataGridChexBoxCell = new DataGridViewCheckBoxCell();
            DataGridViewRow dataGridRowChanelDat = new DataGridViewRow();
            int t = 0;
            foreach (ChanelDat c in chanelBase._chanelList)
            {
                dataGridRowChanelDat = new DataGridViewRow();
                // Channel headers count from 0, so the first row is "Chanel 0".
                dataGridRowChanelDat.HeaderCell.Value = "Chanel " + (t++).ToString();
                dataGridTextCell = new DataGridViewTextBoxCell();
                dataGridTextCell.Value = c.mTitle;
                dataGridRowChanelDat.Cells.Add(dataGridTextCell);
                dataGridComboxCell = new DataGridViewComboBoxCell();
                dataGridComboxCell.DataSource = this.stringFNC;
                // Turned into a string so the value matches an entry of stringFNC. This column
                // gets no Tag handler, so its text itself is the value.
                dataGridComboxCell.Value = "" + c.mFunctionId;
                dataGridRowChanelDat.Cells.Add(dataGridComboxCell);
                dataGridTextCell = new DataGridViewTextBoxCell();
                dataGridTextCell.Value = c.mDeviceID;
                dataGridRowChanelDat.Cells.Add(dataGridTextCell);
                dataGridTextCell = new DataGridViewTextBoxCell();
                dataGridTextCell.Value = c.mRegisterId;
                dataGridRowChanelDat.Cells.Add(dataGridTextCell);
                dataGridComboxCell = new DataGridViewComboBoxCell();
                dataGridComboxCell.DataSource = this.stringdataType;
                // Tag holds the numeric data type, while Value holds its display string.
                dataGridComboxCell.Tag = c.mDataType;
                dataGridComboxCell.Value = this.stringdataType[(int)c.mDataType];
                dataGridRowChanelDat.Cells.Add(dataGridComboxCell);
                dataGridComboxCell = new DataGridViewComboBoxCell();
                dataGridComboxCell.DataSource = this.stringdevDivider;
                dataGridComboxCell.Tag = c.mDecDivider;
                // The divider is mapped to its display string through the paired lists. For
                // example, a divider of 10 is index 3 and shows "000,0"; a value not in
                // ushortdevDivider gives -1 and indexing with it throws.
                dataGridComboxCell.Value = this.stringdevDivider[this.ushortdevDivider.IndexOf(c.mDecDivider)];
                dataGridRowChanelDat.Cells.Add(dataGridComboxCell);
                dataGridTextCell = new DataGridViewTextBoxCell();
                dataGridTextCell.Value = c.mMin;
                dataGridRowChanelDat.Cells.Add(dataGridTextCell);
                dataGridTextCell = new DataGridViewTextBoxCell();
                dataGridTextCell.Value = c.mMax;
                dataGridRowChanelDat.Cells.Add(dataGridTextCell);
                dataGridComboxCell = new DataGridViewComboBoxCell();
                dataGridComboxCell.DataSource = this.stringsignal;
                dataGridComboxCell.Tag = c.mSignalType;
                dataGridComboxCell.Value = this.stringsignal[(int)c.mSignalType];
                dataGridRowChanelDat.Cells.Add(dataGridComboxCell);
                dataGridChexBoxCell = new DataGridViewCheckBoxCell();
                // 1 ticks the box and 0 clears it; any other value leaves the cell value unset.
                if (c.mNotify == 1)
                {
                    dataGridChexBoxCell.Value = true;
                }
                else if (c.mNotify == 0)
                {
                    dataGridChexBoxCell.Value = false;
                }

                dataGridRowChanelDat.Cells.Add(dataGridChexBoxCell);
                this.dataGridView1.Rows.Add(dataGridRowChanelDat);
            }

            this.dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            // Mono refuses to size the row headers of a grid without rows.
            if (this.dataGridView1.Rows.Count > 0)
            {
                this.dataGridView1.AutoResizeRowHeadersWidth(DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders);
            }
        }

        /// <summary>
        /// The grid reuses its editing controls from cell to cell, so handlers added for one column
        /// would still fire in another. They are removed here before any are added; removing a
        /// handler that was never attached has no effect.
        /// </summary>
        private void detachEditingHandlers(Control editingControl)
        {
            editingControl.KeyPress -= new KeyPressEventHandler(this.tb_KeyPress);
            ComboBox editingCombo = editingControl as ComboBox;
            if (editingCombo != null)
            {
                editingCombo.SelectedIndexChanged -= new EventHandler(this.ComboBox_SelectedIndexChanged);
                editingCombo.SelectedIndexChanged -= new EventHandler(this.devDivider_SelectedIndexChanged);
            }
        }

        private void dataGridView1_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // Clears handlers left over from the previous cell before the ones for this column are
            // chosen.
            this.detachEditingHandlers(e.Control);
            // Device, register, min and max are text box columns, so their editing control is a
            // TextBox and keystrokes are filtered to numeric characters.
            if (this.dataGridView1.CurrentCell.ColumnIndex == 3 || this.dataGridView1.CurrentCell.ColumnIndex == 2 || this.dataGridView1.CurrentCell.ColumnIndex == 6 || this.dataGridView1.CurrentCell.ColumnIndex == 7)
            {
                ((TextBox)e.Control).KeyPress += new KeyPressEventHandler(this.tb_KeyPress);
            }

            // The data type and signal combos store the selected index in Tag. The divider combo,
            // column 5, stores the divider value itself through a separate handler.
            if (this.dataGridView1.CurrentCell.ColumnIndex == 4 || this.dataGridView1.CurrentCell.ColumnIndex == 8)
            {
                ((ComboBox)e.Control).SelectedIndexChanged += new EventHandler(this.ComboBox_SelectedIndexChanged);
            }
            else if (this.dataGridView1.CurrentCell.ColumnIndex == 5)
            {
                ((ComboBox)e.Control).SelectedIndexChanged += new EventHandler(this.devDivider_SelectedIndexChanged);
            }
        }

        private void dataGridView1_EditingControlShowingUser(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // Same cleanup as in the channel handler, since the grid shares its editing controls
            // between cells.
            this.detachEditingHandlers(e.Control);
            // Column 2 of the user layout is the mode combo.
            if (this.dataGridView1.CurrentCell.ColumnIndex == 2)
            {
                ((ComboBox)e.Control).SelectedIndexChanged += new EventHandler(this.ComboBox_SelectedIndexChanged);
            }
        }

        private void ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            // An index of -1, meaning no selection, is ignored so the Tag keeps its last valid
            // value. Choosing the second entry stores 1.
            if (cb.SelectedIndex >= 0)
            {
                this.dataGridView1.CurrentCell.Tag = cb.SelectedIndex;
            }
        }

        private void devDivider_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            if (cb.SelectedIndex >= 0)
            {
                // Stores the divider itself, not the index, e.g. selection 2 stores 100.
                this.dataGridView1.CurrentCell.Tag = this.ushortdevDivider[cb.SelectedIndex];
            }
        }

        private void tb_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Digits, '.', '-' and backspace (character 8) are let through and every other key is
            // swallowed. For example, "12.5" and "-3" can be typed, but "a" and "," are dropped.
            if (!char.IsDigit(e.KeyChar) && e.KeyChar != '.' && e.KeyChar != '-' && e.KeyChar != 8)
            {
                e.Handled = true;
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // Without a selection there are no columns to fill, so no row is added.
            if (this.typeSelector.SelectedIndex == -1)
            {
                return;
            }

            DataGridViewTextBoxCell dataGridTextCell;
            DataGridViewComboBoxCell dataGridComboxCell;
            DataGridViewCheckBoxCell dataGridChexBoxCell;
            DataGridViewRow dataGridRowChanelDat;
            if (this.typeSelector.SelectedIndex == 1)
            {
                dataGridTextCell = new DataGridViewTextBoxCell();
                dataGridComboxCell = new DataGridViewComboBoxCell();
                dataGridChexBoxCell = new DataGridViewCheckBoxCell();
                dataGridRowChanelDat = new DataGridViewRow();
                dataGridRowChanelDat = new DataGridViewRow();
                // The new channel takes the current row count as its number. With 3 rows it
                // becomes "Chanel 3", following the 0-based headers from showChanelBase.
                dataGridRowChanelDat.HeaderCell.Value = "Chanel " + this.dataGridView1.Rows.Count;
                dataGridTextCell = new DataGridViewTextBoxCell();
                dataGridTextCell.Value = "Chanel " + this.dataGridView1.Rows.Count;
                dataGridRowChanelDat.Cells.Add(dataGridTextCell);
                dataGridComboxCell = new DataGridViewComboBoxCell();
                dataGridComboxCell.DataSource = this.stringFNC;
                dataGridComboxCell.Value = "3";
                dataGridRowChanelDat.Cells.Add(dataGridComboxCell);
                dataGridTextCell = new DataGridViewTextBoxCell();
                dataGridTextCell.Value = 1;
                dataGridRowChanelDat.Cells.Add(dataGridTextCell);
                dataGridTextCell = new DataGridViewTextBoxCell();
                dataGridTextCell.Value = 1;
                dataGridRowChanelDat.Cells.Add(dataGridTextCell);
                dataGridComboxCell = new DataGridViewComboBoxCell();
                dataGridComboxCell.DataSource = this.stringdataType;
                // Tag 0 matches stringdataType[0], the first data type.
                dataGridComboxCell.Tag = 0;
                dataGridComboxCell.Value = this.stringdataType[0];
                dataGridRowChanelDat.Cells.Add(dataGridComboxCell);
                dataGridComboxCell = new DataGridViewComboBoxCell();
                dataGridComboxCell.DataSource = this.stringdevDivider;
                // Tag holds the divider value itself, 1, which is the same kind of value
                // devDivider_SelectedIndexChanged stores. IndexOf(1) is 0, so the cell shows
                // "0000".
                dataGridComboxCell.Tag = 1;
                dataGridComboxCell.Value = this.stringdevDivider[this.ushortdevDivider.IndexOf(1)];
                dataGridRowChanelDat.Cells.Add(dataGridComboxCell);
                dataGridTextCell = new DataGridViewTextBoxCell();
                dataGridTextCell.Value = 0;
                dataGridRowChanelDat.Cells.Add(dataGridTextCell);
                dataGridTextCell = new DataGridViewTextBoxCell();
                // A new channel starts with function "3", device 1, register 1, min 0, max 100,
                // the first signal type and notification off.
                dataGridTextCell.Value = 100;
                dataGridRowChanelDat.Cells.Add(dataGridTextCell);
                dataGridComboxCell = new DataGridViewComboBoxCell();
                dataGridComboxCell.DataSource = this.stringsignal;
                dataGridComboxCell.Tag = 0;
                dataGridComboxCell.Value = this.stringsignal[0];
                dataGridRowChanelDat.Cells.Add(dataGridComboxCell);
                dataGridChexBoxCell = new DataGridViewCheckBoxCell();
                dataGridChexBoxCell.Value = false;
                dataGridRowChanelDat.Cells.Add(dataGridChexBoxCell);
                this.dataGridView1.Rows.Add(dataGridRowChanelDat);
                return;
            }

            DataGridViewTextBoxCell dataGridTextCellUser = new DataGridViewTextBoxCell();
            MaskedTextBoxCell dataGridMaskedCellUser = new MaskedTextBoxCell();
            DataGridViewComboBoxCell dataGridComboxCellUser = new DataGridViewComboBoxCell();
            DataGridViewRow dataGridRowUserDat = new DataGridViewRow();
            dataGridRowUserDat = new DataGridViewRow();
            // The header is 1-based while the ID is 0-based. With 2 rows, the new row is headed
            // "user 3" and gets ID 2.
            dataGridRowUserDat.HeaderCell.Value = "user " + (this.dataGridView1.Rows.Count + 1);
            dataGridTextCellUser = new DataGridViewTextBoxCell();
            dataGridTextCellUser.Value = this.dataGridView1.Rows.Count;
            dataGridRowUserDat.Cells.Add(dataGridTextCellUser);
            dataGridMaskedCellUser = new MaskedTextBoxCell();
            dataGridMaskedCellUser.Value = "+380501234567";
            dataGridRowUserDat.Cells.Add(dataGridMaskedCellUser);
            dataGridComboxCellUser = new DataGridViewComboBoxCell();
            dataGridComboxCellUser.DataSource = this.stringMode;
            // Tag 0 matches stringMode[0], the first mode.
            dataGridComboxCellUser.Tag = 0;
            dataGridComboxCellUser.Value = this.stringMode[0];
            dataGridRowUserDat.Cells.Add(dataGridComboxCellUser);
            this.dataGridView1.Rows.Add(dataGridRowUserDat);
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            // With no current cell, nothing is removed.
            if (this.dataGridView1.CurrentCell == null)
            {
                return;
            }

            // The row of the current cell is selected so that removal by selection also catches a
            // cell picked without selecting its row.
            this.dataGridView1.Rows[this.dataGridView1.CurrentCell.RowIndex].Selected = true;
            int i;
            foreach (DataGridViewRow item in this.dataGridView1.SelectedRows)
            {
                this.dataGridView1.Rows.Remove(item);
            }

            i = 0;
            // Renumbers every header so the names stay contiguous after a removal: channels from 0,
            // recipients from 1.
            foreach (DataGridViewRow row in this.dataGridView1.Rows)
            {
                // Only headers are renumbered; title and ID cells keep the values they already
                // held.
                row.HeaderCell.Value = this.typeSelector.SelectedIndex == 1 ? "Chanel " + (i++).ToString() : "user " + (++i).ToString();
            }
        }

        private void SelectionHandler(object sender, EventArgs e)
        {
            // Switching kind rebuilds the columns and drops every row currently shown.
            this.ResetLayout(this.typeSelector.SelectedIndex);
            if (this.typeSelector.SelectedIndex == 1)
            {
                // Index 1 means channels; index 0, or anything else, selects the user save path.
                this.ChanelBaseORUserBase = 1;
            }
            else
            {
                this.ChanelBaseORUserBase = 2;
            }
        }

        private void ResetLayout(int index)
        {
            if (index == 1)
            {
                // An empty base yields just the column layout and the matching editing handler.
                this.showChanelBase(new ChanelBase());
            }
            else
            {
                this.showUser(new UserBase());
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only managed components are disposed, and only when called from Dispose rather than
            // from a finalizer.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            this.dataGridView1 = new DataGridView();
            this.btnLoad = new Button();
            this.btnSave = new Button();
            this.btnAdd = new Button();
            this.btnRemove = new Button();
            this.typeSelector = new ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();

            this.dataGridView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.ColumnHeader;
            this.dataGridView1.BackgroundColor = Color.DarkGray;
            this.dataGridView1.BorderStyle = BorderStyle.None;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = Color.DarkGray;
            dataGridViewCellStyle1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)204);
            dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.GradientActiveCaption;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.False;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = Color.DarkGray;
            dataGridViewCellStyle2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)204);
            dataGridViewCellStyle2.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            this.dataGridView1.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView1.EnableHeadersVisualStyles = false;
            this.dataGridView1.GridColor = Color.Gray;
            this.dataGridView1.Location = new Point(12, 34);
            this.dataGridView1.Name = "dataGridView1";
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = Color.DarkGray;
            dataGridViewCellStyle3.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)204);
            dataGridViewCellStyle3.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            dataGridViewCellStyle4.BackColor = Color.Gainsboro;
            this.dataGridView1.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridView1.RowTemplate.DefaultCellStyle.BackColor = Color.Silver;
            this.dataGridView1.ShowEditingIcon = false;
            this.dataGridView1.Size = new Size(813, 355);
            this.dataGridView1.TabIndex = 3;

            this.btnLoad.Anchor = AnchorStyles.Top;
            this.btnLoad.Location = new Point(259, 5);
            this.btnLoad.Name = "btnLoad";
            this.btnLoad.Size = new Size(75, 23);
            this.btnLoad.TabIndex = 13;
            this.btnLoad.Text = "Загрузить";
            this.btnLoad.UseVisualStyleBackColor = true;

            this.btnSave.Anchor = AnchorStyles.Top;
            this.btnSave.Location = new Point(340, 5);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(75, 23);
            this.btnSave.TabIndex = 12;
            this.btnSave.Text = "Сохранить";
            this.btnSave.UseVisualStyleBackColor = true;

            this.btnAdd.Anchor = AnchorStyles.Top;
            this.btnAdd.Location = new Point(421, 5);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new Size(75, 23);
            this.btnAdd.TabIndex = 11;
            this.btnAdd.Text = "Добавить";
            this.btnAdd.UseVisualStyleBackColor = true;

            this.btnRemove.Anchor = AnchorStyles.Top;
            this.btnRemove.Location = new Point(502, 5);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new Size(75, 23);
            this.btnRemove.TabIndex = 10;
            this.btnRemove.Text = "Удалить";
            this.btnRemove.UseVisualStyleBackColor = true;

            this.typeSelector.Anchor = AnchorStyles.Top;
            this.typeSelector.DropDownStyle = ComboBoxStyle.DropDownList;
            this.typeSelector.FormattingEnabled = true;
            this.typeSelector.ImeMode = ImeMode.Off;
            this.typeSelector.Items.AddRange(new object[] { "Список пользователей", "Список тегов" });
            this.typeSelector.Location = new Point(129, 7);
            this.typeSelector.Name = "typeSelector";
            this.typeSelector.Size = new Size(121, 21);
            this.typeSelector.TabIndex = 14;

            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(837, 438);
            this.Controls.Add(this.typeSelector);
            this.Controls.Add(this.btnLoad);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.dataGridView1);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "ConfigFileEditorForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Редактор файлов конфигруации";
            this.WindowState = FormWindowState.Maximized;
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
        }

        private IContainer components;
        /// <summary>
        /// Its columns are rebuilt by showUser and showChanelBase, and the editing handlers work on
        /// it by column position.
        /// </summary>
        private DataGridView dataGridView1;
        private Button btnLoad;
        private Button btnSave;
        private Button btnAdd;
        private Button btnRemove;
        /// <summary>
        /// Holds the user list at index 0 and the tag list at index 1; btnAdd_Click,
        /// btnRemove_Click and SelectionHandler all branch on that index.
        /// </summary>
        private ComboBox typeSelector;
    }
}
