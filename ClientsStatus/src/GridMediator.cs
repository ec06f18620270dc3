/*
 * Drives a DataGridView whose rows each hold three cells: the client name, the number, and a
 * status image. AddRow builds such a row. UpdateRow finds rows by the text of their number cell
 * and replaces the status image. DeleteRow removes the first row whose name and number both match.
 * UpdateStateCell centres the status cell and shows a green image for true and a red one for
 * false.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using ClientsStatus.Properties;

namespace ClientsStatus
{
    public class GridMediator
    {
        DataGridView dataGrid;
        public GridMediator(DataGridView dataGrid)
        {
            this.dataGrid = dataGrid;
        }

        /// <summary>
        /// These indexes must match the order in which AddRow adds cells; changing one requires
        /// changing the other.
        /// </summary>
        private const int NAME_CELL=0;
        private const int NUMBER_CELL=1;
        private const int STATUS_CELL=2;

        public void UpdateStateCell(DataGridViewCell cell, bool value)
        {
            cell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            if (value)
            {
                cell.Value = Resources._1300954780_Circle_Green;
            }
            else
            {
                cell.Value = Resources._1300954765_Circle_Red;
            }
        }

        public void AddRow(string clientName, string clientNumber, bool value)
        {
            DataGridViewRow row = new DataGridViewRow();
            DataGridViewCell nameCell = new DataGridViewTextBoxCell();
            DataGridViewCell numberCell = new DataGridViewTextBoxCell();
            DataGridViewImageCell stateCell = new DataGridViewImageCell(true);
            nameCell.Value = clientName;
            numberCell.Value = clientNumber;
            // The state cell gets its image before it joins the row, so a new row shows its status
            // at once.
            UpdateStateCell(stateCell, value);
            row.Cells.Add(nameCell);
            row.Cells.Add(numberCell);
            row.Cells.Add(stateCell);
            dataGrid.Rows.Add(row);
        }

        public void UpdateRow(string clientNumber, bool value)
        {
            DataGridViewRowCollection rows = dataGrid.Rows;
            // Every row whose number matches is updated, not just the first one, so duplicate
            // numbers all change together.
            for (int i = 0; i < rows.Count; i++)
            {
                DataGridViewRow row = rows[i];
                DataGridViewCell number = row.Cells[NUMBER_CELL];
                // Compares the cell's text exactly, so the number must be passed in the same form
                // it was stored.
                if (number.Value != null && number.Value.ToString() == clientNumber)
                {
                    UpdateStateCell(row.Cells[STATUS_CELL], value);
                }
            }
        }

        public void DeleteRow(string name, string number)
        {
            DataGridViewRowCollection rows = dataGrid.Rows;
            for (int i = 0; i < rows.Count; i++)
            {
                DataGridViewRow row = rows[i];

                // Rows whose name or number cell is empty are skipped rather than compared.
                DataGridViewCell nameCell = row.Cells[NAME_CELL];
                DataGridViewCell numberCell = row.Cells[NUMBER_CELL];
                if (nameCell.Value != null && numberCell.Value != null)
                {
                    if (nameCell.Value.ToString() == name && numberCell.Value.ToString() == number)
                    {
                        // Breaking straight after the removal avoids reading shifted indexes, and
                        // it means only the first match is deleted.
                        rows.Remove(rows[i]);
                        break;
                    }
                }
            }
        }
    }
}
