/*
 * Exposes a modem's access point, login and password as string properties. Each property reads and
 * writes its text box directly, with no checks or conversion.
 */
using System.Windows.Forms;

namespace TestTree
{
  /// <summary>
  /// The modem's mobile Internet settings in a tree node.
  /// </summary>
  public partial class NetworkSettings : UserControl
  {
    public NetworkSettings()
    {
      InitializeComponent();
    }

    public string APN
    {
      get { return apnTextBox.Text; }
      set { apnTextBox.Text = value; }
    }

    public string Login
    {
      get { return loginTextBox.Text; }
      set { loginTextBox.Text = value; }
    }

    public string Password
    {
      get { return passwordTextBox.Text; }
      set { passwordTextBox.Text = value; }
    }
  }
}
