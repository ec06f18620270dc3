using System.Windows.Forms;

namespace TestTree
{
  /// <summary>
  /// Настройки SIM-карты модема в узле дерева.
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
