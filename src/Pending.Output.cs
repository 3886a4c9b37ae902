// Placeholder until the output clock issue lands; deleted by it.
namespace Jade_C {
    public partial class OutputClockPanel {
        private void OutputPanel_InitControls() { throw new System.NotImplementedException(); }
        private void OutputClockPanel_StatusRefresh() { throw new System.NotImplementedException(); }
        private void outPFreq_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) { throw new System.NotImplementedException(); }
        private void outNFreq_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) { throw new System.NotImplementedException(); }
        private void outPFreqText_Process(System.Windows.Forms.TextBox caller) { throw new System.NotImplementedException(); }
        private void outNFreqText_Process(System.Windows.Forms.TextBox caller) { throw new System.NotImplementedException(); }
        private void outPFreqCalc_Click(object sender, System.EventArgs e) { throw new System.NotImplementedException(); }
        private void outNFreqDiv_Click(object sender, System.EventArgs e) { throw new System.NotImplementedException(); }
        private void outFormatCmbBx_SelectedIndexChanged(object sender, System.EventArgs e) { throw new System.NotImplementedException(); }
    }
    public class OutputConfigForm : System.Windows.Forms.Form {
        public OutputConfigForm(int outClkIndex) { throw new System.NotImplementedException(); }
    }
}
