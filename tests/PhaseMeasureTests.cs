using System.Windows.Forms;
using Jade_C;
using Xunit;
using static TestSupport;

// A phase measurement through PhaseMeasureForm's handlers on the board stand-in, whose model takes
// each clock's period from its divider registers (an inverted clock rises half a period earlier).
public unsafe class PhaseMeasureTests
{
    private static void Invoke(object target, string method)
    {
        Call(target, method, null, null);
    }

    [Fact]
    public void MeasuresBetweenTwoOutputsAndFollowsInversion()
    {
        Hal();
        double savedVco = Module1.halApi->vco_freq_hz;
        zlJadeIo_HandleS* savedBoard = Module1.evalBoard;
        zlJadeIo_HandleS* h = OpenBoard();
        Module1.halApi->vco_freq_hz = 1e9;
        Module1.evalBoard = h;
        // OC1 divides the VCO by 100, OC2 by 40.
        byte* div = stackalloc byte[] { 100, 0, 0 };
        Module1.zlJadeIo_DutRegWrite(h, 0x201, 3, div);
        div[0] = 40;
        Module1.zlJadeIo_DutRegWrite(h, 0x211, 3, div);
        try {
            using (PhaseMeasureForm form = new PhaseMeasureForm()) {
                Invoke(form, "PhaseMeasureForm_Load");
                Field<ComboBox>(form, "signalACmbBox").SelectedIndex = 3;
                Field<ComboBox>(form, "signalBCmbBox").SelectedIndex = 4;
                Assert.False(Field<Button>(form, "startButton").Enabled);
                Field<ComboBox>(form, "timeBaseCmbBox").SelectedIndex = 1;
                Assert.True(Field<Button>(form, "startButton").Enabled);
                Assert.Equal("2.000 ns", Field<Label>(form, "txtTimeBasePeriod").Text);
                TextBox result = Field<TextBox>(form, "measurementTextBox");
                Invoke(form, "startButton_Click");
                Assert.Equal("-60.000", result.Text);
                // The HAL's VCO changes while the form is open: Start scales by the period it gives now.
                Module1.halApi->vco_freq_hz = 2e9;
                Field<CheckBox>(form, "signalBInvertChkBox").Checked = true;
                Invoke(form, "startButton_Click");
                Assert.Equal("-40.000", result.Text);
                Assert.Equal("1.000 ns", Field<Label>(form, "txtTimeBasePeriod").Text);
                Invoke(form, "resetButton_Click");
                Assert.Equal("", result.Text);
            }
        }
        finally {
            Module1.evalBoard = savedBoard;
            Module1.halApi->vco_freq_hz = savedVco;
            CloseBoard(h);
        }
    }
}
