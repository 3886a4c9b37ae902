// Placeholder until the HAL issue lands; deleted by it.
internal partial class Module1 {
    internal static unsafe bool __dev_DefaultsForDevType(hal_api_s* inHalS) { throw new System.NotImplementedException(); }
    internal static void BitFieldFile_Parse() { throw new System.NotImplementedException(); }
    internal static void BitfieldsMap_Produce() { throw new System.NotImplementedException(); }
}
