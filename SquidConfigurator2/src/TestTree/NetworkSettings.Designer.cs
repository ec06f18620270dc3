namespace TestTree
{
  partial class NetworkSettings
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
      this.apnLabel = new System.Windows.Forms.Label();
      this.apnTextBox = new System.Windows.Forms.TextBox();
      this.loginLabel = new System.Windows.Forms.Label();
      this.loginTextBox = new System.Windows.Forms.TextBox();
      this.passwordLabel = new System.Windows.Forms.Label();
      this.passwordTextBox = new System.Windows.Forms.TextBox();
      this.SuspendLayout();
      // 
      // labelTitle
      // 
      this.labelTitle.BackColor = System.Drawing.Color.WhiteSmoke;
      this.labelTitle.Dock = System.Windows.Forms.DockStyle.Top;
      this.labelTitle.Location = new System.Drawing.Point(0, 0);
      this.labelTitle.Name = "labelTitle";
      this.labelTitle.Size = new System.Drawing.Size(296, 20);
      this.labelTitle.Text = "Настройка мобильного Интернета";
      // 
      // apnLabel
      // 
      this.apnLabel.AutoSize = true;
      this.apnLabel.Location = new System.Drawing.Point(3, 29);
      this.apnLabel.Name = "apnLabel";
      this.apnLabel.Text = "Точка доступа:";
      // 
      // apnTextBox
      // 
      this.apnTextBox.Location = new System.Drawing.Point(135, 26);
      this.apnTextBox.Name = "apnTextBox";
      this.apnTextBox.Size = new System.Drawing.Size(158, 20);
      this.apnTextBox.TabIndex = 0;
      // 
      // loginLabel
      // 
      this.loginLabel.AutoSize = true;
      this.loginLabel.Location = new System.Drawing.Point(3, 55);
      this.loginLabel.Name = "loginLabel";
      this.loginLabel.Text = "Логин:";
      // 
      // loginTextBox
      // 
      this.loginTextBox.Location = new System.Drawing.Point(135, 52);
      this.loginTextBox.Name = "loginTextBox";
      this.loginTextBox.Size = new System.Drawing.Size(158, 20);
      this.loginTextBox.TabIndex = 1;
      // 
      // passwordLabel
      // 
      this.passwordLabel.AutoSize = true;
      this.passwordLabel.Location = new System.Drawing.Point(3, 81);
      this.passwordLabel.Name = "passwordLabel";
      this.passwordLabel.Text = "Пароль:";
      // 
      // passwordTextBox
      // 
      this.passwordTextBox.Location = new System.Drawing.Point(135, 78);
      this.passwordTextBox.Name = "passwordTextBox";
      this.passwordTextBox.Size = new System.Drawing.Size(158, 20);
      this.passwordTextBox.TabIndex = 2;
      // 
      // NetworkSettings
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.apnLabel);
      this.Controls.Add(this.apnTextBox);
      this.Controls.Add(this.loginLabel);
      this.Controls.Add(this.loginTextBox);
      this.Controls.Add(this.passwordLabel);
      this.Controls.Add(this.passwordTextBox);
      this.Controls.Add(this.labelTitle);
      this.Name = "NetworkSettings";
      this.Size = new System.Drawing.Size(296, 108);
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.Label labelTitle;
    private System.Windows.Forms.Label apnLabel;
    private System.Windows.Forms.TextBox apnTextBox;
    private System.Windows.Forms.Label loginLabel;
    private System.Windows.Forms.TextBox loginTextBox;
    private System.Windows.Forms.Label passwordLabel;
    private System.Windows.Forms.TextBox passwordTextBox;
  }
}
