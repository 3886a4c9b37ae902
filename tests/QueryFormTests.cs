/*
 * Exercises QueryForm's parsing, clamping, hex display and Escape through private handlers called
 * by reflection.
 */
using System.Windows.Forms;
using Jade_C;
using Xunit;

public class QueryFormTests
{
    [Theory]
    [InlineData(false, "99", 10L)]
    [InlineData(false, "-3", 1L)]
    [InlineData(false, "7", 7L)]
    [InlineData(false, "x", 5L)]
    [InlineData(true, "A", 10L)]
    [InlineData(true, "0", 1L)]
    public void ProcessClampsToTheRangeAndKeepsTheValueOnBadText(bool hex, string text, long expected)
    {
        // With range 1 to 10 and a start of 5, 99 clamps to 10 and -3 to 1, and unparsable text
        // keeps 5. In hex mode "A" reads as 10, while "0" clamps to 1.
        using (QueryForm form = new QueryForm("Divider", "N", 5, 1, 10))
        {
            form.showHexChkBx.Checked = hex;
            form.queryValTxt.Text = text;
            TestSupport.Call(form, "queryValTxt_Process", form);
            Assert.Equal(expected, form.divVal);
        }
    }

    [Fact]
    public void HexModeConvertsTheShownValueBothWays()
    {
        using (QueryForm form = new QueryForm("Divider", "N", 255, 0, 1000))
        {
            form.showHexChkBx.Checked = true;
            Assert.Equal("FF", form.queryValTxt.Text);
            form.showHexChkBx.Checked = false;
            Assert.Equal("255", form.queryValTxt.Text);
        }
    }

    [Fact]
    public void EscapeRestoresTheStoredValue()
    {
        using (QueryForm form = new QueryForm("Divider", "N", 12, 0, 100))
        {
            form.queryValTxt.Text = "44";
            // Escape drops the typed 44, restoring both the text and divVal to 12.
            TestSupport.Call(form, "queryValTxt_KeyDown", form.queryValTxt, new KeyEventArgs(Keys.Escape));
            Assert.Equal("12", form.queryValTxt.Text);
            Assert.Equal(12L, form.divVal);
        }
    }
}
