/*
 * Asks for one clock signal and its frequency. When Done is clicked, it writes the clock's list
 * index and the frequency to the HAL's inv_clock_sel and inv_freq_hz and closes with
 * DialogResult.OK. The frequency is kept as freqF * freqN / freqM: typing a value sets whole Hz
 * over 1 / 1, while the Frac calculator can load any fraction. Escape, invalid text and each
 * processed entry redisplay that fraction in MHz with six decimals.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Jade_C
{
    public partial class InverseIOFreqForm : Form
    {
        private __dev_InvConfModesE formMode;
        private FrequencyCalcForm freqCalform;
        /// <summary>
        /// Frequency as base Hz, numerator and denominator; all start at zero, so Done writes 0.0
        /// until a value is typed or loaded.
        /// </summary>
        private uint freqF;
        private uint freqN;
        private uint freqM;
        private Button inverseIODoneButton;
        private ComboBox inverseIOFreqSel;
        private Label inverseIOLabel1;
        private Button inverseIOFracButton;
        private TextBox inverseIOFreqText;
        private Label inverseIOLabel3;
        private Label InverseIOLabel2;
        private IContainer components;


        public InverseIOFreqForm(__dev_InvConfModesE mode)
        {
            this.formMode = mode;
            this.InitializeComponent();

            if (__dev_InvConfModesE.INT_REF == this.formMode)
            {
                this.inverseIOLabel1.Text = "Please specify the frequency of one input or output clock.";
            }
            else
            {
                this.inverseIOLabel1.Text = "Please specify the frequency of one input or output clock.";
            }

            // Selects IC1 as the initial clock.
            this.inverseIOFreqSel.SelectedIndex = 0;
        }

        public InverseIOFreqForm()
        {
            // Without a mode argument the form takes EXT_REF_POSREF.
            this.formMode = __dev_InvConfModesE.EXT_REF_POSREF;
            this.InitializeComponent();
            this.inverseIOLabel1.Text = "Please specify the frequency of one input or output clock.";
            this.inverseIOFreqSel.SelectedIndex = 0;

        }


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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(InverseIOFreqForm));
            this.inverseIODoneButton = new Button();
            this.inverseIOFreqSel = new ComboBox();
            this.inverseIOLabel1 = new Label();
            this.inverseIOFracButton = new Button();
            this.inverseIOFreqText = new TextBox();
            this.inverseIOLabel3 = new Label();
            this.InverseIOLabel2 = new Label();
            this.SuspendLayout();
            this.inverseIODoneButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular))), System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
            this.inverseIODoneButton.Location = new Point(112, 126);
            this.inverseIODoneButton.Name = "inverseIODoneButton";
            this.inverseIODoneButton.Size = new Size((int)72, (int)23);
            this.inverseIODoneButton.TabIndex = 38;
            this.inverseIODoneButton.TabStop = false;
            this.inverseIODoneButton.Text = "Done";
            this.inverseIODoneButton.UseVisualStyleBackColor = true;
            this.inverseIODoneButton.Click += new EventHandler(this.inverseIODoneButton_Click);
            this.inverseIOFreqSel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular))), System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
            this.inverseIOFreqSel.FormattingEnabled = true;
            this.inverseIOFreqSel.Items.AddRange(new object[] {
            "IC1",
            "IC2",
            "IC3",
            "OC1",
            "OC2",
            "OC3",
            "XA"});
            this.inverseIOFreqSel.Location = new Point(105, 63);
            this.inverseIOFreqSel.Name = "inverseIOFreqSel";
            this.inverseIOFreqSel.Size = new Size((int)85, (int)21);
            this.inverseIOFreqSel.TabIndex = 32;
            this.inverseIOLabel1.BackColor = Color.Transparent;
            this.inverseIOLabel1.Font = new System.Drawing.Font("Arial", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
            this.inverseIOLabel1.Location = new Point(32, 24);
            this.inverseIOLabel1.Name = "inverseIOLabel1";
            this.inverseIOLabel1.Size = new Size(233, 32);
            this.inverseIOLabel1.TabIndex = 37;
            this.inverseIOLabel1.Text = "Please specify the frequency of one input or output clock.";
            this.inverseIOLabel1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.inverseIOFracButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular))), System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
            this.inverseIOFracButton.Location = new Point(200, 91);
            this.inverseIOFracButton.Name = "inverseIOFracButton";
            this.inverseIOFracButton.Size = new Size((int)72, (int)23);
            this.inverseIOFracButton.TabIndex = 36;
            this.inverseIOFracButton.TabStop = false;
            this.inverseIOFracButton.Text = "Frac";
            this.inverseIOFracButton.UseVisualStyleBackColor = true;
            this.inverseIOFracButton.Click += new EventHandler(this.inverseIOFracButton_Click);
            this.inverseIOFreqText.BackColor = SystemColors.Window;
            this.inverseIOFreqText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular))), System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
            this.inverseIOFreqText.Location = new Point(105, 92);
            this.inverseIOFreqText.Name = "inverseIOFreqText";
            this.inverseIOFreqText.Size = new Size((int)85, (int)20);
            this.inverseIOFreqText.TabIndex = 33;
            this.inverseIOFreqText.Text = "0";
            this.inverseIOFreqText.TextAlign = HorizontalAlignment.Center;
            this.inverseIOFreqText.KeyDown += new KeyEventHandler(this.inverseIOFreqText_KeyDown);
            this.inverseIOFreqText.KeyPress += new KeyPressEventHandler(this.inverseIOFreqText_KeyPress);
            this.inverseIOFreqText.Leave += new EventHandler(this.inverseIOFreqText_Leave);
            this.inverseIOLabel3.BackColor = Color.Transparent;
            this.inverseIOLabel3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular))), System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
            this.inverseIOLabel3.Location = new Point(11, 90);
            this.inverseIOLabel3.Name = "inverseIOLabel3";
            this.inverseIOLabel3.Size = new Size((int)94, (int)20);
            this.inverseIOLabel3.TabIndex = 35;
            this.inverseIOLabel3.Text = "Frequency (MHz):";
            this.inverseIOLabel3.TextAlign = ContentAlignment.MiddleRight;
            this.InverseIOLabel2.BackColor = Color.Transparent;
            this.InverseIOLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular))), System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
            this.InverseIOLabel2.Location = new Point(12, 62);
            this.InverseIOLabel2.Name = "InverseIOLabel2";
            this.InverseIOLabel2.Size = new Size((int)94, (int)20);
            this.InverseIOLabel2.TabIndex = 34;
            this.InverseIOLabel2.Text = "Clock Signal:";
            this.InverseIOLabel2.TextAlign = ContentAlignment.MiddleRight;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.BackgroundImage = (Image)resources.GetObject("$this.BackgroundImage");
            this.BackgroundImageLayout = ImageLayout.None;
            this.ClientSize = new Size((int)298, (int)161);
            this.Controls.Add(this.inverseIODoneButton);
            this.Controls.Add(this.inverseIOFreqSel);
            this.Controls.Add(this.inverseIOLabel1);
            this.Controls.Add(this.inverseIOFracButton);
            this.Controls.Add(this.inverseIOFreqText);
            this.Controls.Add(this.inverseIOLabel3);
            this.Controls.Add(this.InverseIOLabel2);
            this.ForeColor = Color.Black;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "InverseIOFreqForm";
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Information Needed";
            this.ResumeLayout(false);
            this.PerformLayout();
        }


        private void inverseIOFracButton_Click(object sender, EventArgs e)
        {
            // The calculator is seeded with the current fraction and disposed once its modal
            // dialog closes; a Load click copies its result through
            // inverseIOFracButton_LoadClicked.
            this.freqCalform = new FrequencyCalcForm(this.freqF, this.freqN, this.freqM);
            this.freqCalform.Text = "Calculate IO Frequency";
            this.freqCalform.loadButton.Click += this.inverseIOFracButton_LoadClicked;
            this.freqCalform.ShowDialog();
            this.freqCalform.Dispose();
        }


        private void inverseIOFracButton_LoadClicked(object sender, EventArgs e)
        {
            // Assume command successful

            FrequencyCalcForm lealForm = this.freqCalform;

            this.freqF = lealForm.loadedBaseFreqHz;
            this.freqN = lealForm.loadedNum32;
            this.freqM = lealForm.loadedDen32;

            // The result is in MHz: 25000000 Hz * 1e-6 * 4 / 1 = 100.000000. A zero freqM gives 0,
            // as the calculator shows it.
            double mult = this.freqM == 0u ? 0.0 : this.freqF * 1e-6 * this.freqN / this.freqM;

            this.inverseIOFreqText.Text = mult.ToString("F6");
        }


        private void inverseIOFreqText_KeyPress(object sender, KeyPressEventArgs e)
        {
            // This function accepts a single period, and all numeral digits.  Anything
            // else is rejected.

            Module1.DoubleTextBox_KeyPress((TextBox)(sender), e);
        }


        private void inverseIOFreqText_KeyDown(object sender, KeyEventArgs e)
        {
            // This procedure takes the results of the keyboard settings, and vets them
            // for out of bounds offensives.  Invalid values are reset to the prior value.

            Color normal;
            Double loadValue;

            TextBox caller = (TextBox)(sender);

            caller.BackColor = System.Drawing.Color.LemonChiffon;
            if (e.KeyCode == Keys.Return)
            {
                this.inverseIOFreqText_Process(caller);
            }
            else if (e.KeyCode == Keys.Escape)
            {
                // A zero freqM shows 0, as in the Load handler; 155520000 * 1 / 1 / 1e6 shows
                // 155.520000.
                if (this.freqM >= 1)
                {
                    loadValue = (double)this.freqN * (double)this.freqF / this.freqM / 1e6;
                }
                else
                {
                    loadValue = 0.0;
                }

                caller.Text = loadValue.ToString("F6");
                normal = System.Drawing.SystemColors.Window;
                // The Window color clears the LemonChiffon edit mark, so Leave does not process
                // the text again.
                caller.BackColor = normal;
            }
        }


        private void inverseIOFreqText_Leave(object sender, EventArgs e)
        {
            if (this.inverseIOFreqText.BackColor == System.Drawing.Color.LemonChiffon)
            {
                this.inverseIOFreqText_Process((TextBox)(sender));
            }
        }


        private void inverseIOFreqText_Process(TextBox caller)
        {
            // The typed MHz is kept to the Hz as freqF * freqN / freqM with freqN = freqM = 1, so
            // the Escape branch restores it; text that does not parse keeps the old value.
            Double typedMHz;
            // The invariant culture reads '.' as the decimal point whatever the system locale;
            // 19.44 becomes 19440000 Hz after rounding to the nearest Hz.
            if (Double.TryParse(caller.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out typedMHz)
                && typedMHz >= 0 && typedMHz * 1e6 <= uint.MaxValue)
            {
                this.freqF = (uint)Math.Round(typedMHz * 1e6);
                this.freqN = 1;
                this.freqM = 1;
            }

            // A synthetic Escape reuses the display step: it rewrites the text from the fraction
            // and resets the color to Window.
            this.inverseIOFreqText_KeyDown(caller, new KeyEventArgs(Keys.Escape));
        }


        private unsafe void inverseIODoneButton_Click(object sender, EventArgs e)
        {
            // The list runs IC1..IC3, OC1..OC3, XA: its index is the HAL's clock number 0..6.
            Module1.halApi->inv_clock_sel = this.inverseIOFreqSel.SelectedIndex;
            // Unlike the displays, this value has no 1e-6 factor: 4 * 25000000 / 1 gives
            // 100000000.
            Module1.halApi->inv_freq_hz = this.freqM >= 1 ? (double)this.freqN * (double)this.freqF / this.freqM : 0.0;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
