/*
 * Shows a client's polled device addresses in one text box and converts that text to and from a
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace TestTree
{
  /// <summary>
  /// The modem's polled devices in a tree node.
  /// </summary>
  public partial class DevicesControl : UserControl
  {
    public DevicesControl()
    {
      InitializeComponent();
    }

    public List<string> GetConnectedDevices()
    {
      // Splits on commas, semicolons and spaces and drops empty pieces. For example, "1, 2;;3"
      // gives 1, 2, 3, and an empty box gives an empty list.
      return devicesTextBox.Text.Split(new[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
    }

    public void SetConnectedDevices(List<string> devices)
    {
      devicesTextBox.Text = string.Join(",", devices.ToArray());
    }
  }
}
