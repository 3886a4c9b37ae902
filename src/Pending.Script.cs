// Placeholder until the Load DUT Configuration File issue lands; deleted by it.
namespace Jade_C {
    public partial class RunScriptForm {
        private void scriptLoadBtn_Click(object sender, System.EventArgs e) { throw new System.NotImplementedException(); }
        private void scriptValidateBtn_Click(object sender, System.EventArgs e) { throw new System.NotImplementedException(); }
        private void scriptExecuteBtn_Click(object sender, System.EventArgs e) { throw new System.NotImplementedException(); }
        private void scriptSaveBtn_Click(object sender, System.EventArgs e) { throw new System.NotImplementedException(); }
        private void scriptSaveAsBtn_Click(object sender, System.EventArgs e) { throw new System.NotImplementedException(); }
        private void scriptInverseBtn_Click(object sender, System.EventArgs e) { throw new System.NotImplementedException(); }
    }
    public partial class InverseIOFreqForm {
        private void inverseIOFreqText_Process(System.Windows.Forms.TextBox caller) { throw new System.NotImplementedException(); }
        private void inverseIODoneButton_Click(object sender, System.EventArgs e) { throw new System.NotImplementedException(); }
    }
}
