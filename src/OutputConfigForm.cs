using System;
using System.Drawing;
using System.Windows.Forms;

namespace Jade_C
{
	/// <summary>
	/// One output clock's settings as the HAL holds them: format, P and N frequencies, P and N
	/// dividers and status. The format and the N divider can be changed here; the panel that
	/// opened the form refreshes it.
	/// </summary>
	public class OutputConfigForm : Form
	{
		private int outClkIndex;
		private bool formRefreshing;
		private ComboBox formatCmbBx;
		private TextBox statusTextBox;
		private TextBox pFreqTextBox;
		private TextBox pDivTextBox;
		private TextBox nFreqTextBox;
		private NumericUpDown nDivNumUD;

		public OutputConfigForm(int outClkId)
		{
			outClkIndex = outClkId;
			formRefreshing = true;
			InitializeComponent();
			Text = "OC" + (outClkIndex + 1) + " Configuration";
			formatCmbBx.Items.AddRange(OutputClockPanel.outFormatNames);
			nDivNumUD.Minimum = OutputClockPanel.outNDivMin;
			nDivNumUD.Maximum = OutputClockPanel.outNDivMax;
			Refresh();
		}

		private void InitializeComponent()
		{
			formatCmbBx = new ComboBox();
			statusTextBox = new TextBox();
			pFreqTextBox = new TextBox();
			pDivTextBox = new TextBox();
			nFreqTextBox = new TextBox();
			nDivNumUD = new NumericUpDown();
			SuspendLayout();
			// One row per setting: its label at the left, its control at x = 130.
			Control[] rowControls = { formatCmbBx, statusTextBox, pFreqTextBox, pDivTextBox, nFreqTextBox, nDivNumUD };
			string[] rowLabels = { "Format:", "Status:", "P Frequency (MHz):", "P Divider:", "N Frequency (MHz):", "N Divider:" };
			for (int row = 0; row < rowControls.Length; row++) {
				Label rowLbl = new Label();
				rowLbl.Location = new Point(8, 14 + 28 * row);
				rowLbl.Size = new Size(118, 16);
				rowLbl.Text = rowLabels[row];
				rowLbl.TextAlign = ContentAlignment.MiddleRight;
				rowControls[row].Location = new Point(130, 12 + 28 * row);
				rowControls[row].Size = new Size(150, 20);
				Controls.Add(rowLbl);
				Controls.Add(rowControls[row]);
			}
			formatCmbBx.Name = "formatCmbBx";
			formatCmbBx.DropDownStyle = ComboBoxStyle.DropDownList;
			formatCmbBx.SelectedIndexChanged += new EventHandler(formatCmbBx_SelectedIndexChanged);
			statusTextBox.ReadOnly = true;
			pFreqTextBox.ReadOnly = true;
			pDivTextBox.ReadOnly = true;
			nFreqTextBox.ReadOnly = true;
			nDivNumUD.Name = "nDivNumUD";
			nDivNumUD.ValueChanged += new EventHandler(nDivNumUD_ValueChanged);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(292, 182);
			Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			StartPosition = FormStartPosition.Manual;
			ResumeLayout(false);
			PerformLayout();
		}

		/// <summary>Shows what the HAL holds for this output.</summary>
		public override unsafe void Refresh()
		{
			hal_api_s* hal = Module1.halApi;
			// Holds off the change handlers while the controls are set from the HAL.
			formRefreshing = true;
			formatCmbBx.SelectedIndex = hal->out_format[outClkIndex];
			statusTextBox.Text = OutputClockPanel.outStatusNames[hal->out_status[outClkIndex]];
			pFreqTextBox.Text = (hal->out_p_freq_hz[outClkIndex] / 1000000.0).ToString("F6");
			pDivTextBox.Text = hal->out_p_div[outClkIndex].ToString();
			nFreqTextBox.Text = (hal->out_n_freq_hz[outClkIndex] / 1000000.0).ToString("F6");
			nDivNumUD.Value = hal->out_n_div[outClkIndex];
			nDivNumUD.Enabled = Module1.OutputUsesN(formatCmbBx.SelectedIndex);
			formRefreshing = false;
			base.Refresh();
		}

		private unsafe void formatCmbBx_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (formRefreshing) {
				return;
			}
			Module1.halApi->out_format[outClkIndex] = formatCmbBx.SelectedIndex;
			OutputConfig_Apply();
		}

		private unsafe void nDivNumUD_ValueChanged(object sender, EventArgs e)
		{
			if (formRefreshing) {
				return;
			}
			Module1.halApi->out_n_div[outClkIndex] = (uint)nDivNumUD.Value;
			OutputConfig_Apply();
		}

		private void OutputConfig_Apply()
		{
			// The main window's panel refresh refreshes this form too; without it, refresh here.
			if (!OutputClockPanel.OutputChangesToHAL(outClkIndex)) {
				Refresh();
			}
		}
	}
}
