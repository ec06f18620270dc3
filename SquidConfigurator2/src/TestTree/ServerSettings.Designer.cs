namespace TestTree
{
  partial class ServerSettings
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
      this.labelTitle = new System.Windows.Forms.LinkLabel();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.staticIpTextBox = new System.Windows.Forms.TextBox();
      this.dynamicIpRadioButton = new System.Windows.Forms.RadioButton();
      this.staticIpRadioButton1 = new System.Windows.Forms.RadioButton();
      this.label1 = new System.Windows.Forms.Label();
      this.serverPort = new System.Windows.Forms.TextBox();
      this.groupBox1.SuspendLayout();
      this.SuspendLayout();
      // 
      // labelTitle
      // 
      this.labelTitle.BackColor = System.Drawing.Color.WhiteSmoke;
      this.labelTitle.Dock = System.Windows.Forms.DockStyle.Top;
      this.labelTitle.Location = new System.Drawing.Point(0, 0);
      this.labelTitle.Name = "labelTitle";
      this.labelTitle.Size = new System.Drawing.Size(296, 20);
      this.labelTitle.TabIndex = 1;
      this.labelTitle.TabStop = true;
      this.labelTitle.Text = "Настройки сервера";
      this.labelTitle.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.labelTitle_LinkClicked);
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.staticIpTextBox);
      this.groupBox1.Controls.Add(this.dynamicIpRadioButton);
      this.groupBox1.Controls.Add(this.staticIpRadioButton1);
      this.groupBox1.Location = new System.Drawing.Point(3, 23);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(290, 82);
      this.groupBox1.TabIndex = 2;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "IP-адрес";
      // 
      // staticIpTextBox
      // 
      this.staticIpTextBox.Enabled = false;
      this.staticIpTextBox.Location = new System.Drawing.Point(15, 37);
      this.staticIpTextBox.Name = "staticIpTextBox";
      this.staticIpTextBox.Size = new System.Drawing.Size(241, 20);
      this.staticIpTextBox.TabIndex = 2;
      // 
      // dynamicIpRadioButton
      // 
      this.dynamicIpRadioButton.AutoSize = true;
      this.dynamicIpRadioButton.Checked = true;
      this.dynamicIpRadioButton.Location = new System.Drawing.Point(15, 58);
      this.dynamicIpRadioButton.Name = "dynamicIpRadioButton";
      this.dynamicIpRadioButton.Size = new System.Drawing.Size(101, 17);
      this.dynamicIpRadioButton.TabIndex = 1;
      this.dynamicIpRadioButton.TabStop = true;
      this.dynamicIpRadioButton.Text = "Динамический";
      this.dynamicIpRadioButton.UseVisualStyleBackColor = true;
      this.dynamicIpRadioButton.CheckedChanged += new System.EventHandler(this.dynamicIpRadioButton_CheckedChanged);
      // 
      // staticIpRadioButton1
      // 
      this.staticIpRadioButton1.AutoSize = true;
      this.staticIpRadioButton1.Location = new System.Drawing.Point(15, 19);
      this.staticIpRadioButton1.Name = "staticIpRadioButton1";
      this.staticIpRadioButton1.Size = new System.Drawing.Size(89, 17);
      this.staticIpRadioButton1.TabIndex = 0;
      this.staticIpRadioButton1.Text = "Статический";
      this.staticIpRadioButton1.UseVisualStyleBackColor = true;
      this.staticIpRadioButton1.CheckedChanged += new System.EventHandler(this.staticIpRadioButton1_CheckedChanged);
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(15, 120);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(80, 13);
      this.label1.TabIndex = 3;
      this.label1.Text = "Порт сервера:";
      // 
      // serverPort
      // 
      this.serverPort.Location = new System.Drawing.Point(101, 117);
      this.serverPort.Name = "serverPort";
      this.serverPort.Size = new System.Drawing.Size(158, 20);
      this.serverPort.TabIndex = 4;
      // 
      // ServerSettings
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.serverPort);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.groupBox1);
      this.Controls.Add(this.labelTitle);
      this.Name = "ServerSettings";
      this.Size = new System.Drawing.Size(296, 146);
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.LinkLabel labelTitle;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.RadioButton dynamicIpRadioButton;
    private System.Windows.Forms.RadioButton staticIpRadioButton1;
    private System.Windows.Forms.TextBox staticIpTextBox;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.TextBox serverPort;
  }
}
