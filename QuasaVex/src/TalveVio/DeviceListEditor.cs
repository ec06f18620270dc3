/*
 * Edits a list of strings in a property grid through a dropdown text box. The list is shown joined
 * with commas, and the edited text is split back into a new list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace TalveVio
{
    /// <summary>
    /// Редактор списка опрашиваемых адресов: номера устройств через запятую.
    /// </summary>
    public class DeviceListEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // The service is fetched on each call; with a null provider, the one kept in the field
            // from an earlier call is used.
            if (provider != null)
            {
                editorService = provider.GetService(typeof(IWindowsFormsEditorService)) as
                    IWindowsFormsEditorService;
            }
            if (editorService != null)
            {
                var devices = value as List<string> ?? new List<string>();
                textBox.Text = string.Join(",", devices.ToArray());
                editorService.DropDownControl(textBox);
                // Commas, semicolons and spaces all separate entries, and empty entries are
                // dropped: "1, 2;;3" becomes 1, 2 and 3.
                value = textBox.Text.Split(new[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            }
            return value;
        }

        private IWindowsFormsEditorService editorService;
        private TextBox textBox = new TextBox();
    }
}
