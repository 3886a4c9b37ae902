// Placeholder until the HAL core lands (regTabs); deleted then.
internal partial class Module1 {
    internal static int[] regTabs;
}
