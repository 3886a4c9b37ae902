using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.VisualBasic.CompilerServices;

namespace Jade_C
{
	public partial class OutputClockPanel : Component
	{

		//locates this panel to the right place
		public int Locate()
		{
			Point outLocation = default(Point);
			Point lastLocation = groupBox.Location;
			// Panels stack vertically by index: each takes its height plus a 5-pixel gap, offset
			// 16 pixels below the current top. With height 165, index 2 gives 170*2+0+16 = 356.
			int nextY = Convert.ToInt32(((double)(Convert.ToDouble(groupBox.Size.Height) + 5) * outClkIndex) + Convert.ToDouble(lastLocation.Y) + 16.0f);
			// Returns the bottom edge of this panel, so the caller can size the form to fit the
			// last panel.
			int returnY = Convert.ToInt32(Convert.ToDouble(groupBox.Size.Height) + nextY);
			outLocation = new Point((int)(Module1.formXScale * 13.0), nextY);

			groupBox.Location = outLocation;
				
				
			return returnY;
		}


		public void Refresh(object sender)
		{

			OutputClockPanel_StatusRefresh();
		
		}
		public void Refresh()
		{

			OutputClockPanel_StatusRefresh();
		
		}

		private int outClkIndex;
		//The control array index of this panel
		private bool formRefreshing;
		private string outNumeratorStr;
		private string outDenominatorStr;

		private FrequencyCalcForm outputFreqCalcForm;
		private OutputConfigForm outputConfigForm;

		/// <summary>
		/// Sets the index before Locate runs, since Locate places the panel by outClkIndex.
		/// </summary>
		public OutputClockPanel(int outIndex)
		{
			outClkIndex = outIndex;
			formRefreshing = true;
			InitializeComponent();
			OutputPanel_InitControls();

			Locate();
			OutputClockPanel_StatusRefresh();
		}

		public OutputClockPanel(IContainer container)
		{
			container.Add(this);
			InitializeComponent();
			OutputPanel_InitControls();

			OutputClockPanel_StatusRefresh();
		}


		private void outputClockConfig_Click(object sender, EventArgs e)
		{
			bool retCd = false;
			// Reuses an open settings window for this output if one can be activated; otherwise
			// builds a new one.
			retCd = Module1.FormUtil_TryActivate(outputConfigForm);
			if (retCd == false) {
				outputConfigForm = new OutputConfigForm(outClkIndex);
				Point point =  outputClockConfig.FindForm().Location;
				// Offsets the settings window 20 right and 40 down from the form that holds this
				// panel.
				outputConfigForm.Location =  new Point(point.X + 20, point.Y + 40);
				outputConfigForm.Show();
			}
			return;

		}

		private bool outputNFreqUsed()
		{
			//Determines if outNFreq is relevant for the selected output format
			bool rv = false;
			// Only format indexes 4 and 7 make the N output frequency relevant.
			if (outFormatCmbBx.SelectedIndex == 4 | outFormatCmbBx.SelectedIndex == 7) {
				rv = true;
			} else {
				rv = false;
			}
			return rv;
		}

		private void outPFreq_KeyPress(object sender, KeyPressEventArgs e)
		{
			TextBox txtBox = (TextBox)sender;
			Module1.DoubleTextBox_KeyPress(txtBox, e);
		}

		private void outPFreq_Leave(object sender, EventArgs e)
		{

			// The LemonChiffon background marks an edited, unprocessed entry; leaving without
			// edits does nothing.
			if (outPFreq.BackColor == Color.LemonChiffon) {
				outPFreqText_Process((TextBox)sender);
			}
		}

		/// <summary>
		/// Returns the whole ratio of P to N when it is within about 1e-6 of an integer, else 0.
		/// For example 100/25 gives 4, and 3.9999995 rounds up to 4. A zero N frequency also
		/// returns 0.
		/// </summary>
		private uint isMultiple(double pFreqHz, double nFreqHz)
		{
			if (nFreqHz == 0.0)
				return 0u;
			double ratio = pFreqHz / nFreqHz;
			uint ratio_int = (uint)ratio;
			double ratio_float = ratio - ratio_int;
			if (ratio_float == 0.0 | ratio_float < 0.000001) {
				return ratio_int;
			} else if (ratio_float > 0.999999) {
				return 1 + ratio_int;
			} else {
				return 0;
			}

		}

