/*
 * Builds one input-clock group box for the main window, stacks it below the boxes of
 * lower-numbered inputs, and keeps its controls in step with this input's entries in the HAL
 * arrays reached through Module1.halApi. The index-taking constructor must run its steps in order:
 * build the controls, place and tag them, open them to user edits, then load them from the HAL.
 * Edits in the frequency box, the two checkboxes or the fraction calculator write the HAL entries
 * for inClkIndex and then call InputClockChangesToHal, which re-reads the panel when the HAL apply
 * call returns false. The formRefreshing flag keeps the checkbox handlers from writing back while
 * a refresh sets the boxes. The Config and Status buttons reuse their window through
 * FormUtil_TryActivate, and StatusRefresh refreshes those windows.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Jade_C
{
    public partial class InputClockPanel : Component
    {
        /// <summary>
        /// Zero-based input number: it indexes every HAL array touched here and is shown one higher
        /// in the box title.
        /// </summary>
        private int inClkIndex;
        /// <summary>
        /// True while controls are being set from code; the checkbox handlers then leave the HAL
        /// unchanged.
        /// </summary>
        private bool formRefreshing;
        /// <summary>
        /// Base Hz, numerator and denominator copied at the last ControlsRefresh; the Escape key
        /// and the calculator are seeded from these copies, not from a fresh HAL read.
        /// </summary>
        private uint inMasterFreqHz;
        private uint inNumeratorVal;
        private uint inDenominatorVal;
        private string inNumeratorStr;
        private string inDenominatorStr;
        private double inActFreqMHz;
        /// <summary>
        /// Made anew for each Frac click and disposed once its modal dialog closes.
        /// </summary>
        private FrequencyCalcForm inputFreqCalcForm;
        /// <summary>
        /// Kept so that a later button click can bring an open window forward and so that
        /// StatusRefresh can refresh it.
        /// </summary>
        private InputRefMonitorForm inputMonitorForm;
        private InputConfigForm inputConfigForm;
        public GroupBox inGrpBx;
        private Label inFreqLbl;
        private TextBox inFreqTextBox;
        private Button inFreqCalcBtn;
        public Button inConfigBtn;
        private CheckBox inClkEnChkBx;
        private CheckBox inClkInvertChkBx;
        public Button inMonitorBtn;
        private Container components;

        public InputClockPanel(IContainer container)
        {
            container.Add(this);
            this.InitializeComponent();
        }


        public InputClockPanel(int inClockId)
        {
            this.inClkIndex = inClockId;
            // Set before the controls are built so the handlers stay off the HAL until
            // ControlsInit clears it after placement.
            this.formRefreshing = true;

            this.InitializeComponent();
            this.InputClockPanel_Locate();
            this.InputClockPanel_ControlsInit();
            // The boolean only selects the object overload; its value is not read.
            this.Refresh(true);
        }

        // This method needs to be called after the concrete instance is complete.
        public void Refresh(object sender)
        {
            this.InputClockPanel_ControlsRefresh();
            this.InputClockPanel_StatusRefresh();
        }


        /// <summary>
        /// Same two steps as the overload above; InputClockChangesToHal calls this one.
        /// </summary>
        public void Refresh()
        {
            this.InputClockPanel_ControlsRefresh();
            this.InputClockPanel_StatusRefresh();
        }
        

        // Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.inGrpBx = new GroupBox();
            this.inFreqLbl = new Label();
            this.inFreqTextBox = new TextBox();
            this.inFreqCalcBtn = new Button();
            this.inConfigBtn = new Button();
            this.inClkEnChkBx = new CheckBox();
            this.inClkInvertChkBx = new CheckBox();
            this.inMonitorBtn = new Button();
            this.inGrpBx.SuspendLayout();
            this.inGrpBx.BackColor = System.Drawing.Color.FromArgb(Convert.ToInt32(((Byte)(224))), Convert.ToInt32(((Byte)(224))), Convert.ToInt32(((Byte)(224))));
            this.inGrpBx.Controls.Add(this.inFreqLbl);
            this.inGrpBx.Controls.Add(this.inFreqTextBox);
            this.inGrpBx.Controls.Add(this.inFreqCalcBtn);
            this.inGrpBx.Controls.Add(this.inConfigBtn);
            this.inGrpBx.Controls.Add(this.inClkEnChkBx);
            this.inGrpBx.Controls.Add(this.inClkInvertChkBx);
            this.inGrpBx.Controls.Add(this.inMonitorBtn);
            this.inGrpBx.Font = new System.Drawing.Font("Arial", 8.25F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
            this.inGrpBx.ForeColor = System.Drawing.Color.Black;
            this.inGrpBx.Location = new Point(18, 15);
            this.inGrpBx.Name = "inGrpBx";
            this.inGrpBx.Size = new Size(180, 116);
            this.inGrpBx.TabIndex = 0;
            this.inGrpBx.TabStop = false;
            this.inGrpBx.Text = "ICx";
            this.inFreqLbl.AutoSize = true;
            this.inFreqLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
            this.inFreqLbl.Location = new Point(6, 43);
            this.inFreqLbl.Name = "inFreqLbl";
            this.inFreqLbl.Size = new Size(196, 17);
            this.inFreqLbl.TabIndex = 0;
            this.inFreqLbl.Text = "Frequency (MHz) (0=Unused)";
            this.inFreqTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
            this.inFreqTextBox.Location = new Point(6, 59);
            this.inFreqTextBox.Name = "inFreqTextBox";
            this.inFreqTextBox.Size = new Size(85, 23);
            this.inFreqTextBox.TabIndex = 0;
            this.inFreqTextBox.TextAlign = HorizontalAlignment.Center;
            this.inFreqTextBox.KeyDown += new KeyEventHandler(this.inFreqTextBox_KeyDown);
            this.inFreqTextBox.KeyPress += new KeyPressEventHandler(this.inFreqTextBox_KeyPress);
            this.inFreqTextBox.Leave += new EventHandler(this.inFreqTextBox_Leave);
            this.inFreqCalcBtn.AutoSize = true;
            this.inFreqCalcBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
            this.inFreqCalcBtn.Location = new Point(100, 58);
            this.inFreqCalcBtn.Name = "inFreqCalcBtn";
            this.inFreqCalcBtn.Size = new Size(72, 27);
            this.inFreqCalcBtn.TabIndex = 0;
            this.inFreqCalcBtn.TabStop = false;
            this.inFreqCalcBtn.Text = "Frac";
            this.inFreqCalcBtn.UseVisualStyleBackColor = true;
            this.inFreqCalcBtn.Click += new EventHandler(this.InputFreqCalc_Click);
            this.inConfigBtn.AutoSize = true;
            this.inConfigBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
            this.inConfigBtn.Location = new Point(6, 86);
            this.inConfigBtn.Name = "inConfigBtn";
            this.inConfigBtn.Size = new Size(85, 27);
            this.inConfigBtn.TabIndex = 0;
            this.inConfigBtn.TabStop = false;
            this.inConfigBtn.Text = "Config";
            this.inConfigBtn.UseVisualStyleBackColor = true;
            this.inConfigBtn.Click += new EventHandler(this.InputConfig_Click);
            this.inClkEnChkBx.AutoSize = true;
            this.inClkEnChkBx.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
            this.inClkEnChkBx.Location = new Point(8, 19);
            this.inClkEnChkBx.Name = "inClkEnChkBx";
            this.inClkEnChkBx.Size = new Size(105, 21);
            this.inClkEnChkBx.TabIndex = 0;
            this.inClkEnChkBx.TabStop = false;
            this.inClkEnChkBx.Text = "Enable Pins";
            this.inClkEnChkBx.UseVisualStyleBackColor = true;
            this.inClkEnChkBx.CheckedChanged += new EventHandler(this.inClkEnChkBx_CheckedChanged);
            this.inClkInvertChkBx.AutoSize = true;
            this.inClkInvertChkBx.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
            this.inClkInvertChkBx.Location = new Point(100, 19);
            this.inClkInvertChkBx.Name = "inClkInvertChkBx";
            this.inClkInvertChkBx.Size = new Size(65, 21);
            this.inClkInvertChkBx.TabIndex = 0;
            this.inClkInvertChkBx.TabStop = false;
            this.inClkInvertChkBx.Text = "Invert";
            this.inClkInvertChkBx.UseVisualStyleBackColor = true;
            this.inClkInvertChkBx.CheckedChanged += new EventHandler(this.inClkInvertChkBx_CheckedChanged);
            this.inMonitorBtn.AutoSize = true;
            this.inMonitorBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
            this.inMonitorBtn.Location = new Point(100, 86);
            this.inMonitorBtn.Name = "inMonitorBtn";
            this.inMonitorBtn.Size = new Size(72, 27);
            this.inMonitorBtn.TabIndex = 0;
            this.inMonitorBtn.TabStop = false;
            this.inMonitorBtn.Text = "Status";
            this.inMonitorBtn.UseVisualStyleBackColor = true;
            this.inMonitorBtn.Click += new EventHandler(this.InputStatus_Click);
            this.inGrpBx.ResumeLayout(false);
            this.inGrpBx.PerformLayout();
        }


        /// <summary>
        /// Scales the box, then moves it down by its own height plus a 5-pixel gap per input index:
        /// with a scale of 1 and height 116, index 2 gives y = 15 + 242 = 257 and returns 373. The
        /// x position is 13 scaled by formXScale, and the box and each of its child controls are
        /// tagged with the index.
        /// </summary>
        private int InputClockPanel_Locate()
        {
            // Place the panel ASAP

            int yCoord;
            int reply;
            Point tempPoint;
            int offset;
            SizeF scaling = new SizeF(Module1.formXScale, Module1.formYScale);

            // Scaling comes first so the y base and the height used for the offset are both scaled
            // values.
            this.inGrpBx.Scale(scaling);
            yCoord = (int)(this.inGrpBx.Location.Y);
            offset = (this.inGrpBx.Size.Height + 5) * this.inClkIndex;
            yCoord = yCoord + offset;
            reply = this.inGrpBx.Size.Height + yCoord;      // where the following control can go
            tempPoint = new Point((int)(Module1.formXScale * 13.0), yCoord);
            this.inGrpBx.Location = tempPoint;

            this.inGrpBx.Text = "IC" + (this.inClkIndex + 1).ToString();
            this.inGrpBx.Tag = this.inClkIndex;

            int inCtrlId;

            inCtrlId = 0;
            // The guard is needed because the do-while body runs before its test and would index
            // Controls[0] in an empty box.
            if (this.inGrpBx.Controls.Count > 0)
            {
                do
                {
                    this.inGrpBx.Controls[inCtrlId].Tag = this.inClkIndex;
                    inCtrlId = inCtrlId + 1;
                }
                while (!(inCtrlId >= this.inGrpBx.Controls.Count));
            }

            return reply;
        }


        private void InputClockPanel_ControlsInit()
        {
            // This method is called after the layout is complete.
            // It opens the controls to manipulation by the user.
            //

            this.formRefreshing = false;

        }


        private unsafe void InputClockPanel_ControlsRefresh()
        {
            // The handlers leave the HAL alone while the controls are set from it.
            this.formRefreshing = true;
            this.inMasterFreqHz = Module1.halApi->in_base_hz[this.inClkIndex];
            this.inNumeratorVal = Module1.halApi->in_num[this.inClkIndex];
            this.inDenominatorVal = Module1.halApi->in_den[this.inClkIndex];
            this.inActFreqMHz = Module1.FrequencyTextBox_Calculate((int)this.inMasterFreqHz,
                (int)this.inNumeratorVal, (int)this.inDenominatorVal);
            this.inFreqTextBox.Text = this.inActFreqMHz.ToString("F6");
            // Resetting the color clears the LemonChiffon edit mark, so a later Leave does not
            // process the box again.
            this.inFreqTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.inClkEnChkBx.Checked = Module1.halApi->in_enable[this.inClkIndex] != 0;
            this.inClkInvertChkBx.Checked = Module1.halApi->in_invert[this.inClkIndex] != 0;
            this.formRefreshing = false;
        }


        private void InputClockPanel_StatusRefresh()
        {
            // The open configuration and status windows of this input follow the HAL too.
            Module1.FormUtil_TryRefresh(this.inputConfigForm);
            Module1.FormUtil_TryRefresh(this.inputMonitorForm);
        }


        /// <summary>
        /// Recalculates the HAL after a change to this input and refreshes every panel (only this one
        /// when there is no main window).
        /// </summary>
        private unsafe void InputClockChangesToHal()
        {
            if (!Module1.HalUtil_ChangesApply(false))
            {
                this.Refresh();
            }
        }


        private unsafe void inputFreqText_Process(TextBox caller)
        {
            // The typed MHz becomes base Hz x 1 / den. A whole number of Hz is the base itself
            // (155.52 gives 155520000 / 1); a fraction of a Hz moves into the denominator
            // (161.1328125 gives 322265625 / 2). Text that does not parse, or a base too large for
            // 32 bits, keeps the old value.
            decimal freqHz;
            uint freqDen = 1u;

            if (decimal.TryParse(caller.Text, out freqHz) && freqHz >= 0m)
            {
                // Scaling by 1e9 and truncating keeps nine decimal places of MHz, so at most three
                // places of Hz remain and at most three multiplications by 10 follow; freqDen
                // therefore never exceeds 1000. Extra digits are dropped, not rounded.
                freqHz = decimal.Truncate(freqHz * 1000000000m) / 1000m;
                while (freqHz != decimal.Truncate(freqHz))
                {
                    freqHz = freqHz * 10m;
                    freqDen = freqDen * 10u;
                }
                // Because freqDen is a power of ten, removing common factors of 2 and 5 leaves the
                // fraction in lowest terms: 10.0000015 becomes 100000015 / 10, then 20000003 / 2.
                while (freqDen > 1u && freqHz % 2m == 0m && freqDen % 2u == 0u)
                {
                    freqHz = freqHz / 2m;
                    freqDen = freqDen / 2u;
                }
                while (freqDen > 1u && freqHz % 5m == 0m && freqDen % 5u == 0u)
                {
                    freqHz = freqHz / 5m;
                    freqDen = freqDen / 5u;
                }
                // The limit is checked on the reduced value, which becomes the base; the numerator
                // is always 1.
                if (freqHz <= uint.MaxValue)
                {
                    Module1.halApi->in_base_hz[this.inClkIndex] = (uint)freqHz;
                    Module1.halApi->in_num[this.inClkIndex] = 1u;
                    Module1.halApi->in_den[this.inClkIndex] = freqDen;
                    this.InputClockChangesToHal();
                    return;
                }
            }
            // Rejected input is replaced by the HAL's current value, and the edit mark is cleared.
            this.InputClockPanel_ControlsRefresh();
        }


        /// <summary>Sets the HAL flag from the checkbox and recalculates.</summary>
        private unsafe void InputCheckBox_CheckedChanged(CheckBox chkBx, int* value)
        {
            // Skipped during ControlsRefresh, which sets Checked from the HAL and would otherwise
            // write the same value back and start another apply.
            if (!this.formRefreshing)
            {
                *value = chkBx.Checked ? 1 : 0;
                this.InputClockChangesToHal();
            }
        }


        private unsafe void inClkEnChkBx_CheckedChanged(object sender, EventArgs e)
        {
            // Pointer arithmetic gives the address of this input's element in the enable array.
            this.InputCheckBox_CheckedChanged(this.inClkEnChkBx, Module1.halApi->in_enable + this.inClkIndex);
        }


        private unsafe void inClkInvertChkBx_CheckedChanged(object sender, EventArgs e)
        {
            this.InputCheckBox_CheckedChanged(this.inClkInvertChkBx, Module1.halApi->in_invert + this.inClkIndex);
        }


        private unsafe void CalcFreq_LoadClicked(object sender, EventArgs e)
        {
            // The calculator has its loaded values set before this handler runs.
            Module1.halApi->in_base_hz[this.inClkIndex] = this.inputFreqCalcForm.loadedBaseFreqHz;
            Module1.halApi->in_num[this.inClkIndex] = this.inputFreqCalcForm.loadedNum32;
            Module1.halApi->in_den[this.inClkIndex] = this.inputFreqCalcForm.loadedDen32;
            this.InputClockChangesToHal();
        }


        private void InputFreqCalc_Click(object sender, EventArgs e)
        {
            // Seeded from the values cached at the last refresh; a Load click writes the HAL
            // through CalcFreq_LoadClicked while the dialog is open.
            this.inputFreqCalcForm = new FrequencyCalcForm(this.inMasterFreqHz, this.inNumeratorVal, this.inDenominatorVal);

            this.inputFreqCalcForm.Text = "Calculate IC" + (this.inClkIndex + 1) + " Frequency";
            this.inputFreqCalcForm.loadButton.Click += this.CalcFreq_LoadClicked;
            this.inputFreqCalcForm.ShowDialog();
            this.inputFreqCalcForm.Dispose();
        }


        private void InputConfig_Click(object sender, EventArgs e)
        {
            // A new window is made only when FormUtil_TryActivate returns false; it opens 20
            // pixels right of and 40 below the form hosting this panel.
            if (!Module1.FormUtil_TryActivate(this.inputConfigForm))
            {
                this.inputConfigForm = new InputConfigForm(this.inClkIndex);

                Form hostForm = inConfigBtn.FindForm();
                Point formLoc = hostForm.Location;
                Point shiftLoc = new Point(hostForm.Location.X + 20, formLoc.Y + 40);

                this.inputConfigForm.Location = shiftLoc;
                this.inputConfigForm.Show();
            }
        }


        private void InputStatus_Click(object sender, EventArgs e)
        {
            // Same pattern as the Config button, for the status window.
            if (!Module1.FormUtil_TryActivate(this.inputMonitorForm))
            {
                this.inputMonitorForm = new InputRefMonitorForm(this.inClkIndex);

                Form hostForm = inMonitorBtn.FindForm();
                Point formLoc = hostForm.Location;
                Point shiftLoc = new Point(hostForm.Location.X + 20, formLoc.Y + 40);

                this.inputMonitorForm.Location = shiftLoc;
                this.inputMonitorForm.Show();
            }
        }


        private void inFreqTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // This function accepts a single period, and all numeral digits.  Anything
            // else is rejected.

            Module1.DoubleTextBox_KeyPress((TextBox)(sender), e);
        }


        private void inFreqTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // This procedure takes the results of the keyboard settings, and vets them
            // for out of bounds offensives.  Invalid values are reset to the prior value.

            TextBox caller = (TextBox)(sender);

            // Any key marks the box LemonChiffon as holding an unapplied edit, which Leave later
            // checks.
            caller.BackColor = System.Drawing.Color.LemonChiffon;
            if (e.KeyCode == Keys.Return)
            {
                this.inputFreqText_Process(caller);
            }
            else if (e.KeyCode == Keys.Escape)
            {
                // Escape restores the cached values and marks the box Orange; since that differs
                // from LemonChiffon, leaving the box afterwards applies nothing.
                double reply = Module1.FrequencyTextBox_Calculate((int)this.inMasterFreqHz,
                    (int)this.inNumeratorVal, (int)this.inDenominatorVal);

                caller.Text = reply.ToString("F6");
                caller.BackColor = System.Drawing.Color.Orange;
            }
        }


        private void inFreqTextBox_Leave(object sender, EventArgs e)
        {
            // Only an edit still marked LemonChiffon is processed, so moving focus away after
            // Escape changes nothing.
            if (this.inFreqTextBox.BackColor == System.Drawing.Color.LemonChiffon)
            {
                this.inputFreqText_Process((TextBox)(sender));
            }
        }
    }
}
