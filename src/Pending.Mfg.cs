// Placeholder until the Load DUT Configuration File issue lands; deleted by it.
internal partial class Module1 {
    /// <summary>
    /// Reads a .mfg file into mfgData: each register write as an entry of type 2 (address,
    /// value), each wait as type 3. Returns the entry count, or -1 when the file cannot be read.
    /// </summary>
    internal static unsafe int MfgFile_Read(string fileName, jade_mfg_data_s* mfgData) { throw new System.NotImplementedException(); }
    /// <summary>Writes the HAL's current register image as a .mfg file.</summary>
    internal static unsafe bool MfgFile_Write(string fileName, hal_api_s* halApiS) { throw new System.NotImplementedException(); }
}