		private void outNFreq_KeyPress(object sender, KeyPressEventArgs e)
		{
			TextBox txtBox = (TextBox)sender;
			Module1.DoubleTextBox_KeyPress(txtBox, e);
		}

		private void outNFreq_Leave(object sender, EventArgs e)
		{
			if (outNFreq.BackColor == Color.LemonChiffon) {
				outNFreqText_Process((TextBox)sender);
			}
		}


		/// <summary>
		/// The output formats, by the HAL's out_format index; 4 and 7 drive the N pin at its own
		/// frequency (outputNFreqUsed).
		/// </summary>
		internal static readonly string[] outFormatNames = {
			"Disabled", "LVDS", "LVPECL", "HCSL", "2x CMOS (P and N)", "CMOS P only", "CMOS N only", "HSTL (P and N)"
		};
		/// <summary>The status text of the HAL's out_status: 0 off, 1 on, 2 error.</summary>
		internal static readonly string[] outStatusNames = { "Off", "On", "Error" };
		/// <summary>The range of the N divider (N = P / divider) the Divider button asks for.</summary>
		internal const long outNDivMin = 1L;
		internal const long outNDivMax = 0xFFFFL;

		private void OutputPanel_InitControls()
		{
			string ocName = "OC" + (outClkIndex + 1).ToString();

			outFormatCmbBx.Items.AddRange(outFormatNames);
			groupBox.Text = ocName;
			outPFreqLabel.Text = outPFreqLabel.Text.Replace("OCx", ocName);
			outNFreqLabel.Text = outNFreqLabel.Text.Replace("OCx", ocName);
			// As the input panels do: every control carries the clock index.
			groupBox.Tag = outClkIndex;
			foreach (Control control in groupBox.Controls) {
				control.Tag = outClkIndex;
			}
			// The calculator starts as base = P, ratio 1/1.
			outNumeratorStr = "1";
			outDenominatorStr = "1";
		}

		/// <summary>
		/// Shows what the HAL holds for this output: format, P and N frequencies in MHz and the
		/// status. The N frequency can be typed and divided only for the formats that use it.
		/// </summary>
		private unsafe void OutputClockPanel_StatusRefresh()
		{
			hal_api_s* hal = Module1.halApi;
			// Holds off the format handler while the combo box is set from the HAL.
			formRefreshing = true;
			outFormatCmbBx.SelectedIndex = hal->out_format[outClkIndex];
			outPFreq.Text = (hal->out_p_freq_hz[outClkIndex] / 1000000.0).ToString("F6");
			outNFreq.Text = (hal->out_n_freq_hz[outClkIndex] / 1000000.0).ToString("F6");
			outPFreq.BackColor = SystemColors.Window;
			outNFreq.BackColor = SystemColors.Window;
			outNFreq.ReadOnly = !outputNFreqUsed();
			outNFreqDiv.Enabled = outputNFreqUsed();
			outStatusTextBox.Text = outStatusNames[hal->out_status[outClkIndex]];
			Module1.FormUtil_TryRefresh(outputConfigForm);
			formRefreshing = false;
		}

		/// <summary>
		/// Hands a change of output outIndex to the HAL: for the formats that use N, N follows P
		/// through the N divider; the HAL recalculates and builds its registers, and the main
		/// window refreshes the panels. Returns false when there is no main window to refresh.
		/// </summary>
		internal static unsafe bool OutputChangesToHAL(int outIndex)
		{
			hal_api_s* hal = Module1.halApi;
			if (Module1.OutputUsesN(hal->out_format[outIndex])) {
				hal->out_n_freq_hz[outIndex] = hal->out_n_div[outIndex] != 0u ? hal->out_p_freq_hz[outIndex] / hal->out_n_div[outIndex] : 0.0;
			}
			return Module1.HalUtil_ChangesApply(false);
		}

		private void OutputChanges_Apply()
		{
			if (!OutputChangesToHAL(outClkIndex)) {
				OutputClockPanel_StatusRefresh();
			}
		}

		private unsafe void outPFreq_KeyDown(object sender, KeyEventArgs e)
		{
			outFreq_KeyDown((TextBox)sender, e, Module1.halApi->out_p_freq_hz[outClkIndex]);
		}

