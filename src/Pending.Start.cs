// Placeholder until the start issue lands; deleted by it.
internal partial class Module1 {
    internal static unsafe void GuiLog_Main(__dev_GuiParamS* pGuiS, System.Diagnostics.EventLogEntryType type, string msg, uint moduleId, ushort category) { throw new System.NotImplementedException(); }
    internal static double FrequencyTextBox_Calculate(int baseHz, int num, int den) { throw new System.NotImplementedException(); }
}
namespace Jade_C {
    public partial class InputClockPanel {
        private void InputClockPanel_ControlsRefresh() { throw new System.NotImplementedException(); }
        private void InputClockPanel_StatusRefresh() { throw new System.NotImplementedException(); }
        private void inputFreqText_Process(System.Windows.Forms.TextBox caller) { throw new System.NotImplementedException(); }
        private void inClkEnChkBx_CheckedChanged(object sender, System.EventArgs e) { throw new System.NotImplementedException(); }
        private void inClkInvertChkBx_CheckedChanged(object sender, System.EventArgs e) { throw new System.NotImplementedException(); }
        private void CalcFreq_LoadClicked(object sender, System.EventArgs e) { throw new System.NotImplementedException(); }
    }
    public partial class InputConfigForm {
        private void InputConfigForm_ControlsInit() { throw new System.NotImplementedException(); }
        private void InputConfigForm_ControlsRefresh() { throw new System.NotImplementedException(); }
        private void InputConfigForm_StatusRefresh() { throw new System.NotImplementedException(); }
        private void InputClockChangestoHAL(object sender) { throw new System.NotImplementedException(); }
        private void monStateCmbBx_SelectedIndexChanged(object sender, System.EventArgs e) { throw new System.NotImplementedException(); }
        private void monModeCmbBx_SelectedIndexChanged(object sender, System.EventArgs e) { throw new System.NotImplementedException(); }
        private void ppmMonModeCmbBx_SelectedIndexChanged(object sender, System.EventArgs e) { throw new System.NotImplementedException(); }
        private void ppmAccThresNumUD_ValueChanged(object sender, System.EventArgs e) { throw new System.NotImplementedException(); }
        private void ppmRejThresNumUD_ValueChanged(object sender, System.EventArgs e) { throw new System.NotImplementedException(); }
        private void disableHystChkBx_CheckedChanged(object sender, System.EventArgs e) { throw new System.NotImplementedException(); }
    }
    public class FrequencyCalcForm : System.Windows.Forms.Form {
        public System.Windows.Forms.Button loadButton;
        public uint loadedBaseFreqHz, loadedNum32, loadedDen32;
        public FrequencyCalcForm(uint baseHz, uint num, uint den) { throw new System.NotImplementedException(); }
    }
    public partial class MainForm : System.Windows.Forms.Form {
        /// <summary>Refreshes every input and output clock panel from the HAL.</summary>
        public void PanelsRefresh() { throw new System.NotImplementedException(); }
    }
    public class InputRefMonitorForm : System.Windows.Forms.Form {
        public InputRefMonitorForm(int inClkIndex) { throw new System.NotImplementedException(); }
    }
}
namespace Jade_C {
    internal static class PendingProgram {
        [System.STAThread]
        private static void Main() { throw new System.NotImplementedException(); }
    }
}
