namespace PRILEDOR.TerminalSerie
{
    partial class Form2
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnCancel = new System.Windows.Forms.Button();
            this.txtCommand1 = new System.Windows.Forms.TextBox();
            this.txtCommand2 = new System.Windows.Forms.TextBox();
            this.txtCommand3 = new System.Windows.Forms.TextBox();
            this.txtCommand4 = new System.Windows.Forms.TextBox();
            this.txtCommand5 = new System.Windows.Forms.TextBox();
            this.txtCommand6 = new System.Windows.Forms.TextBox();
            this.txtCommand7 = new System.Windows.Forms.TextBox();
            this.txtCommand8 = new System.Windows.Forms.TextBox();
            this.txtCommand9 = new System.Windows.Forms.TextBox();
            this.txtCommand10 = new System.Windows.Forms.TextBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.txtCommand1Desc = new System.Windows.Forms.TextBox();
            this.txtCommand10Desc = new System.Windows.Forms.TextBox();
            this.txtCommand9Desc = new System.Windows.Forms.TextBox();
            this.txtCommand8Desc = new System.Windows.Forms.TextBox();
            this.txtCommand7Desc = new System.Windows.Forms.TextBox();
            this.txtCommand6Desc = new System.Windows.Forms.TextBox();
            this.txtCommand5Desc = new System.Windows.Forms.TextBox();
            this.txtCommand4Desc = new System.Windows.Forms.TextBox();
            this.txtCommand3Desc = new System.Windows.Forms.TextBox();
            this.txtCommand2Desc = new System.Windows.Forms.TextBox();
            this.cboType1 = new System.Windows.Forms.ComboBox();
            this.cboType2 = new System.Windows.Forms.ComboBox();
            this.cboType3 = new System.Windows.Forms.ComboBox();
            this.cboType4 = new System.Windows.Forms.ComboBox();
            this.cboType5 = new System.Windows.Forms.ComboBox();
            this.cboType6 = new System.Windows.Forms.ComboBox();
            this.cboType7 = new System.Windows.Forms.ComboBox();
            this.cboType8 = new System.Windows.Forms.ComboBox();
            this.cboType9 = new System.Windows.Forms.ComboBox();
            this.cboType10 = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(765, 266);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 22;
            this.btnCancel.Text = "Cancelar";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // txtCommand1
            // 
            this.txtCommand1.Location = new System.Drawing.Point(294, 6);
            this.txtCommand1.Name = "txtCommand1";
            this.txtCommand1.Size = new System.Drawing.Size(545, 20);
            this.txtCommand1.TabIndex = 2;
            this.txtCommand1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCommand1_KeyPress);
            // 
            // txtCommand2
            // 
            this.txtCommand2.Location = new System.Drawing.Point(294, 32);
            this.txtCommand2.Name = "txtCommand2";
            this.txtCommand2.Size = new System.Drawing.Size(545, 20);
            this.txtCommand2.TabIndex = 4;
            this.txtCommand2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCommand2_KeyPress);
            // 
            // txtCommand3
            // 
            this.txtCommand3.Location = new System.Drawing.Point(294, 58);
            this.txtCommand3.Name = "txtCommand3";
            this.txtCommand3.Size = new System.Drawing.Size(545, 20);
            this.txtCommand3.TabIndex = 6;
            this.txtCommand3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCommand3_KeyPress);
            // 
            // txtCommand4
            // 
            this.txtCommand4.Location = new System.Drawing.Point(294, 84);
            this.txtCommand4.Name = "txtCommand4";
            this.txtCommand4.Size = new System.Drawing.Size(545, 20);
            this.txtCommand4.TabIndex = 8;
            this.txtCommand4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCommand4_KeyPress);
            // 
            // txtCommand5
            // 
            this.txtCommand5.Location = new System.Drawing.Point(294, 110);
            this.txtCommand5.Name = "txtCommand5";
            this.txtCommand5.Size = new System.Drawing.Size(545, 20);
            this.txtCommand5.TabIndex = 10;
            this.txtCommand5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCommand5_KeyPress);
            // 
            // txtCommand6
            // 
            this.txtCommand6.Location = new System.Drawing.Point(294, 136);
            this.txtCommand6.Name = "txtCommand6";
            this.txtCommand6.Size = new System.Drawing.Size(545, 20);
            this.txtCommand6.TabIndex = 12;
            this.txtCommand6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCommand6_KeyPress);
            // 
            // txtCommand7
            // 
            this.txtCommand7.Location = new System.Drawing.Point(294, 162);
            this.txtCommand7.Name = "txtCommand7";
            this.txtCommand7.Size = new System.Drawing.Size(545, 20);
            this.txtCommand7.TabIndex = 14;
            this.txtCommand7.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCommand7_KeyPress);
            // 
            // txtCommand8
            // 
            this.txtCommand8.Location = new System.Drawing.Point(294, 188);
            this.txtCommand8.Name = "txtCommand8";
            this.txtCommand8.Size = new System.Drawing.Size(545, 20);
            this.txtCommand8.TabIndex = 16;
            this.txtCommand8.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCommand8_KeyPress);
            // 
            // txtCommand9
            // 
            this.txtCommand9.Location = new System.Drawing.Point(294, 214);
            this.txtCommand9.Name = "txtCommand9";
            this.txtCommand9.Size = new System.Drawing.Size(545, 20);
            this.txtCommand9.TabIndex = 18;
            this.txtCommand9.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCommand9_KeyPress);
            // 
            // txtCommand10
            // 
            this.txtCommand10.Location = new System.Drawing.Point(294, 240);
            this.txtCommand10.Name = "txtCommand10";
            this.txtCommand10.Size = new System.Drawing.Size(545, 20);
            this.txtCommand10.TabIndex = 20;
            this.txtCommand10.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCommand10_KeyPress);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(684, 266);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 21;
            this.btnSave.Text = "Guardar";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // txtCommand1Desc
            // 
            this.txtCommand1Desc.Location = new System.Drawing.Point(12, 6);
            this.txtCommand1Desc.Name = "txtCommand1Desc";
            this.txtCommand1Desc.Size = new System.Drawing.Size(149, 20);
            this.txtCommand1Desc.TabIndex = 1;
            // 
            // txtCommand10Desc
            // 
            this.txtCommand10Desc.Location = new System.Drawing.Point(12, 240);
            this.txtCommand10Desc.Name = "txtCommand10Desc";
            this.txtCommand10Desc.Size = new System.Drawing.Size(149, 20);
            this.txtCommand10Desc.TabIndex = 19;
            // 
            // txtCommand9Desc
            // 
            this.txtCommand9Desc.Location = new System.Drawing.Point(12, 214);
            this.txtCommand9Desc.Name = "txtCommand9Desc";
            this.txtCommand9Desc.Size = new System.Drawing.Size(149, 20);
            this.txtCommand9Desc.TabIndex = 17;
            // 
            // txtCommand8Desc
            // 
            this.txtCommand8Desc.Location = new System.Drawing.Point(12, 188);
            this.txtCommand8Desc.Name = "txtCommand8Desc";
            this.txtCommand8Desc.Size = new System.Drawing.Size(149, 20);
            this.txtCommand8Desc.TabIndex = 15;
            // 
            // txtCommand7Desc
            // 
            this.txtCommand7Desc.Location = new System.Drawing.Point(12, 162);
            this.txtCommand7Desc.Name = "txtCommand7Desc";
            this.txtCommand7Desc.Size = new System.Drawing.Size(149, 20);
            this.txtCommand7Desc.TabIndex = 13;
            // 
            // txtCommand6Desc
            // 
            this.txtCommand6Desc.Location = new System.Drawing.Point(12, 136);
            this.txtCommand6Desc.Name = "txtCommand6Desc";
            this.txtCommand6Desc.Size = new System.Drawing.Size(149, 20);
            this.txtCommand6Desc.TabIndex = 11;
            // 
            // txtCommand5Desc
            // 
            this.txtCommand5Desc.Location = new System.Drawing.Point(12, 110);
            this.txtCommand5Desc.Name = "txtCommand5Desc";
            this.txtCommand5Desc.Size = new System.Drawing.Size(149, 20);
            this.txtCommand5Desc.TabIndex = 9;
            // 
            // txtCommand4Desc
            // 
            this.txtCommand4Desc.Location = new System.Drawing.Point(12, 84);
            this.txtCommand4Desc.Name = "txtCommand4Desc";
            this.txtCommand4Desc.Size = new System.Drawing.Size(149, 20);
            this.txtCommand4Desc.TabIndex = 7;
            // 
            // txtCommand3Desc
            // 
            this.txtCommand3Desc.Location = new System.Drawing.Point(12, 58);
            this.txtCommand3Desc.Name = "txtCommand3Desc";
            this.txtCommand3Desc.Size = new System.Drawing.Size(149, 20);
            this.txtCommand3Desc.TabIndex = 5;
            // 
            // txtCommand2Desc
            // 
            this.txtCommand2Desc.Location = new System.Drawing.Point(12, 32);
            this.txtCommand2Desc.Name = "txtCommand2Desc";
            this.txtCommand2Desc.Size = new System.Drawing.Size(149, 20);
            this.txtCommand2Desc.TabIndex = 3;
            // 
            // cboType1
            // 
            this.cboType1.FormattingEnabled = true;
            this.cboType1.Items.AddRange(new object[] {
            "ASCII",
            "Binario",
            "Decimal",
            "Hexadecimal"});
            this.cboType1.Location = new System.Drawing.Point(167, 5);
            this.cboType1.Name = "cboType1";
            this.cboType1.Size = new System.Drawing.Size(121, 21);
            this.cboType1.TabIndex = 23;
            // 
            // cboType2
            // 
            this.cboType2.FormattingEnabled = true;
            this.cboType2.Items.AddRange(new object[] {
            "ASCII",
            "Binario",
            "Decimal",
            "Hexadecimal"});
            this.cboType2.Location = new System.Drawing.Point(167, 32);
            this.cboType2.Name = "cboType2";
            this.cboType2.Size = new System.Drawing.Size(121, 21);
            this.cboType2.TabIndex = 24;
            // 
            // cboType3
            // 
            this.cboType3.FormattingEnabled = true;
            this.cboType3.Items.AddRange(new object[] {
            "ASCII",
            "Binario",
            "Decimal",
            "Hexadecimal"});
            this.cboType3.Location = new System.Drawing.Point(167, 57);
            this.cboType3.Name = "cboType3";
            this.cboType3.Size = new System.Drawing.Size(121, 21);
            this.cboType3.TabIndex = 25;
            // 
            // cboType4
            // 
            this.cboType4.FormattingEnabled = true;
            this.cboType4.Items.AddRange(new object[] {
            "ASCII",
            "Binario",
            "Decimal",
            "Hexadecimal"});
            this.cboType4.Location = new System.Drawing.Point(167, 83);
            this.cboType4.Name = "cboType4";
            this.cboType4.Size = new System.Drawing.Size(121, 21);
            this.cboType4.TabIndex = 26;
            // 
            // cboType5
            // 
            this.cboType5.FormattingEnabled = true;
            this.cboType5.Items.AddRange(new object[] {
            "ASCII",
            "Binario",
            "Decimal",
            "Hexadecimal"});
            this.cboType5.Location = new System.Drawing.Point(167, 110);
            this.cboType5.Name = "cboType5";
            this.cboType5.Size = new System.Drawing.Size(121, 21);
            this.cboType5.TabIndex = 27;
            // 
            // cboType6
            // 
            this.cboType6.FormattingEnabled = true;
            this.cboType6.Items.AddRange(new object[] {
            "ASCII",
            "Binario",
            "Decimal",
            "Hexadecimal"});
            this.cboType6.Location = new System.Drawing.Point(167, 136);
            this.cboType6.Name = "cboType6";
            this.cboType6.Size = new System.Drawing.Size(121, 21);
            this.cboType6.TabIndex = 28;
            // 
            // cboType7
            // 
            this.cboType7.FormattingEnabled = true;
            this.cboType7.Items.AddRange(new object[] {
            "ASCII",
            "Binario",
            "Decimal",
            "Hexadecimal"});
            this.cboType7.Location = new System.Drawing.Point(167, 163);
            this.cboType7.Name = "cboType7";
            this.cboType7.Size = new System.Drawing.Size(121, 21);
            this.cboType7.TabIndex = 29;
            // 
            // cboType8
            // 
            this.cboType8.FormattingEnabled = true;
            this.cboType8.Items.AddRange(new object[] {
            "ASCII",
            "Binario",
            "Decimal",
            "Hexadecimal"});
            this.cboType8.Location = new System.Drawing.Point(167, 188);
            this.cboType8.Name = "cboType8";
            this.cboType8.Size = new System.Drawing.Size(121, 21);
            this.cboType8.TabIndex = 30;
            // 
            // cboType9
            // 
            this.cboType9.FormattingEnabled = true;
            this.cboType9.Items.AddRange(new object[] {
            "ASCII",
            "Binario",
            "Decimal",
            "Hexadecimal"});
            this.cboType9.Location = new System.Drawing.Point(167, 214);
            this.cboType9.Name = "cboType9";
            this.cboType9.Size = new System.Drawing.Size(121, 21);
            this.cboType9.TabIndex = 31;
            // 
            // cboType10
            // 
            this.cboType10.FormattingEnabled = true;
            this.cboType10.Items.AddRange(new object[] {
            "ASCII",
            "Binario",
            "Decimal",
            "Hexadecimal"});
            this.cboType10.Location = new System.Drawing.Point(167, 240);
            this.cboType10.Name = "cboType10";
            this.cboType10.Size = new System.Drawing.Size(121, 21);
            this.cboType10.TabIndex = 32;
            // 
            // Form2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(857, 298);
            this.Controls.Add(this.cboType10);
            this.Controls.Add(this.cboType9);
            this.Controls.Add(this.cboType8);
            this.Controls.Add(this.cboType7);
            this.Controls.Add(this.cboType6);
            this.Controls.Add(this.cboType5);
            this.Controls.Add(this.cboType4);
            this.Controls.Add(this.cboType3);
            this.Controls.Add(this.cboType2);
            this.Controls.Add(this.cboType1);
            this.Controls.Add(this.txtCommand2Desc);
            this.Controls.Add(this.txtCommand3Desc);
            this.Controls.Add(this.txtCommand4Desc);
            this.Controls.Add(this.txtCommand5Desc);
            this.Controls.Add(this.txtCommand6Desc);
            this.Controls.Add(this.txtCommand7Desc);
            this.Controls.Add(this.txtCommand8Desc);
            this.Controls.Add(this.txtCommand9Desc);
            this.Controls.Add(this.txtCommand10Desc);
            this.Controls.Add(this.txtCommand1Desc);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.txtCommand10);
            this.Controls.Add(this.txtCommand9);
            this.Controls.Add(this.txtCommand8);
            this.Controls.Add(this.txtCommand7);
            this.Controls.Add(this.txtCommand6);
            this.Controls.Add(this.txtCommand5);
            this.Controls.Add(this.txtCommand4);
            this.Controls.Add(this.txtCommand3);
            this.Controls.Add(this.txtCommand2);
            this.Controls.Add(this.txtCommand1);
            this.Controls.Add(this.btnCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form2";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Configuración de Comandos";
            this.Load += new System.EventHandler(this.Form2_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TextBox txtCommand1;
        private System.Windows.Forms.TextBox txtCommand2;
        private System.Windows.Forms.TextBox txtCommand3;
        private System.Windows.Forms.TextBox txtCommand4;
        private System.Windows.Forms.TextBox txtCommand5;
        private System.Windows.Forms.TextBox txtCommand6;
        private System.Windows.Forms.TextBox txtCommand7;
        private System.Windows.Forms.TextBox txtCommand8;
        private System.Windows.Forms.TextBox txtCommand9;
        private System.Windows.Forms.TextBox txtCommand10;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.TextBox txtCommand1Desc;
        private System.Windows.Forms.TextBox txtCommand10Desc;
        private System.Windows.Forms.TextBox txtCommand9Desc;
        private System.Windows.Forms.TextBox txtCommand8Desc;
        private System.Windows.Forms.TextBox txtCommand7Desc;
        private System.Windows.Forms.TextBox txtCommand6Desc;
        private System.Windows.Forms.TextBox txtCommand5Desc;
        private System.Windows.Forms.TextBox txtCommand4Desc;
        private System.Windows.Forms.TextBox txtCommand3Desc;
        private System.Windows.Forms.TextBox txtCommand2Desc;
        private System.Windows.Forms.ComboBox cboType1;
        private System.Windows.Forms.ComboBox cboType2;
        private System.Windows.Forms.ComboBox cboType3;
        private System.Windows.Forms.ComboBox cboType4;
        private System.Windows.Forms.ComboBox cboType5;
        private System.Windows.Forms.ComboBox cboType6;
        private System.Windows.Forms.ComboBox cboType7;
        private System.Windows.Forms.ComboBox cboType8;
        private System.Windows.Forms.ComboBox cboType9;
        private System.Windows.Forms.ComboBox cboType10;
    }
}
