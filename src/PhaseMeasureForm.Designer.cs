namespace Jade_C
{
    using System;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Runtime.ExceptionServices;
    using System.Windows.Forms;
    using System.ComponentModel;

    public partial class PhaseMeasureForm : Form
    {
        // Methods
        public PhaseMeasureForm()
        {
            this.timeBasePeriod = 0.0;
            this.InitializeComponent();
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            try
            {
                if (disposing && (this.components != null))
                {
                    this.components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PhaseMeasureForm));
            this.measurementLabel = new Label();
            this.timeBaseLabel = new Label();
            this.signalBCmbBox = new ComboBox();
            this.signalInvertLabel = new Label();
            this.timeBaseCmbBox = new ComboBox();
            this.startButton = new Button();
            this.signalGroupBox = new GroupBox();
            this.txtTimeBasePeriod = new Label();
            this.signalBInvertChkBox = new CheckBox();
            this.signalACmbBox = new ComboBox();
            this.signalAInvertChkBox = new CheckBox();
            this.resetButton = new Button();
            this.measurementTextBox = new TextBox();
            this.signalGroupBox.SuspendLayout();
            base.SuspendLayout();
            this.measurementLabel.Location = new Point(0x1d, 0xa6);
            this.measurementLabel.Name = "measurementLabel";
            this.measurementLabel.Size = new Size(100, 0x10);
            this.measurementLabel.TabIndex = 0x23;
            this.measurementLabel.Text = "Measurement (ns):";
            this.measurementLabel.TextAlign = ContentAlignment.MiddleRight;
            this.timeBaseLabel.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.timeBaseLabel.Location = new Point(7, 20);
            this.timeBaseLabel.Name = "timeBaseLabel";
            this.timeBaseLabel.Size = new Size(0x3e, 0x15);
            this.timeBaseLabel.TabIndex = 0x22;
            this.timeBaseLabel.Text = "Time Base:";
            this.timeBaseLabel.TextAlign = ContentAlignment.MiddleLeft;
            this.signalBCmbBox.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.signalBCmbBox.FormattingEnabled = true;
            this.signalBCmbBox.Location = new Point(0x44, 100);
            this.signalBCmbBox.Name = "signalBCmbBox";
            this.signalBCmbBox.Size = new Size(0x54, 0x15);
            this.signalBCmbBox.TabIndex = 0x19;
            this.signalBCmbBox.SelectedIndexChanged += new EventHandler(this.signalBCmbBox_SelectedIndexChanged);
            this.signalInvertLabel.AutoSize = true;
            this.signalInvertLabel.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.signalInvertLabel.Location = new Point(0xa8, 0x37);
            this.signalInvertLabel.Name = "signalInvertLabel";
            this.signalInvertLabel.Size = new Size(0x22, 13);
            this.signalInvertLabel.TabIndex = 0x1a;
            this.signalInvertLabel.Text = "Invert";
            this.timeBaseCmbBox.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.timeBaseCmbBox.FormattingEnabled = true;
            this.timeBaseCmbBox.Location = new Point(0x44, 0x15);
            this.timeBaseCmbBox.Name = "timeBaseCmbBox";
            this.timeBaseCmbBox.Size = new Size(0x54, 0x15);
            this.timeBaseCmbBox.TabIndex = 0x21;
            this.timeBaseCmbBox.SelectedIndexChanged += new EventHandler(this.timeBaseCmbBox_SelectedIndexChanged);
            this.startButton.Enabled = false;
            this.startButton.Location = new Point(0x32, 0xc9);
            this.startButton.Name = "startButton";
            this.startButton.Size = new Size(0x4b, 0x17);
            this.startButton.TabIndex = 30;
            this.startButton.Text = "Start";
            this.startButton.UseVisualStyleBackColor = true;
            this.startButton.Click += new EventHandler(this.startButton_Click);
            this.signalGroupBox.BackColor = Color.FromArgb(0xe0, 0xe0, 0xe0);
            this.signalGroupBox.Controls.Add(this.txtTimeBasePeriod);
            this.signalGroupBox.Controls.Add(this.signalInvertLabel);
            this.signalGroupBox.Controls.Add(this.timeBaseLabel);
            this.signalGroupBox.Controls.Add(this.signalBCmbBox);
            this.signalGroupBox.Controls.Add(this.timeBaseCmbBox);
            this.signalGroupBox.Controls.Add(this.signalBInvertChkBox);
            this.signalGroupBox.Controls.Add(this.signalACmbBox);
            this.signalGroupBox.Controls.Add(this.signalAInvertChkBox);
            this.signalGroupBox.Font = new Font("Arial", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.signalGroupBox.ForeColor = Color.Black;
            this.signalGroupBox.Location = new Point(12, 12);
            this.signalGroupBox.Name = "signalGroupBox";
            this.signalGroupBox.Size = new Size(0xed, 0x86);
            this.signalGroupBox.TabIndex = 0x20;
            this.signalGroupBox.TabStop = false;
            this.signalGroupBox.Text = "Signals";
            this.txtTimeBasePeriod.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.txtTimeBasePeriod.Location = new Point(0x98, 0x18);
            this.txtTimeBasePeriod.Name = "txtTimeBasePeriod";
            this.txtTimeBasePeriod.Size = new Size(0x4e, 0x10);
            this.txtTimeBasePeriod.TabIndex = 0x23;
            this.signalBInvertChkBox.CheckAlign = ContentAlignment.MiddleRight;
            this.signalBInvertChkBox.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.signalBInvertChkBox.Location = new Point(0x11, 0x63);
            this.signalBInvertChkBox.Name = "signalBInvertChkBox";
            this.signalBInvertChkBox.Size = new Size(0xb0, 0x18);
            this.signalBInvertChkBox.TabIndex = 0x18;
            this.signalBInvertChkBox.Text = "Signal B:";
            this.signalBInvertChkBox.UseVisualStyleBackColor = true;
            this.signalBInvertChkBox.CheckedChanged += new EventHandler(this.signalBInvertChkBox_CheckedChanged);
            this.signalACmbBox.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.signalACmbBox.FormattingEnabled = true;
            this.signalACmbBox.Location = new Point(0x44, 0x49);
            this.signalACmbBox.Name = "signalACmbBox";
            this.signalACmbBox.Size = new Size(0x54, 0x15);
            this.signalACmbBox.TabIndex = 0x17;
            this.signalACmbBox.SelectedIndexChanged += new EventHandler(this.signalACmbBox_SelectedIndexChanged);
            this.signalAInvertChkBox.CheckAlign = ContentAlignment.MiddleRight;
            this.signalAInvertChkBox.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.signalAInvertChkBox.Location = new Point(0x11, 0x48);
            this.signalAInvertChkBox.Name = "signalAInvertChkBox";
            this.signalAInvertChkBox.Size = new Size(0xb0, 0x18);
            this.signalAInvertChkBox.TabIndex = 0x16;
            this.signalAInvertChkBox.Text = "Signal A:";
            this.signalAInvertChkBox.UseVisualStyleBackColor = true;
            this.signalAInvertChkBox.CheckedChanged += new EventHandler(this.signalAInvertChkBox_CheckedChanged);
            this.resetButton.Location = new Point(0x83, 0xc9);
            this.resetButton.Name = "resetButton";
            this.resetButton.Size = new Size(0x4b, 0x17);
            this.resetButton.TabIndex = 0x1f;
            this.resetButton.Text = "Reset";
            this.resetButton.UseVisualStyleBackColor = true;
            this.resetButton.Click += new EventHandler(this.resetButton_Click);
            this.measurementTextBox.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.measurementTextBox.Location = new Point(0x84, 0xa6);
            this.measurementTextBox.Name = "measurementTextBox";
            this.measurementTextBox.ReadOnly = true;
            this.measurementTextBox.Size = new Size(0x5d, 20);
            this.measurementTextBox.TabIndex = 0x24;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.BackColor = Color.White;
            this.BackgroundImage = (Image) resources.GetObject("$this.BackgroundImage");
            this.BackgroundImageLayout = ImageLayout.None;
            base.ClientSize = new Size(0x106, 0xf1);
            base.Controls.Add(this.measurementLabel);
            base.Controls.Add(this.startButton);
            base.Controls.Add(this.signalGroupBox);
            base.Controls.Add(this.resetButton);
            base.Controls.Add(this.measurementTextBox);
            this.ForeColor = Color.Black;
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.Icon = (Icon) resources.GetObject("$this.Icon");
            base.MaximizeBox = false;
            base.Name = "PhaseMeasureForm";
            base.StartPosition = FormStartPosition.Manual;
            this.Text = "Phase Measurement";
            base.Load += new EventHandler(this.PhaseMeasureForm_Load);
            this.signalGroupBox.ResumeLayout(false);
            this.signalGroupBox.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        // Fields
        private double timeBasePeriod;
        private Label measurementLabel;
        private Label timeBaseLabel;
        private ComboBox signalBCmbBox;
        private Label signalInvertLabel;
        private ComboBox timeBaseCmbBox;
        private Button startButton;
        private GroupBox signalGroupBox;
        private CheckBox signalBInvertChkBox;
        private ComboBox signalACmbBox;
        private CheckBox signalAInvertChkBox;
        private Button resetButton;
        private TextBox measurementTextBox;
        private Label txtTimeBasePeriod;
        private Container components;
    }
}
