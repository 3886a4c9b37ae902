/*
 * Covers RunScriptForm as a save, load, validate and execute round trip over every named register.
 * It also covers how bad lines are reported and skipped, the MFG reader on a missing file,
 * InverseIOFreqForm, and the inverse step that rebuilds frequencies from executed registers.
 * Buttons are private handlers called by reflection with the form as sender. Answering runs an
 * action and closes each form it opens, which the tests use to record popups or fill the inverse
 * dialog.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Jade_C;
using Xunit;
using static TestSupport;

public unsafe class ScriptTests
{
    private static void Click(object target, string handler)
    {
        Call(target, handler, target, EventArgs.Empty);
    }

    private static List<uint> Named()
    {
        List<uint> named = new List<uint>();
        for (uint a = 0; a < 2048; a++) if (Module1.jade_reg_name(a) != null) named.Add(a);
        return named;
    }

    private static string Log(RunScriptForm form)
    {
        return Field<RichTextBox>(form, "scriptLogRichText").Text;
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void SavedLoadedValidatedAndExecutedMfgGivesTheSameRegisterImage(bool customerMode)
    {
        Hal();
        List<uint> named = Named();
        Assert.NotEmpty(named);
        // Each named register gets its default plus its address plus one, kept to a byte; for
        // example, address 3 with default 0x10 gets 0x14.
        foreach (uint a in named) Module1.put_reg(Module1.halApi, a, (Module1.jade_regs_defaults(a) + a + 1) & 0xFF);
        byte[] saved = new byte[2048];
        foreach (uint a in named) saved[a] = (byte)Module1.get_reg(Module1.halApi, a);
        string file = Path.GetTempFileName();
        bool wasCustomer = Module1.JADE_CUSTOMER_VERSION;
        List<string> messages = new List<string>();
        try
        {
            using (RunScriptForm form = new RunScriptForm())
            {
                form.scriptFileName.Text = file;
                Click(form, "scriptSaveBtn_Click");
                // Registers are zeroed after saving, so only the loaded file can bring the saved
                // image back.
                foreach (uint a in named) Module1.put_reg(Module1.halApi, a, 0);
                Module1.JADE_CUSTOMER_VERSION = customerMode;
                Answering(f => { messages.Add(f.Text); f.Close(); }, () =>
                {
                    Click(form, "scriptLoadBtn_Click");
                    // In customer mode only Load is clicked, yet the registers still match at the
                    // end, so Load alone restores them there. No popup may appear in either mode.
                    if (!customerMode)
                    {
                        Click(form, "scriptValidateBtn_Click");
                        Assert.Contains("lines: 0 bad", Log(form));
                        Click(form, "scriptExecuteBtn_Click");
                    }
                });
                Assert.Contains("0 bad lines skipped", Log(form));
            }
        }
        finally
        {
            Module1.JADE_CUSTOMER_VERSION = wasCustomer;
            File.Delete(file);
        }
        Assert.Empty(messages);
        foreach (uint a in named) Assert.Equal(saved[a], (byte)Module1.get_reg(Module1.halApi, a));
    }

    [Theory]
    [InlineData("0x{0:X3} 0x1FF")]
    [InlineData("0x800 0x01")]
    [InlineData("0x{0:X3}")]
    [InlineData("WAIT x")]
    public void BadLineIsReportedByLineNumberAndNotExecutedWhileWaitsAreHonoured(string bad)
    {
        Hal();
        uint reg = Named()[0];
        using (RunScriptForm form = new RunScriptForm())
        {
            form.reInitChkBx.Checked = false;
            form.scriptCmdRichText.Text = string.Format("0x{0:X3} 0x11\n" + bad + "\nWAIT 100\n; done", reg);
            Click(form, "scriptValidateBtn_Click");
            Assert.Contains("Line 2:", Log(form));
            Assert.Contains("lines: 1 bad", Log(form));
            Stopwatch watch = Stopwatch.StartNew();
            Click(form, "scriptExecuteBtn_Click");
            Assert.True(watch.ElapsedMilliseconds >= 100);
            Assert.Contains("1 writes and 1 waits, 1 bad lines skipped", Log(form));
            Assert.False(Field<bool>(form, "RunOK"));
        }
        Assert.Equal(0x11u, Module1.get_reg(Module1.halApi, reg));
    }

    [Fact]
    public void MfgReaderRefusesAMissingFile()
    {
        jade_mfg_data_s* mfg = (jade_mfg_data_s*)Zeroed(sizeof(jade_mfg_data_s));
        // A missing file gives -1; the struct is then freed with Marshal.FreeHGlobal.
        Assert.Equal(-1, Module1.MfgFile_Read(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".mfg"), mfg));
        Marshal.FreeHGlobal((IntPtr)mfg);
    }

    [Fact]
    public void InverseFormKeepsTheTypedFrequencyAndHandsTheChosenClockToTheHal()
    {
        Hal();
        using (InverseIOFreqForm form = new InverseIOFreqForm())
        {
            Field<ComboBox>(form, "inverseIOFreqSel").SelectedIndex = 6;
            TextBox text = Field<TextBox>(form, "inverseIOFreqText");
            text.Text = "12.5";
            // "12.5" is accepted and shown with six decimals, while "1.2.3" does not parse and the
            // box keeps 12.500000. Done hands selection 6 and 12.5 MHz to the HAL.
            Call(form, "inverseIOFreqText_Process", text);
            text.Text = "1.2.3";
            Call(form, "inverseIOFreqText_Process", text);
            Assert.Equal("12.500000", text.Text);
            Click(form, "inverseIODoneButton_Click");
            Assert.Equal(DialogResult.OK, form.DialogResult);
        }
        Assert.Equal(6, Module1.halApi->inv_clock_sel);
        Assert.Equal(12.5e6, Module1.halApi->inv_freq_hz);
    }

    [Fact]
    public void InverseOfExecutedRegistersGivesBackTheInputAndOutputFrequencies()
    {
        Hal();
        hal_api_s* hal = Module1.halApi;
        // Input 0 at 25 MHz feeds outputs at 156.25 and 100 MHz. calc_hal and build_regs fill the
        // register map, and get_msg is read until null to drain its messages.
        Module1.init_api(hal);
        hal->in_base_hz[0] = 25000000u;
        hal->in_enable[0] = 1;
        hal->out_p_freq_hz[0] = 156.25e6;
        hal->out_p_freq_hz[1] = 100e6;
        Module1.calc_hal(hal);
        Module1.build_regs(hal);
        while (Module1.get_msg(hal) != null) { }
        string file = Path.GetTempFileName();
        bool wasCustomer = Module1.JADE_CUSTOMER_VERSION;
        Module1.JADE_CUSTOMER_VERSION = false;
        try
        {
            using (RunScriptForm form = new RunScriptForm())
            {
                form.scriptFileName.Text = file;
                Click(form, "scriptSaveBtn_Click");
                // init_api re-initialises the HAL after the save, so the frequencies must come
                // back from the loaded and executed registers and from the inverse dialog,
                // answered with selection 3 at 156.25 MHz.
                Module1.init_api(hal);
                Click(form, "scriptLoadBtn_Click");
                Click(form, "scriptExecuteBtn_Click");
                Answering(f =>
                {
                    Field<ComboBox>(f, "inverseIOFreqSel").SelectedIndex = 3;
                    TextBox text = Field<TextBox>(f, "inverseIOFreqText");
                    text.Text = "156.25";
                    Call(f, "inverseIOFreqText_Process", text);
                    Click(f, "inverseIODoneButton_Click");
                }, () => Click(form, "scriptInverseBtn_Click"));
                Assert.Contains("Inverse configuration done", Log(form));
            }
        }
        finally
        {
            Module1.JADE_CUSTOMER_VERSION = wasCustomer;
            File.Delete(file);
        }
        // The input is checked as base × num / den to three decimals, and the third output's P
        // frequency must be 0.
        Assert.Equal(25e6, (double)hal->in_base_hz[0] * hal->in_num[0] / hal->in_den[0], 3);
        Assert.Equal(new[] { 156.25e6, 100e6, 0 }, new[] { hal->out_p_freq_hz[0], hal->out_p_freq_hz[1], hal->out_p_freq_hz[2] });
    }
}
