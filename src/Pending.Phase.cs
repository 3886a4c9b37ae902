// Placeholder until the Phase Measurement issue lands; deleted by it.
namespace Jade_C {
    public partial class PhaseMeasureForm {
        private void PhaseMeasureForm_Load(object sender, System.EventArgs e) { throw new System.NotImplementedException(); }
        private void signalACmbBox_SelectedIndexChanged(object sender, System.EventArgs e) { throw new System.NotImplementedException(); }
        private void signalBCmbBox_SelectedIndexChanged(object sender, System.EventArgs e) { throw new System.NotImplementedException(); }
        private void signalAInvertChkBox_CheckedChanged(object sender, System.EventArgs e) { throw new System.NotImplementedException(); }
        private void signalBInvertChkBox_CheckedChanged(object sender, System.EventArgs e) { throw new System.NotImplementedException(); }
        private void timeBaseCmbBox_SelectedIndexChanged(object sender, System.EventArgs e) { throw new System.NotImplementedException(); }
        private void startButton_Click(object sender, System.EventArgs e) { throw new System.NotImplementedException(); }
        private void resetButton_Click(object sender, System.EventArgs e) { throw new System.NotImplementedException(); }
    }
}
