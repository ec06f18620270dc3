/*
 * Collapsible panel for editing a server's IP address and port; clicking the title link switches
 * between the designer height and a title-only height. Radio buttons pick dynamic or static
 * addressing, and only static enables the address box. IpAddress reports dynamic as "0" and
 * otherwise returns the box text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TestTree
{
  public partial class ServerSettings : UserControl
  {
    private bool m_Expanded;
    private int m_ExpandedHeight;

    public ServerSettings()
    {
      InitializeComponent();
      // Records the full designer height before collapsing to the title, so expanding can restore
      // it.
      m_ExpandedHeight = this.Height;
      Height = labelTitle.Height;
    }

    public bool Expanded
    {
      get { return m_Expanded; }
      set
      {
        m_Expanded = value;

        Size newSize = Size;
        // Inside a TreeGX, the width comes from the tree's layout rectangle for these bounds; the
        // height is always replaced below.
        if (Parent is DevComponents.Tree.TreeGX)
          newSize = ((DevComponents.Tree.TreeGX)Parent).GetLayoutRectangle(Bounds).Size;

        if (m_Expanded)
          newSize.Height = m_ExpandedHeight;
        else
          newSize.Height = labelTitle.Height;

        Size = newSize;
      }
    }

    private void labelTitle_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      // Toggling goes through the Expanded setter so the size is recomputed.
      Expanded = !Expanded;
    }

    private void dynamicIpRadioButton_CheckedChanged(object sender, EventArgs e)
    {
      if (dynamicIpRadioButton.Checked)
      {
        staticIpRadioButton1.Checked = false;
        staticIpTextBox.Enabled = false;
      }
    }

    private void staticIpRadioButton1_CheckedChanged(object sender, EventArgs e)
    {
      if (staticIpRadioButton1.Checked)
      {
        dynamicIpRadioButton.Checked = false;
        staticIpTextBox.Enabled = true;
      }
    }

    public string IpAddress
    {
      set
      {
        // Choosing dynamic leaves any earlier static text in the box.
        if (value == "0")
        {
          dynamicIpRadioButton.Checked = true;
          staticIpTextBox.Enabled = false;
          staticIpRadioButton1.Checked = false;
        }
        else
        {
          dynamicIpRadioButton.Checked = false;
          staticIpTextBox.Enabled = true;
          staticIpRadioButton1.Checked = true;
          staticIpTextBox.Text = value;
        }
      }
      get
      {
        if (dynamicIpRadioButton.Checked)
        {
          return "0";
        }
        return staticIpTextBox.Text;
      }
    }

    public string ServerPort
    {
      get { return serverPort.Text; }
      set { serverPort.Text = value; }
    }
  }
}
