namespace EPConsole
{
    partial class OptionsForm
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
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
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionsForm));
            this.AutoVerifyCheckBox = new System.Windows.Forms.CheckBox();
            this.AutoProgCheckBox = new System.Windows.Forms.CheckBox();
            this.CancelButton = new System.Windows.Forms.Button();
            this.OKButton = new System.Windows.Forms.Button();
            this.AutoStartConsoleCheckBox = new System.Windows.Forms.CheckBox();
            this.Options_tabControl = new System.Windows.Forms.TabControl();
            this.Auto_tabPage = new System.Windows.Forms.TabPage();
            this.AutoClearConsolecheckBox = new System.Windows.Forms.CheckBox();
            this.Display_tabPage = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.show_operationtime = new System.Windows.Forms.CheckBox();
            this.showtime_checkBox = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.showrx_checkBox = new System.Windows.Forms.CheckBox();
            this.saverx_checkBox = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.showtx_checkBox = new System.Windows.Forms.CheckBox();
            this.savetx_checkBox = new System.Windows.Forms.CheckBox();
            this.fond_color_tabPage = new System.Windows.Forms.TabPage();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.BGColorBox = new System.Windows.Forms.PictureBox();
            this.Time_GroupBox = new System.Windows.Forms.GroupBox();
            this.TimeFontlabel = new System.Windows.Forms.Label();
            this.TxDisplay_groupBox = new System.Windows.Forms.GroupBox();
            this.TxFontlabel = new System.Windows.Forms.Label();
            this.RxDisplay_groupBox = new System.Windows.Forms.GroupBox();
            this.RxFontlabel = new System.Windows.Forms.Label();
            this.fontDialog = new System.Windows.Forms.FontDialog();
            this.DefaultButton = new System.Windows.Forms.Button();
            this.colorDialog = new System.Windows.Forms.ColorDialog();
            this.Options_tabControl.SuspendLayout();
            this.Auto_tabPage.SuspendLayout();
            this.Display_tabPage.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.fond_color_tabPage.SuspendLayout();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BGColorBox)).BeginInit();
            this.Time_GroupBox.SuspendLayout();
            this.TxDisplay_groupBox.SuspendLayout();
            this.RxDisplay_groupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // AutoVerifyCheckBox
            // 
            this.AutoVerifyCheckBox.AutoSize = true;
            this.AutoVerifyCheckBox.Checked = true;
            this.AutoVerifyCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.AutoVerifyCheckBox.Font = new System.Drawing.Font("Batang", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AutoVerifyCheckBox.Location = new System.Drawing.Point(23, 32);
            this.AutoVerifyCheckBox.Name = "AutoVerifyCheckBox";
            this.AutoVerifyCheckBox.Size = new System.Drawing.Size(225, 19);
            this.AutoVerifyCheckBox.TabIndex = 0;
            this.AutoVerifyCheckBox.Text = "Auto verify while programming";
            this.AutoVerifyCheckBox.UseVisualStyleBackColor = true;
            this.AutoVerifyCheckBox.CheckedChanged += new System.EventHandler(this.AutoVerifyCheckBox_CheckedChanged);
            // 
            // AutoProgCheckBox
            // 
            this.AutoProgCheckBox.AutoSize = true;
            this.AutoProgCheckBox.Font = new System.Drawing.Font("Batang", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AutoProgCheckBox.Location = new System.Drawing.Point(23, 76);
            this.AutoProgCheckBox.Name = "AutoProgCheckBox";
            this.AutoProgCheckBox.Size = new System.Drawing.Size(272, 19);
            this.AutoProgCheckBox.TabIndex = 0;
            this.AutoProgCheckBox.Text = "Auto program after entering ICP mode";
            this.AutoProgCheckBox.UseVisualStyleBackColor = true;
            this.AutoProgCheckBox.CheckedChanged += new System.EventHandler(this.AutoProgCheckBox_CheckedChanged);
            // 
            // CancelButton
            // 
            this.CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelButton.Location = new System.Drawing.Point(267, 365);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new System.Drawing.Size(87, 23);
            this.CancelButton.TabIndex = 1;
            this.CancelButton.Text = "Cancel";
            this.CancelButton.UseVisualStyleBackColor = true;
            this.CancelButton.Click += new System.EventHandler(this.CancelButton_Click_1);
            // 
            // OKButton
            // 
            this.OKButton.Location = new System.Drawing.Point(368, 365);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(87, 23);
            this.OKButton.TabIndex = 1;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // AutoStartConsoleCheckBox
            // 
            this.AutoStartConsoleCheckBox.AutoSize = true;
            this.AutoStartConsoleCheckBox.Font = new System.Drawing.Font("Batang", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AutoStartConsoleCheckBox.Location = new System.Drawing.Point(23, 120);
            this.AutoStartConsoleCheckBox.Name = "AutoStartConsoleCheckBox";
            this.AutoStartConsoleCheckBox.Size = new System.Drawing.Size(270, 19);
            this.AutoStartConsoleCheckBox.TabIndex = 0;
            this.AutoStartConsoleCheckBox.Text = "Auto start console after programming ";
            this.AutoStartConsoleCheckBox.UseVisualStyleBackColor = true;
            this.AutoStartConsoleCheckBox.CheckedChanged += new System.EventHandler(this.AutoStartConsoleCheckBox_CheckedChanged);
            // 
            // Options_tabControl
            // 
            this.Options_tabControl.Controls.Add(this.Auto_tabPage);
            this.Options_tabControl.Controls.Add(this.Display_tabPage);
            this.Options_tabControl.Controls.Add(this.fond_color_tabPage);
            this.Options_tabControl.Font = new System.Drawing.Font("Batang", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Options_tabControl.Location = new System.Drawing.Point(28, 28);
            this.Options_tabControl.Name = "Options_tabControl";
            this.Options_tabControl.Padding = new System.Drawing.Point(0, 0);
            this.Options_tabControl.SelectedIndex = 0;
            this.Options_tabControl.Size = new System.Drawing.Size(552, 331);
            this.Options_tabControl.TabIndex = 2;
            // 
            // Auto_tabPage
            // 
            this.Auto_tabPage.BackColor = System.Drawing.Color.Transparent;
            this.Auto_tabPage.Controls.Add(this.AutoVerifyCheckBox);
            this.Auto_tabPage.Controls.Add(this.AutoProgCheckBox);
            this.Auto_tabPage.Controls.Add(this.AutoClearConsolecheckBox);
            this.Auto_tabPage.Controls.Add(this.AutoStartConsoleCheckBox);
            this.Auto_tabPage.Location = new System.Drawing.Point(4, 25);
            this.Auto_tabPage.Name = "Auto_tabPage";
            this.Auto_tabPage.Padding = new System.Windows.Forms.Padding(3);
            this.Auto_tabPage.Size = new System.Drawing.Size(544, 302);
            this.Auto_tabPage.TabIndex = 0;
            this.Auto_tabPage.Text = "Auto";
            this.Auto_tabPage.UseVisualStyleBackColor = true;
            // 
            // AutoClearConsolecheckBox
            // 
            this.AutoClearConsolecheckBox.AutoSize = true;
            this.AutoClearConsolecheckBox.Font = new System.Drawing.Font("Batang", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AutoClearConsolecheckBox.Location = new System.Drawing.Point(23, 164);
            this.AutoClearConsolecheckBox.Name = "AutoClearConsolecheckBox";
            this.AutoClearConsolecheckBox.Size = new System.Drawing.Size(237, 19);
            this.AutoClearConsolecheckBox.TabIndex = 0;
            this.AutoClearConsolecheckBox.Text = "Auto clear console after starting ";
            this.AutoClearConsolecheckBox.UseVisualStyleBackColor = true;
            this.AutoClearConsolecheckBox.CheckedChanged += new System.EventHandler(this.AutoClearConsoleCheckBox_CheckedChanged);
            // 
            // Display_tabPage
            // 
            this.Display_tabPage.BackColor = System.Drawing.Color.Transparent;
            this.Display_tabPage.Controls.Add(this.groupBox1);
            this.Display_tabPage.Controls.Add(this.groupBox2);
            this.Display_tabPage.Controls.Add(this.groupBox3);
            this.Display_tabPage.Location = new System.Drawing.Point(4, 25);
            this.Display_tabPage.Margin = new System.Windows.Forms.Padding(0);
            this.Display_tabPage.Name = "Display_tabPage";
            this.Display_tabPage.Size = new System.Drawing.Size(544, 302);
            this.Display_tabPage.TabIndex = 1;
            this.Display_tabPage.Text = "Display";
            this.Display_tabPage.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.show_operationtime);
            this.groupBox1.Controls.Add(this.showtime_checkBox);
            this.groupBox1.Location = new System.Drawing.Point(19, 195);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(507, 75);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Time Stamp";
            // 
            // show_operationtime
            // 
            this.show_operationtime.AutoSize = true;
            this.show_operationtime.Checked = true;
            this.show_operationtime.CheckState = System.Windows.Forms.CheckState.Checked;
            this.show_operationtime.Font = new System.Drawing.Font("Batang", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.show_operationtime.Location = new System.Drawing.Point(240, 37);
            this.show_operationtime.Name = "show_operationtime";
            this.show_operationtime.Size = new System.Drawing.Size(222, 19);
            this.show_operationtime.TabIndex = 2;
            this.show_operationtime.Text = "Display Operation Time Stamp";
            this.show_operationtime.UseVisualStyleBackColor = true;
            this.show_operationtime.CheckedChanged += new System.EventHandler(this.showoperationtime_checkBox_CheckedChanged);
            // 
            // showtime_checkBox
            // 
            this.showtime_checkBox.AutoSize = true;
            this.showtime_checkBox.Font = new System.Drawing.Font("Batang", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.showtime_checkBox.Location = new System.Drawing.Point(36, 37);
            this.showtime_checkBox.Name = "showtime_checkBox";
            this.showtime_checkBox.Size = new System.Drawing.Size(201, 19);
            this.showtime_checkBox.TabIndex = 2;
            this.showtime_checkBox.Text = "Display RX/TX Time Stamp";
            this.showtime_checkBox.UseVisualStyleBackColor = true;
            this.showtime_checkBox.CheckedChanged += new System.EventHandler(this.showtime_checkBox_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.showrx_checkBox);
            this.groupBox2.Controls.Add(this.saverx_checkBox);
            this.groupBox2.Font = new System.Drawing.Font("Batang", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox2.Location = new System.Drawing.Point(19, 21);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(507, 75);
            this.groupBox2.TabIndex = 5;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Receive";
            // 
            // showrx_checkBox
            // 
            this.showrx_checkBox.AutoSize = true;
            this.showrx_checkBox.Checked = true;
            this.showrx_checkBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.showrx_checkBox.Font = new System.Drawing.Font("Batang", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.showrx_checkBox.Location = new System.Drawing.Point(36, 37);
            this.showrx_checkBox.Name = "showrx_checkBox";
            this.showrx_checkBox.Size = new System.Drawing.Size(173, 19);
            this.showrx_checkBox.TabIndex = 2;
            this.showrx_checkBox.Text = "Display Receiving Data";
            this.showrx_checkBox.UseVisualStyleBackColor = true;
            this.showrx_checkBox.CheckedChanged += new System.EventHandler(this.showrx_checkBox_CheckedChanged);
            // 
            // saverx_checkBox
            // 
            this.saverx_checkBox.AutoSize = true;
            this.saverx_checkBox.Checked = true;
            this.saverx_checkBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.saverx_checkBox.Font = new System.Drawing.Font("Batang", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.saverx_checkBox.Location = new System.Drawing.Point(240, 37);
            this.saverx_checkBox.Name = "saverx_checkBox";
            this.saverx_checkBox.Size = new System.Drawing.Size(159, 19);
            this.saverx_checkBox.TabIndex = 2;
            this.saverx_checkBox.Text = "Save Receiving Data";
            this.saverx_checkBox.UseVisualStyleBackColor = true;
            this.saverx_checkBox.CheckedChanged += new System.EventHandler(this.saverx_checkBox_CheckedChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.showtx_checkBox);
            this.groupBox3.Controls.Add(this.savetx_checkBox);
            this.groupBox3.Font = new System.Drawing.Font("Batang", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox3.Location = new System.Drawing.Point(19, 108);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(507, 75);
            this.groupBox3.TabIndex = 4;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Transmit";
            // 
            // showtx_checkBox
            // 
            this.showtx_checkBox.AutoSize = true;
            this.showtx_checkBox.Font = new System.Drawing.Font("Batang", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.showtx_checkBox.Location = new System.Drawing.Point(36, 34);
            this.showtx_checkBox.Name = "showtx_checkBox";
            this.showtx_checkBox.Size = new System.Drawing.Size(189, 19);
            this.showtx_checkBox.TabIndex = 2;
            this.showtx_checkBox.Text = "Display Transmitting Data";
            this.showtx_checkBox.UseVisualStyleBackColor = true;
            this.showtx_checkBox.CheckedChanged += new System.EventHandler(this.showtx_checkBox_CheckedChanged);
            // 
            // savetx_checkBox
            // 
            this.savetx_checkBox.AutoSize = true;
            this.savetx_checkBox.Enabled = false;
            this.savetx_checkBox.Font = new System.Drawing.Font("Batang", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.savetx_checkBox.Location = new System.Drawing.Point(240, 34);
            this.savetx_checkBox.Name = "savetx_checkBox";
            this.savetx_checkBox.Size = new System.Drawing.Size(175, 19);
            this.savetx_checkBox.TabIndex = 2;
            this.savetx_checkBox.Text = "Save Transmitting Data";
            this.savetx_checkBox.UseVisualStyleBackColor = true;
            this.savetx_checkBox.CheckedChanged += new System.EventHandler(this.savetx_checkBox_CheckedChanged);
            // 
            // fond_color_tabPage
            // 
            this.fond_color_tabPage.Controls.Add(this.groupBox4);
            this.fond_color_tabPage.Controls.Add(this.Time_GroupBox);
            this.fond_color_tabPage.Controls.Add(this.TxDisplay_groupBox);
            this.fond_color_tabPage.Controls.Add(this.RxDisplay_groupBox);
            this.fond_color_tabPage.Location = new System.Drawing.Point(4, 25);
            this.fond_color_tabPage.Name = "fond_color_tabPage";
            this.fond_color_tabPage.Padding = new System.Windows.Forms.Padding(3);
            this.fond_color_tabPage.Size = new System.Drawing.Size(544, 302);
            this.fond_color_tabPage.TabIndex = 2;
            this.fond_color_tabPage.Text = "Font & Color";
            this.fond_color_tabPage.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.BGColorBox);
            this.groupBox4.Location = new System.Drawing.Point(15, 232);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(507, 45);
            this.groupBox4.TabIndex = 3;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Background";
            // 
            // BGColorBox
            // 
            this.BGColorBox.BackColor = System.Drawing.Color.White;
            this.BGColorBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.BGColorBox.Location = new System.Drawing.Point(21, 20);
            this.BGColorBox.Name = "BGColorBox";
            this.BGColorBox.Padding = new System.Windows.Forms.Padding(1);
            this.BGColorBox.Size = new System.Drawing.Size(22, 18);
            this.BGColorBox.TabIndex = 0;
            this.BGColorBox.TabStop = false;
            this.BGColorBox.Click += new System.EventHandler(this.BGColorBox_Click);
            // 
            // Time_GroupBox
            // 
            this.Time_GroupBox.Controls.Add(this.TimeFontlabel);
            this.Time_GroupBox.Location = new System.Drawing.Point(15, 158);
            this.Time_GroupBox.Name = "Time_GroupBox";
            this.Time_GroupBox.Size = new System.Drawing.Size(507, 60);
            this.Time_GroupBox.TabIndex = 3;
            this.Time_GroupBox.TabStop = false;
            this.Time_GroupBox.Text = "Time Tag";
            // 
            // TimeFontlabel
            // 
            this.TimeFontlabel.AutoSize = true;
            this.TimeFontlabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.TimeFontlabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.TimeFontlabel.Location = new System.Drawing.Point(19, 30);
            this.TimeFontlabel.Name = "TimeFontlabel";
            this.TimeFontlabel.Size = new System.Drawing.Size(97, 15);
            this.TimeFontlabel.TabIndex = 1;
            this.TimeFontlabel.Text = "TimeFontlabel";
            this.TimeFontlabel.Click += new System.EventHandler(this.TimeFontlabel_Click);
            // 
            // TxDisplay_groupBox
            // 
            this.TxDisplay_groupBox.Controls.Add(this.TxFontlabel);
            this.TxDisplay_groupBox.Font = new System.Drawing.Font("Batang", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TxDisplay_groupBox.Location = new System.Drawing.Point(15, 84);
            this.TxDisplay_groupBox.Name = "TxDisplay_groupBox";
            this.TxDisplay_groupBox.Size = new System.Drawing.Size(507, 60);
            this.TxDisplay_groupBox.TabIndex = 2;
            this.TxDisplay_groupBox.TabStop = false;
            this.TxDisplay_groupBox.Text = "Transmit";
            // 
            // TxFontlabel
            // 
            this.TxFontlabel.AutoSize = true;
            this.TxFontlabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.TxFontlabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.TxFontlabel.Location = new System.Drawing.Point(19, 31);
            this.TxFontlabel.Name = "TxFontlabel";
            this.TxFontlabel.Size = new System.Drawing.Size(82, 15);
            this.TxFontlabel.TabIndex = 1;
            this.TxFontlabel.Text = "TxFontlabel";
            this.TxFontlabel.Click += new System.EventHandler(this.TxFontlabel_Click);
            // 
            // RxDisplay_groupBox
            // 
            this.RxDisplay_groupBox.Controls.Add(this.RxFontlabel);
            this.RxDisplay_groupBox.Font = new System.Drawing.Font("Batang", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RxDisplay_groupBox.Location = new System.Drawing.Point(15, 20);
            this.RxDisplay_groupBox.Name = "RxDisplay_groupBox";
            this.RxDisplay_groupBox.Size = new System.Drawing.Size(507, 50);
            this.RxDisplay_groupBox.TabIndex = 1;
            this.RxDisplay_groupBox.TabStop = false;
            this.RxDisplay_groupBox.Text = "Receive";
            // 
            // RxFontlabel
            // 
            this.RxFontlabel.AutoSize = true;
            this.RxFontlabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.RxFontlabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.RxFontlabel.Location = new System.Drawing.Point(19, 26);
            this.RxFontlabel.Name = "RxFontlabel";
            this.RxFontlabel.Size = new System.Drawing.Size(82, 15);
            this.RxFontlabel.TabIndex = 1;
            this.RxFontlabel.Text = "RxFontlabel";
            this.RxFontlabel.Click += new System.EventHandler(this.RxFontlabel_Click);
            // 
            // fontDialog
            // 
            this.fontDialog.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.fontDialog.ShowColor = true;
            // 
            // DefaultButton
            // 
            this.DefaultButton.Location = new System.Drawing.Point(166, 365);
            this.DefaultButton.Name = "DefaultButton";
            this.DefaultButton.Size = new System.Drawing.Size(87, 23);
            this.DefaultButton.TabIndex = 1;
            this.DefaultButton.Text = "Default";
            this.DefaultButton.UseVisualStyleBackColor = true;
            this.DefaultButton.Click += new System.EventHandler(this.DefaultButton_Click);
            // 
            // colorDialog
            // 
            this.colorDialog.Color = System.Drawing.Color.White;
            // 
            // OptionsForm
            // 
            this.AcceptButton = this.OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(600, 404);
            this.Controls.Add(this.Options_tabControl);
            this.Controls.Add(this.DefaultButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.CancelButton);
            this.Font = new System.Drawing.Font("Batang", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionsForm";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Options";
            this.Options_tabControl.ResumeLayout(false);
            this.Auto_tabPage.ResumeLayout(false);
            this.Auto_tabPage.PerformLayout();
            this.Display_tabPage.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.fond_color_tabPage.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.BGColorBox)).EndInit();
            this.Time_GroupBox.ResumeLayout(false);
            this.Time_GroupBox.PerformLayout();
            this.TxDisplay_groupBox.ResumeLayout(false);
            this.TxDisplay_groupBox.PerformLayout();
            this.RxDisplay_groupBox.ResumeLayout(false);
            this.RxDisplay_groupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.CheckBox AutoVerifyCheckBox;
        private System.Windows.Forms.CheckBox AutoProgCheckBox;
        private new System.Windows.Forms.Button CancelButton;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.CheckBox AutoStartConsoleCheckBox;
        private System.Windows.Forms.TabControl Options_tabControl;
        private System.Windows.Forms.TabPage Auto_tabPage;
        private System.Windows.Forms.TabPage Display_tabPage;
        private System.Windows.Forms.FontDialog fontDialog;
        private System.Windows.Forms.Label RxFontlabel;
        private System.Windows.Forms.Label TxFontlabel;
        private System.Windows.Forms.CheckBox showrx_checkBox;
        private System.Windows.Forms.CheckBox showtx_checkBox;
        private System.Windows.Forms.CheckBox showtime_checkBox;
        private System.Windows.Forms.CheckBox savetx_checkBox;
        private System.Windows.Forms.CheckBox saverx_checkBox;
        private System.Windows.Forms.Button DefaultButton;
        private System.Windows.Forms.CheckBox AutoClearConsolecheckBox;
        private System.Windows.Forms.TabPage fond_color_tabPage;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.GroupBox Time_GroupBox;
        private System.Windows.Forms.Label TimeFontlabel;
        private System.Windows.Forms.GroupBox TxDisplay_groupBox;
        private System.Windows.Forms.GroupBox RxDisplay_groupBox;
        private System.Windows.Forms.PictureBox BGColorBox;
        private System.Windows.Forms.ColorDialog colorDialog;
        private System.Windows.Forms.CheckBox show_operationtime;
        private Options settings = new Options();

    }
}
