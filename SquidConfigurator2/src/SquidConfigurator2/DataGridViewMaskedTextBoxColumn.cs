using System;
using System.Reflection;
using System.Windows.Forms;


namespace SquidConfigurator2
{
    class DataGridViewMaskedTextBoxColumn
    {
    }

    public class MaskedTextBoxCell : DataGridViewTextBoxCell
    {
        public MaskedTextBoxCell()
            : base()
        { }
        public override void InitializeEditingControl(int rowIndex, object
           initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            // Set the value of the editing control to the current cell value.
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            MaskedTextBoxEditingControl ctl = DataGridView.EditingControl as MaskedTextBoxEditingControl;
            // Mono's text box cell puts its own editor in place of EditType's; the masked one goes back.
            if (ctl == null)
            {
                ctl = new MaskedTextBoxEditingControl();
                typeof(DataGridView).GetProperty("EditingControlInternal", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(DataGridView, ctl);
            }
            // The mask allows an optional leading sign or digit followed by twelve required
            // digits.
            ctl.Mask = "#000000000000";
            ctl.Text = this.Value == null ? "" : this.Value.ToString();
        }
        public override Type EditType
        {
            get
            {
                // Return the type of the editing control that MaskedTextBoxCell uses.
                return typeof(MaskedTextBoxEditingControl);
            }
        }
        public override Type ValueType
        {
            get
            {
                // Return the type of the value that MaskedTextBoxCell contains
                return typeof(string);
            }
        }
        public override object DefaultNewRowValue
        {
            get
            {
                // Use an empty string as the default value.
                return "";
            }
        }
    }

    public class MaskedTextBoxColumn : DataGridViewColumn
    {
        public MaskedTextBoxColumn() : base(new MaskedTextBoxCell()) { }
        public override DataGridViewCell CellTemplate
        {
            get
            {
                return base.CellTemplate;
            }
            set
            {
                // Ensure that the cell used for the template is a MaskedTextBoxCell.
                if (value != null &&
                    !value.GetType().IsAssignableFrom(typeof(MaskedTextBoxCell)))
                {
                    // Any cell template that is not a MaskedTextBoxCell is rejected.
                    throw new InvalidCastException("Must be a CalendarCell");
                }
                base.CellTemplate = value;
            }
        }
    }
}
