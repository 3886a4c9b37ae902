using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Jade_C
{
    /// <summary>
    /// Calculates a frequency as base Hz x numerator / denominator. Each box takes a whole number
    /// or a product ("2 * 3 * 5"). The caller hooks loadButton's Click and reads loadedBaseFreqHz,
    /// loadedNum32 and loadedDen32; the button then closes the dialog.
    /// </summary>
    public class FrequencyCalcForm : Form
    {
        public uint loadedBaseFreqHz;
        public uint loadedNum32;
        public uint loadedDen32;
        public Button loadButton;
        private Label baseFreqLbl;
        private TextBox baseFreqTextBox;
        private Label numLbl;
        private TextBox numTextBox;
        private Label denLbl;
        private TextBox denTextBox;
        private Label resultLbl;
        private TextBox resultTextBox;

        public FrequencyCalcForm(uint baseHz, uint num, uint den)
        {
            this.InitializeComponent();
            this.loadedBaseFreqHz = baseHz;
            this.loadedNum32 = num;
            this.loadedDen32 = den;
            this.baseFreqTextBox.Text = baseHz.ToString();
            this.numTextBox.Text = num.ToString();
            this.denTextBox.Text = den.ToString();
            this.FrequencyCalc_ResultRefresh();
        }


        private void InitializeComponent()
        {
            this.baseFreqLbl = new Label();
            this.baseFreqTextBox = new TextBox();
            this.numLbl = new Label();
            this.numTextBox = new TextBox();
            this.denLbl = new Label();
            this.denTextBox = new TextBox();
            this.resultLbl = new Label();
            this.resultTextBox = new TextBox();
            this.loadButton = new Button();
            this.SuspendLayout();
            this.baseFreqLbl.Location = new Point(8, 15);
            this.baseFreqLbl.Name = "baseFreqLbl";
            this.baseFreqLbl.Size = new Size(130, 17);
            this.baseFreqLbl.Text = "Base Frequency (Hz):";
            this.baseFreqLbl.TextAlign = ContentAlignment.MiddleRight;
            this.baseFreqTextBox.Location = new Point(144, 13);
            this.baseFreqTextBox.Name = "baseFreqTextBox";
            this.baseFreqTextBox.Size = new Size(130, 20);
            this.baseFreqTextBox.TabIndex = 0;
            this.baseFreqTextBox.TextAlign = HorizontalAlignment.Center;
            this.numLbl.Location = new Point(8, 43);
            this.numLbl.Name = "numLbl";
            this.numLbl.Size = new Size(130, 17);
            this.numLbl.Text = "Numerator:";
            this.numLbl.TextAlign = ContentAlignment.MiddleRight;
            this.numTextBox.Location = new Point(144, 41);
            this.numTextBox.Name = "numTextBox";
            this.numTextBox.Size = new Size(130, 20);
            this.numTextBox.TabIndex = 1;
            this.numTextBox.TextAlign = HorizontalAlignment.Center;
            this.denLbl.Location = new Point(8, 71);
            this.denLbl.Name = "denLbl";
            this.denLbl.Size = new Size(130, 17);
            this.denLbl.Text = "Denominator:";
            this.denLbl.TextAlign = ContentAlignment.MiddleRight;
            this.denTextBox.Location = new Point(144, 69);
            this.denTextBox.Name = "denTextBox";
            this.denTextBox.Size = new Size(130, 20);
            this.denTextBox.TabIndex = 2;
            this.denTextBox.TextAlign = HorizontalAlignment.Center;
            this.resultLbl.Location = new Point(8, 99);
            this.resultLbl.Name = "resultLbl";
            this.resultLbl.Size = new Size(130, 17);
            this.resultLbl.Text = "Frequency (MHz):";
            this.resultLbl.TextAlign = ContentAlignment.MiddleRight;
            this.resultTextBox.Location = new Point(144, 97);
            this.resultTextBox.Name = "resultTextBox";
            this.resultTextBox.ReadOnly = true;
            this.resultTextBox.Size = new Size(130, 20);
            this.resultTextBox.TabStop = false;
            this.resultTextBox.TextAlign = HorizontalAlignment.Center;
            // Closes the dialog once every Click handler, the caller's included, has run.
            this.loadButton.DialogResult = DialogResult.OK;
            this.loadButton.Location = new Point(106, 129);
            this.loadButton.Name = "loadButton";
            this.loadButton.Size = new Size(75, 23);
            this.loadButton.TabIndex = 3;
            this.loadButton.Text = "Load";
            this.loadButton.UseVisualStyleBackColor = true;
            foreach (TextBox valueTextBox in new TextBox[] { this.baseFreqTextBox, this.numTextBox, this.denTextBox })
            {
                valueTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
                valueTextBox.KeyDown += new KeyEventHandler(this.FrequencyCalcText_KeyDown);
                valueTextBox.KeyPress += new KeyPressEventHandler(this.FrequencyCalcText_KeyPress);
                valueTextBox.Leave += new EventHandler(this.FrequencyCalcText_Leave);
            }
            this.AcceptButton = this.loadButton;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(290, 164);
            this.Controls.Add(this.baseFreqLbl);
            this.Controls.Add(this.baseFreqTextBox);
            this.Controls.Add(this.numLbl);
            this.Controls.Add(this.numTextBox);
            this.Controls.Add(this.denLbl);
            this.Controls.Add(this.denTextBox);
            this.Controls.Add(this.resultLbl);
            this.Controls.Add(this.resultTextBox);
            this.Controls.Add(this.loadButton);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrequencyCalcForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Calculate Frequency";
            this.ResumeLayout(false);
            this.PerformLayout();
        }


        private void FrequencyCalc_ResultRefresh()
        {
            this.resultTextBox.Text = Module1.FrequencyTextBox_Calculate((int)this.loadedBaseFreqHz,
                (int)this.loadedNum32, (int)this.loadedDen32).ToString("F6");
        }


        /// <summary>
        /// Takes the box's value (a product is multiplied out) into its loaded value. A value that
        /// does not scrub (0) keeps the old one and its text.
        /// </summary>
        private void FrequencyCalcText_Process(TextBox caller)
        {
            uint value = (uint)Module1.FreqMultDivText_Scrub(caller);

            caller.BackColor = SystemColors.Window;
            if (caller == this.baseFreqTextBox)
            {
                FrequencyCalcValue_Set(caller, value, ref this.loadedBaseFreqHz);
            }
            else if (caller == this.numTextBox)
            {
                FrequencyCalcValue_Set(caller, value, ref this.loadedNum32);
            }
            else
            {
                FrequencyCalcValue_Set(caller, value, ref this.loadedDen32);
            }
            this.FrequencyCalc_ResultRefresh();
        }


        private static void FrequencyCalcValue_Set(TextBox caller, uint value, ref uint loadedValue)
        {
            if (value != 0u)
            {
                loadedValue = value;
            }
            else
            {
                caller.Text = loadedValue.ToString();
            }
        }


        private void FrequencyCalcText_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Marks the text as edited; Leave applies only edited text.
            ((TextBox)(sender)).BackColor = System.Drawing.Color.LemonChiffon;
        }


        private void FrequencyCalcText_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.FrequencyCalcText_Process((TextBox)(sender));
            }
        }


        private void FrequencyCalcText_Leave(object sender, EventArgs e)
        {
            if (((TextBox)(sender)).BackColor == System.Drawing.Color.LemonChiffon)
            {
                this.FrequencyCalcText_Process((TextBox)(sender));
            }
        }
    }
}
