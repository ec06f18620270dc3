namespace TestTree
{
  partial class SimCardSettings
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
      this.numberLabel = new System.Windows.Forms.Label();
      this.numberTextBox = new System.Windows.Forms.TextBox();
      this.pinCodeLabel = new System.Windows.Forms.Label();
      this.pinCodeTextBox = new System.Windows.Forms.TextBox();
      this.SuspendLayout();
      // 
      // labelTitle
      // 
      this.labelTitle.BackColor = System.Drawing.Color.WhiteSmoke;
      this.labelTitle.Dock = System.Windows.Forms.DockStyle.Top;
      this.labelTitle.Location = new System.Drawing.Point(0, 0);
      this.labelTitle.Name = "labelTitle";
      this.labelTitle.Size = new System.Drawing.Size(296, 20);
      this.labelTitle.Text = "Настройки SIM-карты";
      // 
      // numberLabel
      // 
      this.numberLabel.AutoSize = true;
      this.numberLabel.Location = new System.Drawing.Point(3, 29);
      this.numberLabel.Name = "numberLabel";
      this.numberLabel.Text = "Номер телефона:";
      // 
      // numberTextBox
      // 
      this.numberTextBox.Location = new System.Drawing.Point(135, 26);
      this.numberTextBox.Name = "numberTextBox";
      this.numberTextBox.Size = new System.Drawing.Size(158, 20);
      this.numberTextBox.TabIndex = 0;
      // 
      // pinCodeLabel
      // 
      this.pinCodeLabel.AutoSize = true;
      this.pinCodeLabel.Location = new System.Drawing.Point(3, 55);
      this.pinCodeLabel.Name = "pinCodeLabel";
      this.pinCodeLabel.Text = "PIN-код:";
      // 
      // pinCodeTextBox
      // 
      this.pinCodeTextBox.Location = new System.Drawing.Point(135, 52);
      this.pinCodeTextBox.Name = "pinCodeTextBox";
      this.pinCodeTextBox.Size = new System.Drawing.Size(158, 20);
      this.pinCodeTextBox.TabIndex = 1;
      // 
      // SimCardSettings
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.numberLabel);
      this.Controls.Add(this.numberTextBox);
      this.Controls.Add(this.pinCodeLabel);
      this.Controls.Add(this.pinCodeTextBox);
      this.Controls.Add(this.labelTitle);
      this.Name = "SimCardSettings";
      this.Size = new System.Drawing.Size(296, 82);
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.Label labelTitle;
    private System.Windows.Forms.Label numberLabel;
    private System.Windows.Forms.TextBox numberTextBox;
    private System.Windows.Forms.Label pinCodeLabel;
    private System.Windows.Forms.TextBox pinCodeTextBox;
  }
}
