/*
 * Drives OutputClockPanel for output 0, shown as OC1, through private handlers reached by
 * reflection via TestSupport, and checks what lands in Module1.halApi and its register map. Each
 * test re-runs init_api and seeds format 4, P at 100 MHz and an N divider of 4. These are pushed
 * by OutputChangesToHAL before the panel is built, so the panel starts from them. Typed text is in
 * MHz while the HAL holds Hz.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Jade_C;
using Xunit;

public unsafe class OutputClockTests : IDisposable
{
    /// <summary>
    /// Module1.mainForm is static and nulled for each test, so it is captured here and put back in
    /// Dispose.
    /// </summary>
    private readonly MainForm savedMainForm = Module1.mainForm;
    private readonly OutputClockPanel panel;

    public OutputClockTests()
    {
        Module1.init_api(TestSupport.Hal());
        // The panels refresh themselves when there is no main window.
        Module1.mainForm = null;
        Module1.SUDisableCalcChkBxIsChecked = false;
        hal_api_s* hal = Module1.halApi;
        hal->out_format[0] = 4;
        hal->out_p_freq_hz[0] = 100e6;
        hal->out_n_div[0] = 4;
        OutputClockPanel.OutputChangesToHAL(0);
        panel = new OutputClockPanel(0);
    }

    public void Dispose()
    {
        panel.Dispose();
        Module1.mainForm = savedMainForm;
    }

    private T Field<T>(string name)
    {
        return TestSupport.Field<T>(panel, name);
    }

    private void Invoke(string method, params object[] args)
    {
        TestSupport.Call(panel, method, args);
    }

    private void Type(TextBox box, string text, Keys key)
    {
        box.Text = text;
        // Sets the text, then raises the key handler of the box typed into; any box other than
        // outPFreq goes to the N handler.
        Invoke(box == panel.outPFreq ? "outPFreq_KeyDown" : "outNFreq_KeyDown", box, new KeyEventArgs(key));
    }

    [Fact]
    public void PFrequencyTypedIntoOC1ReachesTheHalAndItsDividerRegister()
    {
        Assert.Equal("OC1", panel.groupBox.Text);
        // N keeps its divider of 4, so 125 MHz gives N = 125 / 4 = 31.25 MHz. The P divider is the
        // VCO over P, rounded, held in the three bytes from 0x201.
        Type(panel.outPFreq, "125", Keys.Return);
        hal_api_s* hal = Module1.halApi;
        Assert.Equal(125e6, hal->out_p_freq_hz[0]);
        Assert.Equal(31.25e6, hal->out_n_freq_hz[0]);
        Assert.Equal("125.000000", panel.outPFreq.Text);
        Assert.Equal((uint)Math.Round(hal->vco_freq_hz / 125e6), hal->out_p_div[0]);
        Assert.Equal(hal->out_p_div[0], RegBytes(0x201, 3));
    }

    [Theory]
    [InlineData(4, "30")]
    [InlineData(1, "50")]
    public void NFrequencyNotPOverAWholeNumberOrUnusedIsRefused(int format, string text)
    {
        Module1.halApi->out_format[0] = format;
        panel.Refresh();
        // With P at 100 MHz, 30 is not P over a whole number (100 / 30 ≈ 3.33). Format 1 has no N,
        // so 50 is refused even though 100 / 50 = 2.
        Type(panel.outNFreq, text, Keys.Return);
        Assert.Equal(25e6, Module1.halApi->out_n_freq_hz[0]);
        Assert.Equal(4u, Module1.halApi->out_n_div[0]);
        Assert.Equal("25.000000", panel.outNFreq.Text);
    }

    [Fact]
    public void NFrequencyPOverAWholeNumberSetsTheDivider()
    {
        Type(panel.outNFreq, "20", Keys.Return);
        Assert.Equal(5u, Module1.halApi->out_n_div[0]);
        Assert.Equal(20e6, Module1.halApi->out_n_freq_hz[0]);
    }

    [Fact]
    public void EscapeRestoresTheHalFrequency()
    {
        Type(panel.outPFreq, "7", Keys.Escape);
        Assert.Equal("100.000000", panel.outPFreq.Text);
        Assert.Equal(Color.Orange, panel.outPFreq.BackColor);
        Assert.Equal(100e6, Module1.halApi->out_p_freq_hz[0]);
    }

    [Fact]
    public void NDividerFromTheQueryFormMakesN()
    {
        // The form parses "10" into divVal, which outNFreqDiv_Set applies: N becomes 100 / 10 = 10
        // MHz, and the divider sits in two bytes from 0x204.
        using (QueryForm query = new QueryForm("OC1 N Divider", "P / N", 4, OutputClockPanel.outNDivMin, OutputClockPanel.outNDivMax)) {
            query.queryValTxt.Text = "10";
            TestSupport.Call(query, "queryValTxt_Process", query);
            Invoke("outNFreqDiv_Set", query.divVal);
        }
        Assert.Equal(10u, Module1.halApi->out_n_div[0]);
        Assert.Equal("10.000000", panel.outNFreq.Text);
        Assert.Equal(10u, RegBytes(0x204, 2));
    }

    [Fact]
    public void NDividerOutsideTheQueryRangeIsToldAndTheQueryClosesAtOnce()
    {
        Module1.halApi->out_n_div[0] = 0;
        string shown = "";
        // Answering closes each form that opens and logs its type and title. A divider of 0 is
        // outside the query's range, so only the error box appears and no QueryForm follows.
        TestSupport.Answering(f => { shown += f.GetType().Name + ":" + f.Text + ";"; f.Close(); },
                              () => Invoke("outNFreqDiv_Click", null, EventArgs.Empty));
        Assert.StartsWith("MessageBoxForm:Query Value Error;", shown);
        Assert.DoesNotContain("QueryForm", shown);
        Assert.Equal("0.000000", panel.outNFreq.Text);
    }

    [Fact]
    public void FormatWithoutNReachesTheHalAndClearsAndLocksTheNFrequency()
    {
        ComboBox format = Field<ComboBox>("outFormatCmbBx");
        format.SelectedIndex = 1;
        Assert.Equal(1, Module1.halApi->out_format[0]);
        Assert.Equal(0.0, Module1.halApi->out_n_freq_hz[0]);
        Assert.Equal("0.000000", panel.outNFreq.Text);
        Assert.True(panel.outNFreq.ReadOnly);
        Assert.False(panel.outNFreqDiv.Enabled);
    }

    [Fact]
    public void CalculatorLoadSetsP()
    {
        // 25 MHz × 5 / 1 loads P = 125 MHz. The divider register held 20 for 100 MHz, as the error
        // test shows, so it now holds 16.
        using (FrequencyCalcForm calc = new FrequencyCalcForm(25000000u, 5u, 1u)) {
            TestSupport.SetField(panel, "outputFreqCalcForm", calc);
            Invoke("outPFreqCalc_LoadClicked", calc.loadButton, EventArgs.Empty);
        }
        Assert.Equal(125e6, Module1.halApi->out_p_freq_hz[0]);
        Assert.Equal("5", Field<string>("outNumeratorStr"));
        Assert.Equal(16u, RegBytes(0x201, 3));
    }

    [Fact]
    public void ImpossiblePFrequencyShowsTheHalErrorAndKeepsTheRegisters()
    {
        // The HAL rejects 5000 MHz: its error text is shown, the status box reads Error, and the
        // divider keeps 20.
        string shown = TestSupport.MessageShown(() => Type(panel.outPFreq, "5000", Keys.Return));
        Assert.Contains("ERROR OC1", shown);
        Assert.Equal("Error", Field<TextBox>("outStatusTextBox").Text);
        Assert.Equal(20u, RegBytes(0x201, 3));
    }

    [Fact]
    public void ConfigFormIsOnePerOutputAndSetsTheNDivider()
    {
        // A second click reuses the config form already open. Setting its N divider to 5 and
        // closing it gives N = 100 / 5 = 20 MHz.
        using (Form host = new Form()) {
            host.Controls.Add(panel.groupBox);
            host.Show();
            Invoke("outputClockConfig_Click", null, EventArgs.Empty);
            OutputConfigForm config = Field<OutputConfigForm>("outputConfigForm");
            Invoke("outputClockConfig_Click", null, EventArgs.Empty);
            Assert.Same(config, Field<OutputConfigForm>("outputConfigForm"));
            ((NumericUpDown)config.Controls["nDivNumUD"]).Value = 5;
            config.Close();
        }
        Assert.Equal(20e6, Module1.halApi->out_n_freq_hz[0]);
        Assert.Equal(5u, RegBytes(0x204, 2));
    }

    // A divider in the register map: its bytes from addr up, least significant first.
    private static uint RegBytes(uint addr, int count)
    {
        // Reading from the highest byte down and shifting left by 8 each step leaves addr's byte
        // lowest; for example, 0x10, 0x00, 0x00 from 0x201 gives 16.
        uint value = 0u;
        for (int i = count - 1; i >= 0; i--) {
            value = value << 8 | Module1.get_reg(Module1.halApi, addr + (uint)i);
        }
        return value;
    }
}
