namespace Jade_C
{
    partial class RegisterForm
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( RegisterForm ) );
            this.AutoRefreshCmbBx = new System.Windows.Forms.ComboBox();
            this.AutoRefreshLbl = new System.Windows.Forms.Label();
            this.ReadRegBtn = new System.Windows.Forms.Button();
            this.RegDumpBtn = new System.Windows.Forms.Button();
            this.RegReloadTimer = new System.Windows.Forms.Timer( this.components );
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.tabPage6 = new System.Windows.Forms.TabPage();
            this.tabPage7 = new System.Windows.Forms.TabPage();
            this.HighlightDeltaChk = new System.Windows.Forms.CheckBox();
            this.dutDirectChkBx = new System.Windows.Forms.CheckBox();
            this.bitfieldGrpBox = new System.Windows.Forms.GroupBox();
            this.bfParse = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // AutoRefreshCmbBx
            // 
            this.AutoRefreshCmbBx.FormattingEnabled = true;
            this.AutoRefreshCmbBx.Items.AddRange( new object[] {
            "OFF",
            "1 Second",
            "2 Seconds",
            "5 Seconds"} );
            this.AutoRefreshCmbBx.Location = new System.Drawing.Point( 199, 445 );
            this.AutoRefreshCmbBx.Name = "AutoRefreshCmbBx";
            this.AutoRefreshCmbBx.Size = new System.Drawing.Size( 88, 21 );
            this.AutoRefreshCmbBx.TabIndex = 7;
            this.AutoRefreshCmbBx.Text = "OFF";
            this.AutoRefreshCmbBx.SelectedIndexChanged += new System.EventHandler( this.AutoRefreshCmbBx_SelectedIndexChanged );
            // 
            // AutoRefreshLbl
            // 
            this.AutoRefreshLbl.AutoSize = true;
            this.AutoRefreshLbl.Location = new System.Drawing.Point( 124, 448 );
            this.AutoRefreshLbl.Name = "AutoRefreshLbl";
            this.AutoRefreshLbl.Size = new System.Drawing.Size( 69, 13 );
            this.AutoRefreshLbl.TabIndex = 8;
            this.AutoRefreshLbl.Text = "Auto Refresh";
            // 
            // ReadRegBtn
            // 
            this.ReadRegBtn.Location = new System.Drawing.Point( 384, 444 );
            this.ReadRegBtn.Name = "ReadRegBtn";
            this.ReadRegBtn.Size = new System.Drawing.Size( 87, 23 );
            this.ReadRegBtn.TabIndex = 10;
            this.ReadRegBtn.Text = "Read All";
            this.ReadRegBtn.UseVisualStyleBackColor = true;
            this.ReadRegBtn.Click += new System.EventHandler( this.RegReloadTimer_Tick );
            // 
            // RegDumpBtn
            // 
            this.RegDumpBtn.Location = new System.Drawing.Point( 293, 444 );
            this.RegDumpBtn.Name = "RegDumpBtn";
            this.RegDumpBtn.Size = new System.Drawing.Size( 85, 23 );
            this.RegDumpBtn.TabIndex = 11;
            this.RegDumpBtn.Text = "Save All";
            this.RegDumpBtn.UseVisualStyleBackColor = true;
            this.RegDumpBtn.Click += new System.EventHandler( this.RegDumpBtn_Click );
            // 
            // RegReloadTimer
            // 
            this.RegReloadTimer.Tick += new System.EventHandler( this.RegReloadTimer_Tick );
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add( this.tabPage1 );
            this.tabControl1.Controls.Add( this.tabPage2 );
            this.tabControl1.Controls.Add( this.tabPage3 );
            this.tabControl1.Controls.Add( this.tabPage4 );
            this.tabControl1.Controls.Add( this.tabPage5 );
            this.tabControl1.Controls.Add( this.tabPage6 );
            this.tabControl1.Controls.Add( this.tabPage7 );
            this.tabControl1.Location = new System.Drawing.Point( 12, 12 );
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size( 701, 425 );
            this.tabControl1.TabIndex = 12;
            // 
            // tabPage1
            // 
            this.tabPage1.AutoScroll = true;
            this.tabPage1.Location = new System.Drawing.Point( 4, 22 );
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding( 3 );
            this.tabPage1.Size = new System.Drawing.Size( 693, 399 );
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Global";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.AutoScroll = true;
            this.tabPage2.Location = new System.Drawing.Point( 4, 22 );
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding( 3 );
            this.tabPage2.Size = new System.Drawing.Size( 693, 399 );
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Status";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // tabPage3
            // 
            this.tabPage3.AutoScroll = true;
            this.tabPage3.Location = new System.Drawing.Point( 4, 22 );
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding( 3 );
            this.tabPage3.Size = new System.Drawing.Size( 693, 399 );
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "APLL";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // tabPage4
            // 
            this.tabPage4.AutoScroll = true;
            this.tabPage4.Location = new System.Drawing.Point( 4, 22 );
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding( 3 );
            this.tabPage4.Size = new System.Drawing.Size( 693, 399 );
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "Outputs";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // tabPage5
            // 
            this.tabPage5.AutoScroll = true;
            this.tabPage5.Location = new System.Drawing.Point( 4, 22 );
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Padding = new System.Windows.Forms.Padding( 3 );
            this.tabPage5.Size = new System.Drawing.Size( 693, 399 );
            this.tabPage5.TabIndex = 4;
            this.tabPage5.Text = "Inputs";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // tabPage6
            // 
            this.tabPage6.AutoScroll = true;
            this.tabPage6.Location = new System.Drawing.Point( 4, 22 );
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.Padding = new System.Windows.Forms.Padding( 3 );
            this.tabPage6.Size = new System.Drawing.Size( 693, 399 );
            this.tabPage6.TabIndex = 5;
            this.tabPage6.Text = "DPLL";
            this.tabPage6.UseVisualStyleBackColor = true;
            // 
            // tabPage7
            // 
            this.tabPage7.AutoScroll = true;
            this.tabPage7.Location = new System.Drawing.Point( 4, 22 );
            this.tabPage7.Name = "tabPage7";
            this.tabPage7.Padding = new System.Windows.Forms.Padding( 3 );
            this.tabPage7.Size = new System.Drawing.Size( 693, 399 );
            this.tabPage7.TabIndex = 6;
            this.tabPage7.Text = "Test";
            this.tabPage7.UseVisualStyleBackColor = true;
            // 
            // HighlightDeltaChk
            // 
            this.HighlightDeltaChk.AutoSize = true;
            this.HighlightDeltaChk.Location = new System.Drawing.Point( 477, 439 );
            this.HighlightDeltaChk.Name = "HighlightDeltaChk";
            this.HighlightDeltaChk.Size = new System.Drawing.Size( 142, 17 );
            this.HighlightDeltaChk.TabIndex = 13;
            this.HighlightDeltaChk.Text = "Highlight Delta Registers";
            this.HighlightDeltaChk.UseVisualStyleBackColor = true;
            this.HighlightDeltaChk.CheckedChanged += new System.EventHandler( this.HighlightDeltaChk_CheckedChanged );
            // 
            // dutDirectChkBx
            // 
            this.dutDirectChkBx.AutoSize = true;
            this.dutDirectChkBx.Location = new System.Drawing.Point( 477, 457 );
            this.dutDirectChkBx.Name = "dutDirectChkBx";
            this.dutDirectChkBx.Size = new System.Drawing.Size( 139, 17 );
            this.dutDirectChkBx.TabIndex = 65000;
            this.dutDirectChkBx.Text = "Direct DUT Read/Write";
            this.dutDirectChkBx.UseVisualStyleBackColor = true;
            this.dutDirectChkBx.CheckedChanged += new System.EventHandler( this.dutDirectChkBx_CheckedChanged );
            this.dutDirectChkBx.KeyDown += new System.Windows.Forms.KeyEventHandler( this.dutDirectChkBx_KeyDown );
            // 
            // bitfieldGrpBox
            // 
            this.bitfieldGrpBox.Font = new System.Drawing.Font( "Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
            this.bitfieldGrpBox.Location = new System.Drawing.Point( 12, 473 );
            this.bitfieldGrpBox.Name = "bitfieldGrpBox";
            this.bitfieldGrpBox.Size = new System.Drawing.Size( 668, 72 );
            this.bitfieldGrpBox.TabIndex = 15;
            this.bitfieldGrpBox.TabStop = false;
            this.bitfieldGrpBox.Text = "Bit Fields";
            // 
            // bfParse
            // 
            this.bfParse.Location = new System.Drawing.Point( 326, 603 );
            this.bfParse.Name = "bfParse";
            this.bfParse.Size = new System.Drawing.Size( 109, 23 );
            this.bfParse.TabIndex = 64999;
            this.bfParse.Text = "Parse Register Map";
            this.bfParse.UseVisualStyleBackColor = true;
            this.bfParse.Click += new System.EventHandler( this.bfParse_Click );
            // 
            // RegisterForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = ( ( System.Drawing.Image )( resources.GetObject( "$this.BackgroundImage" ) ) );
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size( 722, 561 );
            this.Controls.Add( this.bfParse );
            this.Controls.Add( this.bitfieldGrpBox );
            this.Controls.Add( this.dutDirectChkBx );
            this.Controls.Add( this.HighlightDeltaChk );
            this.Controls.Add( this.tabControl1 );
            this.Controls.Add( this.RegDumpBtn );
            this.Controls.Add( this.ReadRegBtn );
            this.Controls.Add( this.AutoRefreshLbl );
            this.Controls.Add( this.AutoRefreshCmbBx );
            this.ForeColor = System.Drawing.Color.Black;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ( ( System.Drawing.Icon )( resources.GetObject( "$this.Icon" ) ) );
            this.MaximizeBox = false;
            this.Name = "RegisterForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Register View";
            this.Load += new System.EventHandler( this.RegisterForm_Load );
            this.tabControl1.ResumeLayout( false );
            this.ResumeLayout( false );
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label[ ] regNameLabel;
        private System.Windows.Forms.Label[ ] regAddrLabel;
        private System.Windows.Forms.TextBox[ ] regValueText;
        private System.Windows.Forms.TextBox[ ] bfNameText;
        private System.Windows.Forms.MaskedTextBox[ ] bfValueText;
        private System.Windows.Forms.ComboBox AutoRefreshCmbBx;
        private System.Windows.Forms.Label AutoRefreshLbl;
        private System.Windows.Forms.Button ReadRegBtn;
        private System.Windows.Forms.Button RegDumpBtn;
        private System.Windows.Forms.Timer RegReloadTimer;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.TabPage tabPage5;
        private System.Windows.Forms.TabPage tabPage6;
        private System.Windows.Forms.CheckBox HighlightDeltaChk;
        private System.Windows.Forms.CheckBox dutDirectChkBx;
        private System.Windows.Forms.TabPage tabPage7;
        private System.Windows.Forms.GroupBox bitfieldGrpBox;
        private System.Windows.Forms.Button bfParse;

    }
}
