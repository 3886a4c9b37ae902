// Placeholder until the Register View issue lands; deleted by it.
namespace Jade_C {
    public partial class RegisterForm {
        private void InitializeRegisterControls() { throw new System.NotImplementedException(); }
        private void RegisterForm_StatusRefresh() { throw new System.NotImplementedException(); }
        private void UpdateRegisterNameColor() { throw new System.NotImplementedException(); }
        private void regValHex_Process(System.Windows.Forms.TextBox regValHexTxt) { throw new System.NotImplementedException(); }
        private void bfName_DoubleClick(object sender, System.EventArgs e) { throw new System.NotImplementedException(); }
        private void BitfieldRefresh() { throw new System.NotImplementedException(); }
        private void bitValue_Process(System.Windows.Forms.MaskedTextBox bitValueTxt) { throw new System.NotImplementedException(); }
        private void RegDumpBtn_Click(object sender, System.EventArgs e) { throw new System.NotImplementedException(); }
    }
}
