using System;
using System.Diagnostics;

/// <summary>The main window's log and the input frequency text the panels show.</summary>
internal partial class Module1 {
    /// <summary>
    /// Appends the message to the main window's log box, and nowhere else. Without a main window
    /// the message is dropped.
    /// </summary>
    internal static unsafe void GuiLog_Main(__dev_GuiParamS* pGuiS, EventLogEntryType type, string msg, uint moduleId, ushort category) {
        if (mainForm != null) {
            mainForm.logTextBox.AppendText(msg + Environment.NewLine);
        }
    }

    /// <summary>
    /// The frequency base Hz * num / den in MHz: 25000000 * 4 / 1 gives 100.0. A zero denominator
    /// (an unused input) gives 0.
    /// </summary>
    internal static double FrequencyTextBox_Calculate(int baseHz, int num, int den) {
        if (den == 0) {
            return 0.0;
        }

        return (double)baseHz * num / den / 1e6;
    }
}
