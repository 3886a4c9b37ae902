/*
 * Asks for a single integer within a range and leaves the result in divVal for the caller to read
 * after ShowDialog returns. Keystrokes are filtered as decimal or hexadecimal according to the
 * check box. Return, leaving a Yellow box, or closing with an edited box all run
 * queryValTxt_Process, which clamps the value and closes the form. The three hidden buttons
 * instead close with a fixed code.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Jade_C
{
	public partial class QueryForm : Form
	{
		public long divVal;
		private long minVal;
		private long maxVal;

		public QueryForm(string caption, string qLbl, long initialVal, long min, long max)
		{
			InitializeComponent();
			divVal = initialVal;
			minVal = min;
			maxVal = max;
			// An out-of-range start value shows an error and closes the form as soon as it is
			// loaded, but the rest of setup still runs.
			if (max < min || initialVal > max || initialVal < min) {
				MessageBox.Show("Initial value (" + initialVal.ToString("D") + ") outside MIN(" + min.ToString("D") + ") to MAX(" + max.ToString("D") + ") range!", "Query Value Error");
				Load += delegate { Close(); };
			}
			if (caption != null) {
				this.Text = caption;
			}
			if (qLbl != null) {
				queryValLbl.Text = qLbl;
			}
			queryValTxt.Text = divVal.ToString("D");
		}

		/// <summary>
		/// With no caption or label given, the form starts at 0 with the full 32-bit signed range.
		/// </summary>
		public QueryForm() : this(null, null, 0L, -2147483648L, 2147483647L)
		{
		}

		private void queryValTxt_Leave(object sender, EventArgs e)
		{
			if (queryValTxt.BackColor == Color.Yellow) {
				queryValTxt_Process(sender);
			}
		}

		private void queryValTxt_KeyPress(object sender, KeyPressEventArgs e)
		{
			TextBox txtBox = (TextBox)sender;
			if (txtBox.ReadOnly == true) {
				e.Handled = true;
			} else if (!showHexChkBx.Checked) {
				Module1.DoubleTextBox_KeyPress(txtBox, e);
			} else {
				Module1.HexTextBox_KeyPress(txtBox, e);
			}
		}

		private void queryValTxt_KeyDown(object sender, KeyEventArgs e)
		{
			TextBox txtBox = (TextBox)sender;
			if (e.KeyCode == Keys.Return) {
				queryValTxt_Process(txtBox);
			} else if (e.KeyCode == Keys.Escape) {
				if (!showHexChkBx.Checked) {
					queryValTxt.Text = divVal.ToString("D");
				} else {
					queryValTxt.Text = divVal.ToString("X");
				}
				// Resetting to Window makes FormClosing skip processing, so Escape and then close
				// keeps the old divVal.
				queryValTxt.BackColor = SystemColors.Window;
			}
		}

		private void queryValTxt_Process(object sender)
		{
			long newVal = divVal;
			long parsedVal = 0L;
			// Cleared first so that Close below raises FormClosing without running this method a
			// second time.
			queryValTxt.BackColor = SystemColors.Window;
			// Out-of-range values are clamped rather than refused: with the N divider's range 1 to
			// 0xFFFF, 70000 gives 65535, and 0 gives 1; hex "1F4" gives 500.
			if (!showHexChkBx.Checked && long.TryParse(queryValTxt.Text, out parsedVal)) {
				if (parsedVal < minVal) {
					newVal = minVal;
				} else if (parsedVal > maxVal) {
					newVal = maxVal;
				} else {
					newVal = parsedVal;
				}
			} else if (showHexChkBx.Checked == true && long.TryParse(queryValTxt.Text, NumberStyles.HexNumber, CultureInfo.CurrentCulture, out parsedVal)) {
				if (parsedVal < minVal) {
					newVal = minVal;
				} else if (parsedVal > maxVal) {
					newVal = maxVal;
				} else {
					newVal = parsedVal;
				}
			}
			// Text that fails to parse leaves divVal at its previous value.
			divVal = newVal;
			Close();
		}

		private void QueryForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (queryValTxt.BackColor != SystemColors.Window) {
				queryValTxt_Process(this);
			}
		}

		private void showHexChkBx_CheckedChanged(object sender, EventArgs e)
		{
			// Text that does not parse in the current base is left unchanged.
			long val = 0L;
			if (showHexChkBx.Checked == true) {
				if (long.TryParse(queryValTxt.Text, out val)) {
					queryValTxt.Text = val.ToString("X");
				}
			} else if (!showHexChkBx.Checked) {
				if (long.TryParse(queryValTxt.Text, NumberStyles.HexNumber, CultureInfo.CurrentCulture, out val)) {
					queryValTxt.Text = val.ToString("D");
				}
			}
		}

		private void initDutBtn_Click(object sender, EventArgs e)
		{
			// The init, write and read buttons report their choice as 0, 1 and 2 in divVal.
			divVal = 0L;
			Close();
		}

		private void writeDutBtn_Click(object sender, EventArgs e)
		{
			divVal = 1L;
			Close();
		}

		private void readDutBtn_Click(object sender, EventArgs e)
		{
			divVal = 2L;
			Close();
		}
	}

}
