using System.Windows.Forms;

/// <summary>
/// The settings and state that the forms share: the HAL state and the board that the start
/// creates, the modes the main window sets, and the character tests of the text boxes.
/// </summary>
internal partial class Module1 {
    /// <summary>The FTDI status of the last failed board call, for zlJadeIo_UsbError.</summary>
    internal static uint wo;
    /// <summary>Which EEPROM the board's SPI reaches: the DUT's own, or the board's.</summary>
    internal static __dev_BoardModes wm = __dev_BoardModes.OFF_BOARD_EVAL;
    internal static bool JADE_CUSTOMER_VERSION = true;
    internal static bool JADE_AUTO_RESET_DUT;
    internal static bool SUDisableCalcChkBxIsChecked;
    internal static uint EEPROMPageSize = 32u;
    internal static bool Reserve12Bytes;
    internal static float formXScale = 1.0f;
    internal static float formYScale = 1.0f;

    /// <summary>The HAL state, the board handle and the GUI parameters the forms share.</summary>
    internal static unsafe hal_api_s* halApi;
    internal static unsafe zlJadeIo_HandleS* evalBoard;
    internal static unsafe __dev_GuiParamS* guiParams;
    /// <summary>The main window: the clock panels and the log box.</summary>
    internal static Jade_C.MainForm mainForm;

    /// <summary>
    /// Hands a change to the HAL: CALC EXPERT first when asked, then CALC HAL, and BUILD REG when
    /// those pass; the main window refreshes its panels. False when there is no main window.
    /// </summary>
    internal static unsafe bool HalUtil_ChangesApply(bool calcExpert) {
        if ((!calcExpert || HalUtil_CalcExpert(guiParams, halApi)) && HalUtil_CalcHal(guiParams, halApi)) {
            HalUtil_BuildReg(guiParams, halApi);
        }

        if (mainForm == null) {
            return false;
        }

        mainForm.PanelsRefresh();
        return true;
    }

    internal static bool IsDoubleChar(sbyte c) {
        return (c >= '0' && c <= '9') || c == '.' || c == '\b';
    }

    internal static bool IsHexidecimalChar(sbyte c) {
        return (c >= '0' && c <= '9') || (c >= 'a' && c <= 'f') || (c >= 'A' && c <= 'F') || c == '\b';
    }

    internal static bool IsIntegerChar(sbyte c) {
        return (c >= '0' && c <= '9') || c == '-' || c == '\b';
    }

    internal static bool IsWholeNumberChar(sbyte c) {
        return (c >= '0' && c <= '9') || c == '\b';
    }
}

/// <summary>A combo box item: the text shown and the value it stands for.</summary>
internal class ComboBoxPair {
    public string Text;
    public int Value;

    public ComboBoxPair(string text, int value) {
        Text = text;
        Value = value;
    }

    public override string ToString() {
        return Text;
    }
}
