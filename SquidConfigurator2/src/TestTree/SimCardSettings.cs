using System.Windows.Forms;

namespace TestTree
{
  /// <summary>
  /// The modem's SIM card settings in a tree node.
  /// </summary>
  public partial class SimCardSettings : UserControl
  {
    public SimCardSettings()
    {
      InitializeComponent();
    }

    public string Number
    {
      get { return numberTextBox.Text; }
      set { numberTextBox.Text = value; }
    }

    public string PinCode
    {
      get { return pinCodeTextBox.Text; }
      set { pinCodeTextBox.Text = value; }
    }
  }
}
