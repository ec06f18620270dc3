namespace SquidConfigurator2
{
    partial class DateTimeDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DateTimeDialog));
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.setupTimeButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.CustomFormat = "MM-dd-yyyy HH:mm:ss";
            this.dateTimePicker1.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker1.Location = new System.Drawing.Point(12, 12);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new System.Drawing.Size(356, 31);
            this.dateTimePicker1.TabIndex = 0;
            // 
            // setupTimeButton
            // 
            this.setupTimeButton.Location = new System.Drawing.Point(293, 49);
            this.setupTimeButton.Name = "setupTimeButton";
            this.setupTimeButton.Size = new System.Drawing.Size(75, 23);
            this.setupTimeButton.TabIndex = 1;
            this.setupTimeButton.Text = "Установить";
            this.setupTimeButton.UseVisualStyleBackColor = true;
            this.setupTimeButton.Click += new System.EventHandler(this.setupTimeButton_Click);
            // 
            // DateTimeDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(379, 78);
            this.Controls.Add(this.setupTimeButton);
            this.Controls.Add(this.dateTimePicker1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DateTimeDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Настройка даты и времени";
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.DateTimePicker dateTimePicker1;
        private System.Windows.Forms.Button setupTimeButton;
    }
}
