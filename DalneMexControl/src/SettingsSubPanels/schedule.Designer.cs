namespace DalneMex.Control.SettingsSubPanels
{
    partial class schedule
    {
        private System.Windows.Forms.GroupBox weekdaysGroupBox;
        private System.Windows.Forms.CheckBox scheduleMonday;
        private System.Windows.Forms.CheckBox scheduleTuesday;
        private System.Windows.Forms.CheckBox scheduleWednesday;
        private System.Windows.Forms.CheckBox scheduleThursday;
        private System.Windows.Forms.CheckBox scheduleFriday;
        private System.Windows.Forms.CheckBox scheduleSaturday;
        private System.Windows.Forms.CheckBox scheduleSunday;
        private System.Windows.Forms.GroupBox timeGroupBox;
        private System.Windows.Forms.Label scheduleTimeLabel;
        private System.Windows.Forms.DateTimePicker scheduleTime;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.weekdaysGroupBox = new System.Windows.Forms.GroupBox();
            this.scheduleMonday = new System.Windows.Forms.CheckBox();
            this.scheduleTuesday = new System.Windows.Forms.CheckBox();
            this.scheduleWednesday = new System.Windows.Forms.CheckBox();
            this.scheduleThursday = new System.Windows.Forms.CheckBox();
            this.scheduleFriday = new System.Windows.Forms.CheckBox();
            this.scheduleSaturday = new System.Windows.Forms.CheckBox();
            this.scheduleSunday = new System.Windows.Forms.CheckBox();
            this.timeGroupBox = new System.Windows.Forms.GroupBox();
            this.scheduleTimeLabel = new System.Windows.Forms.Label();
            this.scheduleTime = new System.Windows.Forms.DateTimePicker();
            this.weekdaysGroupBox.SuspendLayout();
            this.timeGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // weekdaysGroupBox
            // 
            this.weekdaysGroupBox.Location = new System.Drawing.Point(12, 10);
            this.weekdaysGroupBox.Name = "weekdaysGroupBox";
            this.weekdaysGroupBox.Size = new System.Drawing.Size(402, 200);
            this.weekdaysGroupBox.TabIndex = 1;
            this.weekdaysGroupBox.Text = "Wochentage";
            // 
            // scheduleMonday
            // 
            this.scheduleMonday.AutoSize = true;
            this.scheduleMonday.Location = new System.Drawing.Point(9, 19);
            this.scheduleMonday.Name = "scheduleMonday";
            this.scheduleMonday.Size = new System.Drawing.Size(100, 17);
            this.scheduleMonday.TabIndex = 1;
            this.scheduleMonday.Text = "Montag";
            this.scheduleMonday.UseVisualStyleBackColor = true;
            // 
            // scheduleTuesday
            // 
            this.scheduleTuesday.AutoSize = true;
            this.scheduleTuesday.Location = new System.Drawing.Point(9, 44);
            this.scheduleTuesday.Name = "scheduleTuesday";
            this.scheduleTuesday.Size = new System.Drawing.Size(100, 17);
            this.scheduleTuesday.TabIndex = 2;
            this.scheduleTuesday.Text = "Dienstag";
            this.scheduleTuesday.UseVisualStyleBackColor = true;
            // 
            // scheduleWednesday
            // 
            this.scheduleWednesday.AutoSize = true;
            this.scheduleWednesday.Location = new System.Drawing.Point(9, 69);
            this.scheduleWednesday.Name = "scheduleWednesday";
            this.scheduleWednesday.Size = new System.Drawing.Size(100, 17);
            this.scheduleWednesday.TabIndex = 3;
            this.scheduleWednesday.Text = "Mittwoch";
            this.scheduleWednesday.UseVisualStyleBackColor = true;
            // 
            // scheduleThursday
            // 
            this.scheduleThursday.AutoSize = true;
            this.scheduleThursday.Location = new System.Drawing.Point(9, 94);
            this.scheduleThursday.Name = "scheduleThursday";
            this.scheduleThursday.Size = new System.Drawing.Size(100, 17);
            this.scheduleThursday.TabIndex = 4;
            this.scheduleThursday.Text = "Donnerstag";
            this.scheduleThursday.UseVisualStyleBackColor = true;
            // 
            // scheduleFriday
            // 
            this.scheduleFriday.AutoSize = true;
            this.scheduleFriday.Location = new System.Drawing.Point(9, 119);
            this.scheduleFriday.Name = "scheduleFriday";
            this.scheduleFriday.Size = new System.Drawing.Size(100, 17);
            this.scheduleFriday.TabIndex = 5;
            this.scheduleFriday.Text = "Freitag";
            this.scheduleFriday.UseVisualStyleBackColor = true;
            // 
            // scheduleSaturday
            // 
            this.scheduleSaturday.AutoSize = true;
            this.scheduleSaturday.Location = new System.Drawing.Point(9, 144);
            this.scheduleSaturday.Name = "scheduleSaturday";
            this.scheduleSaturday.Size = new System.Drawing.Size(100, 17);
            this.scheduleSaturday.TabIndex = 6;
            this.scheduleSaturday.Text = "Samstag";
            this.scheduleSaturday.UseVisualStyleBackColor = true;
            // 
            // scheduleSunday
            // 
            this.scheduleSunday.AutoSize = true;
            this.scheduleSunday.Location = new System.Drawing.Point(9, 169);
            this.scheduleSunday.Name = "scheduleSunday";
            this.scheduleSunday.Size = new System.Drawing.Size(100, 17);
            this.scheduleSunday.TabIndex = 7;
            this.scheduleSunday.Text = "Sonntag";
            this.scheduleSunday.UseVisualStyleBackColor = true;
            // 
            // timeGroupBox
            // 
            this.timeGroupBox.Location = new System.Drawing.Point(12, 216);
            this.timeGroupBox.Name = "timeGroupBox";
            this.timeGroupBox.Size = new System.Drawing.Size(402, 55);
            this.timeGroupBox.TabIndex = 2;
            this.timeGroupBox.Text = "Uhrzeit";
            // 
            // scheduleTimeLabel
            // 
            this.scheduleTimeLabel.AutoSize = true;
            this.scheduleTimeLabel.Location = new System.Drawing.Point(6, 22);
            this.scheduleTimeLabel.Name = "scheduleTimeLabel";
            this.scheduleTimeLabel.Size = new System.Drawing.Size(100, 13);
            this.scheduleTimeLabel.TabIndex = 1;
            this.scheduleTimeLabel.Text = "Startzeit";
            // 
            // scheduleTime
            // 
            this.scheduleTime.Location = new System.Drawing.Point(114, 19);
            this.scheduleTime.Name = "scheduleTime";
            this.scheduleTime.Size = new System.Drawing.Size(80, 20);
            this.scheduleTime.TabIndex = 2;
            this.scheduleTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.scheduleTime.CustomFormat = "HH:mm";
            this.scheduleTime.ShowUpDown = true;
            // 
            // weekdaysGroupBox children
            // 
            this.weekdaysGroupBox.Controls.Add(this.scheduleMonday);
            this.weekdaysGroupBox.Controls.Add(this.scheduleTuesday);
            this.weekdaysGroupBox.Controls.Add(this.scheduleWednesday);
            this.weekdaysGroupBox.Controls.Add(this.scheduleThursday);
            this.weekdaysGroupBox.Controls.Add(this.scheduleFriday);
            this.weekdaysGroupBox.Controls.Add(this.scheduleSaturday);
            this.weekdaysGroupBox.Controls.Add(this.scheduleSunday);
            // 
            // timeGroupBox children
            // 
            this.timeGroupBox.Controls.Add(this.scheduleTimeLabel);
            this.timeGroupBox.Controls.Add(this.scheduleTime);
            // 
            // schedule
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(432, 441);
            this.Controls.Add(this.weekdaysGroupBox);
            this.Controls.Add(this.timeGroupBox);
            this.Name = "schedule";
            this.Text = "schedule";
            this.weekdaysGroupBox.ResumeLayout(false);
            this.weekdaysGroupBox.PerformLayout();
            this.timeGroupBox.ResumeLayout(false);
            this.timeGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
