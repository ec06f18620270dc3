namespace TestTree
{
  partial class DevicesControl
  {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.labelTitle = new System.Windows.Forms.Label();
      this.devicesLabel = new System.Windows.Forms.Label();
      this.devicesTextBox = new System.Windows.Forms.TextBox();
      this.SuspendLayout();
      // 
      // labelTitle
      // 
      this.labelTitle.BackColor = System.Drawing.Color.WhiteSmoke;
      this.labelTitle.Dock = System.Windows.Forms.DockStyle.Top;
      this.labelTitle.Location = new System.Drawing.Point(0, 0);
      this.labelTitle.Name = "labelTitle";
      this.labelTitle.Size = new System.Drawing.Size(296, 20);
      this.labelTitle.Text = "Опрашиваемые устройства";
      // 
      // devicesLabel
      // 
      this.devicesLabel.AutoSize = true;
      this.devicesLabel.Location = new System.Drawing.Point(3, 29);
      this.devicesLabel.Name = "devicesLabel";
      this.devicesLabel.Text = "Адреса (через запятую):";
      // 
      // devicesTextBox
      // 
      this.devicesTextBox.Location = new System.Drawing.Point(135, 26);
      this.devicesTextBox.Name = "devicesTextBox";
      this.devicesTextBox.Size = new System.Drawing.Size(158, 20);
      this.devicesTextBox.TabIndex = 0;
      // 
      // DevicesControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.devicesLabel);
      this.Controls.Add(this.devicesTextBox);
      this.Controls.Add(this.labelTitle);
      this.Name = "DevicesControl";
      this.Size = new System.Drawing.Size(296, 56);
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.Label labelTitle;
    private System.Windows.Forms.Label devicesLabel;
    private System.Windows.Forms.TextBox devicesTextBox;
  }
}
