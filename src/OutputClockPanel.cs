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
			if (ratio_float == 0.0 | ratio_float < 0.0000001) {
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

	}

}
