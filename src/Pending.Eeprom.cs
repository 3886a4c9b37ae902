// Placeholder until the EEPROM issue lands; deleted by it.
namespace Jade_C {
    public partial class EEPROMForm {
        private void EEPROMForm_Load(object sender, System.EventArgs e) { throw new System.NotImplementedException(); }
        private void butCreate_Click(object sender, System.EventArgs e) { throw new System.NotImplementedException(); }
        private void butImageBrowse_Click(object sender, System.EventArgs e) { throw new System.NotImplementedException(); }
        private void butWrite_Click(object sender, System.EventArgs e) { throw new System.NotImplementedException(); }
        private void butRead_Click(object sender, System.EventArgs e) { throw new System.NotImplementedException(); }
        private void butStatus_Click(object sender, System.EventArgs e) { throw new System.NotImplementedException(); }
        private void butErase_Click(object sender, System.EventArgs e) { throw new System.NotImplementedException(); }
        private void butDumpFile_Click(object sender, System.EventArgs e) { throw new System.NotImplementedException(); }
        private void butVerifyEeprom_Click(object sender, System.EventArgs e) { throw new System.NotImplementedException(); }
    }
}
