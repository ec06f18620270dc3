namespace SquidConfigurator2
{
    partial class CalibrationForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button minButton;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button maxButton;
        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.TextBox minScaleTextBox;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.TextBox maxScaleTextBox;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.NumericUpDown aiId;
        private System.Windows.Forms.Button setupScaleButton;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.minButton = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.maxButton = new System.Windows.Forms.Button();
            this.closeButton = new System.Windows.Forms.Button();
            this.minScaleTextBox = new System.Windows.Forms.TextBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.maxScaleTextBox = new System.Windows.Forms.TextBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.aiId = new System.Windows.Forms.NumericUpDown();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.setupScaleButton = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.aiId)).BeginInit();
            this.groupBox6.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.minButton);
            this.groupBox1.Location = new System.Drawing.Point(30, 84);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(168, 50);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Установите мин. значение";
            // 
            // minButton
            // 
            this.minButton.Location = new System.Drawing.Point(6, 19);
            this.minButton.Name = "minButton";
            this.minButton.Size = new System.Drawing.Size(149, 23);
            this.minButton.TabIndex = 0;
            this.minButton.Text = "Минимум";
            this.minButton.UseVisualStyleBackColor = true;
            this.minButton.Click += new System.EventHandler(this.minButton_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.maxButton);
            this.groupBox2.Location = new System.Drawing.Point(30, 140);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(168, 50);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Установите макс. значение";
            // 
            // maxButton
            // 
            this.maxButton.Location = new System.Drawing.Point(6, 19);
            this.maxButton.Name = "maxButton";
            this.maxButton.Size = new System.Drawing.Size(149, 23);
            this.maxButton.TabIndex = 0;
            this.maxButton.Text = "Максимум";
            this.maxButton.UseVisualStyleBackColor = true;
            this.maxButton.Click += new System.EventHandler(this.maxButton_Click);
            // 
            // closeButton
            // 
            this.closeButton.Location = new System.Drawing.Point(385, 213);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(75, 23);
            this.closeButton.TabIndex = 2;
            this.closeButton.Text = "ОК";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.closeButtonClick);
            // 
            // minScaleTextBox
            // 
            this.minScaleTextBox.Location = new System.Drawing.Point(6, 19);
            this.minScaleTextBox.Name = "minScaleTextBox";
            this.minScaleTextBox.Size = new System.Drawing.Size(100, 20);
            this.minScaleTextBox.TabIndex = 3;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.minScaleTextBox);
            this.groupBox3.Location = new System.Drawing.Point(206, 31);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(115, 47);
            this.groupBox3.TabIndex = 5;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Начало шкалы";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.maxScaleTextBox);
            this.groupBox4.Location = new System.Drawing.Point(327, 31);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(115, 47);
            this.groupBox4.TabIndex = 6;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Конец шкалы";
            // 
            // maxScaleTextBox
            // 
            this.maxScaleTextBox.Location = new System.Drawing.Point(6, 19);
            this.maxScaleTextBox.Name = "maxScaleTextBox";
            this.maxScaleTextBox.Size = new System.Drawing.Size(100, 20);
            this.maxScaleTextBox.TabIndex = 3;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.aiId);
            this.groupBox5.Location = new System.Drawing.Point(29, 31);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(169, 47);
            this.groupBox5.TabIndex = 7;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Номер канала";
            // 
            // aiId
            // 
            this.aiId.Location = new System.Drawing.Point(9, 19);
            this.aiId.Name = "aiId";
            this.aiId.Size = new System.Drawing.Size(147, 20);
            this.aiId.TabIndex = 0;
            this.aiId.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.setupScaleButton);
            this.groupBox6.Location = new System.Drawing.Point(12, 12);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(448, 195);
            this.groupBox6.TabIndex = 8;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Параметры измерительного канала";
            // 
            // setupScaleButton
            // 
            this.setupScaleButton.Location = new System.Drawing.Point(194, 72);
            this.setupScaleButton.Name = "setupScaleButton";
            this.setupScaleButton.Size = new System.Drawing.Size(236, 23);
            this.setupScaleButton.TabIndex = 0;
            this.setupScaleButton.Text = "Установить шкалу";
            this.setupScaleButton.UseVisualStyleBackColor = true;
            this.setupScaleButton.Click += new System.EventHandler(this.SetupScaleButtonClick);
            // 
            // CalibrationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(474, 245);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox6);
            this.Name = "CalibrationForm";
            this.Text = "Калибровка";
            this.Load += new System.EventHandler(this.CalibrationForm_Load);
            this.Shown += new System.EventHandler(this.CalibrationForm_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.CalibrationForm_FormClosed);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.aiId)).EndInit();
            this.groupBox6.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