		private unsafe void outNFreq_KeyDown(object sender, KeyEventArgs e)
		{
			outFreq_KeyDown((TextBox)sender, e, Module1.halApi->out_n_freq_hz[outClkIndex]);
		}

		/// <summary>
		/// As the input panel's frequency box: LemonChiffon marks an edit, Return processes it,
		/// Escape restores the HAL's frequency (freqHz) and marks it Orange.
		/// </summary>
		private void outFreq_KeyDown(TextBox caller, KeyEventArgs e, double freqHz)
		{
			caller.BackColor = Color.LemonChiffon;
			if (e.KeyCode == Keys.Return) {
				if (caller == outPFreq) {
					outPFreqText_Process(caller);
				} else {
					outNFreqText_Process(caller);
				}
			} else if (e.KeyCode == Keys.Escape) {
				caller.Text = (freqHz / 1000000.0).ToString("F6");
				caller.BackColor = Color.Orange;
			}
		}

		private unsafe void outPFreqText_Process(TextBox caller)
		{
			double freqMHz = 0.0;
			// Text that does not parse leaves the HAL as it is; the refresh shows its value again.
			if (double.TryParse(caller.Text, out freqMHz)) {
				Module1.halApi->out_p_freq_hz[outClkIndex] = freqMHz * 1000000.0;
			}
			OutputChanges_Apply();
		}

		private unsafe void outNFreqText_Process(TextBox caller)
		{
			hal_api_s* hal = Module1.halApi;
			double freqMHz = 0.0;
			uint nDiv = 0u;
			// N counts only for the formats that use it, and only as P over a whole number; any
			// other entry is refused and the refresh shows the old value again.
			if (outputNFreqUsed() && double.TryParse(caller.Text, out freqMHz)) {
				nDiv = isMultiple(hal->out_p_freq_hz[outClkIndex], freqMHz * 1000000.0);
			}
			if (nDiv != 0u) {
				hal->out_n_div[outClkIndex] = nDiv;
				OutputChanges_Apply();
			} else {
				OutputClockPanel_StatusRefresh();
			}
		}

		private unsafe void outPFreqCalc_Click(object sender, EventArgs e)
		{
			uint num = uint.Parse(outNumeratorStr);
			uint den = uint.Parse(outDenominatorStr);
			// Seeds the calculator with the last ratio loaded, so base * num / den is the current P.
			outputFreqCalcForm = new FrequencyCalcForm((uint)Math.Round(Module1.halApi->out_p_freq_hz[outClkIndex] * den / num), num, den);
			outputFreqCalcForm.Text = "Calculate OC" + (outClkIndex + 1) + "P Frequency";
			outputFreqCalcForm.loadButton.Click += outPFreqCalc_LoadClicked;
			outputFreqCalcForm.ShowDialog();
			outputFreqCalcForm.Dispose();
		}

		private unsafe void outPFreqCalc_LoadClicked(object sender, EventArgs e)
		{
			outNumeratorStr = outputFreqCalcForm.loadedNum32.ToString();
			outDenominatorStr = outputFreqCalcForm.loadedDen32.ToString();
			Module1.halApi->out_p_freq_hz[outClkIndex] = (double)outputFreqCalcForm.loadedBaseFreqHz * outputFreqCalcForm.loadedNum32 / outputFreqCalcForm.loadedDen32;
			OutputChanges_Apply();
		}

		private unsafe void outNFreqDiv_Click(object sender, EventArgs e)
		{
			QueryForm queryForm = new QueryForm("OC" + (outClkIndex + 1) + " N Divider", "P / N", Module1.halApi->out_n_div[outClkIndex], outNDivMin, outNDivMax);
			queryForm.ShowDialog();
			outNFreqDiv_Set(queryForm.divVal);
			queryForm.Dispose();
		}

		/// <summary>The N divider the QueryForm gave: P / divVal becomes N.</summary>
		private unsafe void outNFreqDiv_Set(long divVal)
		{
			Module1.halApi->out_n_div[outClkIndex] = (uint)divVal;
			OutputChanges_Apply();
		}

		private unsafe void outFormatCmbBx_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (formRefreshing) {
				return;
			}
			Module1.halApi->out_format[outClkIndex] = outFormatCmbBx.SelectedIndex;
			OutputChanges_Apply();
		}
	}

}
