namespace Jade_C
{
    using System;
    using System.Windows.Forms;

    public partial class PhaseMeasureForm
    {
        // The DUT's phase measurement block (RegisterMap.txt, Test tab): control (bit 0 start, bit 1
        // reset, bits 2/3 invert A/B, bit 7 done), signal select (A bits 2..0, B bits 6..4), time
        // base (VCO / 2^n) and the signed 32-bit result in time-base ticks, least significant first.
        private const ushort PM_CTRL = 0x700;
        private const ushort PM_SEL = 0x701;
        private const ushort PM_RESULT = 0x703;

        private void PhaseMeasureForm_Load(object sender, EventArgs e)
        {
            string[] signals = { "IC1", "IC2", "IC3", "OC1", "OC2", "OC3" };
            for (int i = 0; i < signals.Length; i++)
            {
                this.signalACmbBox.Items.Add(new ComboBoxPair(signals[i], i));
                this.signalBCmbBox.Items.Add(new ComboBoxPair(signals[i], i));
            }
            string[] timeBases = { "VCO", "VCO / 2", "VCO / 4", "VCO / 8" };
            for (int i = 0; i < timeBases.Length; i++)
            {
                this.timeBaseCmbBox.Items.Add(new ComboBoxPair(timeBases[i], i));
            }
            this.PhaseMeasureForm_ControlsRefresh();
        }

        /// <summary>Start needs two signals and a time base; a changed choice clears the result.</summary>
        private void PhaseMeasureForm_ControlsRefresh()
        {
            this.startButton.Enabled = this.signalACmbBox.SelectedIndex >= 0 && this.signalBCmbBox.SelectedIndex >= 0
                                       && this.timeBaseCmbBox.SelectedIndex >= 0;
            this.measurementTextBox.Text = "";
        }

        private void signalACmbBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.PhaseMeasureForm_ControlsRefresh();
        }

        private void signalBCmbBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.PhaseMeasureForm_ControlsRefresh();
        }

        private void signalAInvertChkBox_CheckedChanged(object sender, EventArgs e)
        {
            this.PhaseMeasureForm_ControlsRefresh();
        }

        private void signalBInvertChkBox_CheckedChanged(object sender, EventArgs e)
        {
            this.PhaseMeasureForm_ControlsRefresh();
        }

        private void timeBaseCmbBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.TimeBasePeriod_Refresh();
            this.PhaseMeasureForm_ControlsRefresh();
        }

        /// <summary>The time base is the HAL's VCO as it is now, divided by 2^n; its period in ns.</summary>
        private unsafe void TimeBasePeriod_Refresh()
        {
            double vcoHz = Module1.halApi->vco_freq_hz;
            this.timeBasePeriod = vcoHz > 0.0 ? (1 << this.timeBaseCmbBox.SelectedIndex) * 1e9 / vcoHz : 0.0;
            this.txtTimeBasePeriod.Text = this.timeBasePeriod.ToString("0.000") + " ns";
        }

        /// <summary>
        /// Selects the signals and time base, starts the measurement, waits for its done bit and
        /// shows the result (ticks times the time-base period) in ns.
        /// </summary>
        private unsafe void startButton_Click(object sender, EventArgs e)
        {
            if (!Module1.zljadeio_BoardConnected(Module1.evalBoard))
            {
                Module1.MessageError("The evaluation board is not connected!", "Phase Measurement");
                return;
            }
            byte* regs = stackalloc byte[4];
            regs[0] = (byte)(((ComboBoxPair)this.signalACmbBox.SelectedItem).Value
                             | (((ComboBoxPair)this.signalBCmbBox.SelectedItem).Value << 4));
            regs[1] = (byte)((ComboBoxPair)this.timeBaseCmbBox.SelectedItem).Value;
            int status = Module1.zlJadeIo_DutRegWrite(Module1.evalBoard, PM_SEL, 2, regs);
            regs[0] = (byte)(1 | (this.signalAInvertChkBox.Checked ? 4 : 0) | (this.signalBInvertChkBox.Checked ? 8 : 0));
            if (status == 0)
            {
                status = Module1.zlJadeIo_DutRegWrite(Module1.evalBoard, PM_CTRL, 1, regs);
            }
            for (int i = 0; status == 0 && (regs[0] & 0x80) == 0 && i < 100; i++)
            {
                status = Module1.zlJadeIo_DutRegRead(Module1.evalBoard, PM_CTRL, 1, regs);
            }
            if (status != 0 || (regs[0] & 0x80) == 0)
            {
                Module1.MessageError("The phase measurement did not complete (USB error " + Module1.zlJadeIo_UsbError() + ").", "Phase Measurement");
                return;
            }
            status = Module1.zlJadeIo_DutRegRead(Module1.evalBoard, PM_RESULT, 4, regs);
            if (status == 0)
            {
                this.TimeBasePeriod_Refresh();
                this.measurementTextBox.Text = (*(int*)regs * this.timeBasePeriod).ToString("0.000");
            }
        }

        private unsafe void resetButton_Click(object sender, EventArgs e)
        {
            this.measurementTextBox.Text = "";
            byte reset = 2;
            if (Module1.zljadeio_BoardConnected(Module1.evalBoard))
            {
                Module1.zlJadeIo_DutRegWrite(Module1.evalBoard, PM_CTRL, 1, &reset);
            }
        }
    }
}
