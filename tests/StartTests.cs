/*
 * Drives the main window and its child forms the way a user would, and checks that each action
 * reaches the shared HAL state and register image in Module1. Each test builds a MainForm inside a
 * using block, because building it creates or attaches the static HAL, board handle and GUI
 * parameters, and disposing it clears Module1.mainForm. Private controls and handlers are reached
 * through the reflection helpers in TestSupport. Modal dialogs are answered by a timer that runs
 * while the menu click blocks. The board tests connect, move registers between GUI and DUT, and
 * always disconnect again, since the board state is process-wide.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Jade_C;
using Xunit;
using static TestSupport;

public unsafe class StartTests
{
    /// <summary>
    /// Reads the form's private inputPanels array; the tests use index 0 for IC1, 1 for IC2 and 2
    /// for IC3.
    /// </summary>
    private static InputClockPanel Ic(MainForm form, int index)
    {
        return Field<InputClockPanel[]>(form, "inputPanels")[index];
    }

    /// <summary>
    /// Simulates typing into a box and pressing Enter: the text is set first, then the named
    /// private KeyDown handler is invoked by reflection with the box as sender and a Return key
    /// event.
    /// </summary>
    private static void Type(object target, TextBox box, string handler, string text)
    {
        box.Text = text;
        Call(target, handler, box, new KeyEventArgs(Keys.Return));
    }

    [Fact]
    public void MainWindowStartsWithTheHalAndItsSixClockPanels()
    {
        using (MainForm form = new MainForm())
        {
            Assert.Same(form, Module1.mainForm);
            // This compares raw pointers, so the GUI parameters must hold the very board handle
            // Module1 owns, not a copy.
            Assert.True(Module1.guiParams->evalHandle == Module1.evalBoard);
            Assert.Equal(1, Module1.halApi->api_version);
            Control[] inputs = Field<Panel>(form, "inputsPanel").Controls.Cast<Control>().ToArray();
            Control[] outputs = Field<Panel>(form, "outputsPanel").Controls.Cast<Control>().ToArray();
            Assert.Equal(new[] { "IC1", "IC2", "IC3" }, inputs.Select(c => c.Text));
            Assert.Equal(new[] { "OC1", "OC2", "OC3" }, outputs.Select(c => c.Text));
            Assert.All(inputs, c => Assert.Equal(13, c.Left));
            // Each panel's bottom lies above the next one's top, so the three input panels are
            // stacked without overlap in IC1, IC2, IC3 order.
            Assert.True(inputs[0].Bottom < inputs[1].Top && inputs[1].Bottom < inputs[2].Top);
        }
        // Disposing the form is what detaches it from Module1.
        Assert.Null(Module1.mainForm);
    }

    [Theory]
    [InlineData("125", 125000000u, 1u)]
    [InlineData("161.1328125", 322265625u, 2u)]
    public void FrequencyTypedIntoIc1ReachesTheHalItsDividersAndRegisters(string text, uint baseHz, uint den)
    {
        using (MainForm form = new MainForm())
        {
            InputClockPanel ic1 = Ic(form, 0);
            Type(ic1, Field<TextBox>(ic1, "inFreqTextBox"), "inFreqTextBox_KeyDown", text);
            // Worked case: 161.1328125 MHz is held as base 322265625 Hz with denominator 2, since
            // 322265625 / 2 = 161132812.5 Hz; 125 MHz needs only denominator 1.
            Assert.Equal(baseHz, Module1.halApi->in_base_hz[0]);
            Assert.Equal(den, Module1.halApi->in_den[0]);
            uint div20 = Module1.halApi->in_div20[0];
            Assert.NotEqual(0u, div20);
            // Register 0x101 holds the low byte of the computed divider, so the calculation also
            // wrote the register image.
            Assert.Equal(div20 & 0xFF, Module1.get_reg(Module1.halApi, 0x101));
            Assert.Equal(decimal.Parse(text).ToString("F6"), Field<TextBox>(ic1, "inFreqTextBox").Text);
            Assert.Contains("CALC HAL", form.logTextBox.Text);
        }
    }

    [Fact]
    public void TextThatDoesNotParseKeepsTheOldFrequency()
    {
        using (MainForm form = new MainForm())
        {
            InputClockPanel ic2 = Ic(form, 1);
            TextBox box = Field<TextBox>(ic2, "inFreqTextBox");
            Type(ic2, box, "inFreqTextBox_KeyDown", "25");
            // "2.5.0" does not parse, so the 25 MHz from the previous entry stays and the box is
            // rewritten with the old value.
            Type(ic2, box, "inFreqTextBox_KeyDown", "2.5.0");
            Assert.Equal(25000000u, Module1.halApi->in_base_hz[1]);
            Assert.Equal("25.000000", box.Text);
        }
    }

    [Fact]
    public void CheckboxesReachTheHalButARefreshDoesNotRecalculate()
    {
        using (MainForm form = new MainForm())
        {
            InputClockPanel ic3 = Ic(form, 2);
            Field<CheckBox>(ic3, "inClkInvertChkBx").Checked = true;
            Assert.Equal(1, Module1.halApi->in_invert[2]);
            // Checking invert must set bit 1 of register 0x120 as well as the HAL field.
            Assert.Equal(2u, Module1.get_reg(Module1.halApi, 0x120) & 2u);

            // The log is captured so the test can prove that PanelsRefresh only copies HAL values
            // into the controls and adds no log line of its own.
            string log = form.logTextBox.Text;
            Module1.halApi->in_enable[2] = 1;
            form.PanelsRefresh();
            Assert.True(Field<CheckBox>(ic3, "inClkEnChkBx").Checked);
            Assert.Equal(log, form.logTextBox.Text);
        }
    }

    [Fact]
    public void CalculatorLoadSetsTheInputAndItsPanel()
    {
        using (MainForm form = new MainForm())
        {
            InputClockPanel ic1 = Ic(form, 0);
            // The calculator is built on its own and typed into directly. The result 25000000 × 25
            // / 4 = 156250000 Hz is shown as 156.250000 MHz, and the numerator "5*5" is evaluated
            // to 25.
            FrequencyCalcForm calc = new FrequencyCalcForm(0u, 1u, 1u);
            Type(calc, Field<TextBox>(calc, "baseFreqTextBox"), "FrequencyCalcText_KeyDown", "25000000");
            Type(calc, Field<TextBox>(calc, "numTextBox"), "FrequencyCalcText_KeyDown", "5*5");
            Type(calc, Field<TextBox>(calc, "denTextBox"), "FrequencyCalcText_KeyDown", "4");
            Assert.Equal("156.250000", Field<TextBox>(calc, "resultTextBox").Text);
            // Placing the calculator in the panel's private field lets the load handler read its
            // values as though the panel had opened it.
            SetField(ic1, "inputFreqCalcForm", calc);
            Call(ic1, "CalcFreq_LoadClicked", calc.loadButton, EventArgs.Empty);
            Assert.Equal(25000000u, Module1.halApi->in_base_hz[0]);
            Assert.Equal(25u, Module1.halApi->in_num[0]);
            Assert.Equal(4u, Module1.halApi->in_den[0]);
            Assert.Equal("156.250000", Field<TextBox>(ic1, "inFreqTextBox").Text);
        }
    }

    [Fact]
    public void InputConfigurationChangesReachTheHalAndItsRegisters()
    {
        using (MainForm form = new MainForm())
        using (InputConfigForm config = new InputConfigForm(1))
        {
            // The form is never shown, so its Load handler is called by hand to fill the controls
            // before they are changed.
            Call(config, "InputConfigForm_Load", config, EventArgs.Empty);
            Field<ComboBox>(config, "monModeCmbBx").SelectedIndex = 1;
            Field<NumericUpDown>(config, "ppmAccThresNumUD").Value = 150;
            Field<CheckBox>(config, "disableHystChkBx").Checked = true;
            Assert.Equal(1, Module1.halApi->in_mon_mode[1]);
            Assert.Equal(150, Module1.halApi->in_ppm_acc_thres[1]);
            Assert.Equal(1, Module1.halApi->in_disable_hyst[1]);
            Assert.Equal(150u, Module1.get_reg(Module1.halApi, 0x115));
            // Masking with 0x4C and expecting 0x44 checks three bits of register 0x114 at once:
            // bits 6 and 2 set and bit 3 clear.
            Assert.Equal(0x44u, Module1.get_reg(Module1.halApi, 0x114) & 0x4Cu);
            Assert.Equal(Module1.halApi->in_hs_div[1].ToString(), Field<TextBox>(config, "highSpeedDivTextBox").Text);
            // An accept threshold above the reject threshold (200) is refused by CALC EXPERT and not built.
            Assert.StartsWith("ERROR IC2", MessageShown(() => Field<NumericUpDown>(config, "ppmAccThresNumUD").Value = 300));
            // The rejected value leaves the earlier register value of 150 untouched.
            Assert.Equal(150u, Module1.get_reg(Module1.halApi, 0x115));
        }
    }

    [Fact]
    public void SuperUserSettingsAndBoardMode()
    {
        using (MainForm form = new MainForm())
        {
            ToolStripMenuItem superUser = Field<ToolStripMenuItem>(form, "superUserMenuItem");
            superUser.Checked = true;
            Field<ToolStripMenuItem>(form, "disableCalcMenuItem").Checked = true;
            Assert.False(Module1.isInCustomerMode());
            Assert.True(Module1.SUDisableCalcChkBxIsChecked);
            // Clearing super-user mode also clears the disable-calc setting, so the two cannot
            // stay on separately.
            superUser.Checked = false;
            Assert.True(Module1.isInCustomerMode());
            Assert.False(Module1.SUDisableCalcChkBxIsChecked);

            // Each EEPROM menu item switches Module1.wm to its board mode.
            Field<ToolStripMenuItem>(form, "dutEepromMenuItem").PerformClick();
            Assert.Equal(__dev_BoardModes.ON_BOARD_EVAL, Module1.wm);
            Field<ToolStripMenuItem>(form, "boardEepromMenuItem").PerformClick();
            Assert.Equal(__dev_BoardModes.OFF_BOARD_EVAL, Module1.wm);
        }
    }

    [Fact]
    public void MonitorWindowShowsTheStatusBitsOfItsInput()
    {
        using (MainForm form = new MainForm())
        using (InputRefMonitorForm monitor = new InputRefMonitorForm(0))
        {
            // Before its input is enabled and given a frequency, status box 0 (ic1_los) starts
            // checked.
            CheckBox los = Field<CheckBox[]>(monitor, "statusChkBx")[0];
            Assert.Equal("ic1_los", los.Text);
            Assert.True(los.Checked);
            Field<CheckBox>(Ic(form, 0), "inClkEnChkBx").Checked = true;
            Type(Ic(form, 0), Field<TextBox>(Ic(form, 0), "inFreqTextBox"), "inFreqTextBox_KeyDown", "25");
            // The monitor only picks up new HAL status when its refresh handler runs.
            Call(monitor, "refreshBtn_Click", monitor, EventArgs.Empty);
            Assert.False(los.Checked);
            Assert.True(Field<CheckBox[]>(monitor, "statusChkBx")[3].Checked);
        }
    }

    /// <summary>
    /// Reads one DUT register straight from the board through a pointer to a local; the call must
    /// return status 0.
    /// </summary>
    private static byte DutReg(ushort regAddr)
    {
        byte regValue;
        Assert.Equal(0, Module1.zlJadeIo_DutRegRead(Module1.evalBoard, regAddr, 1, &regValue));
        return regValue;
    }

    private static void DutRegSet(ushort regAddr, byte regValue)
    {
        Assert.Equal(0, Module1.zlJadeIo_DutRegWrite(Module1.evalBoard, regAddr, 1, &regValue));
    }

    // Board > Connect, answering its dialog with one of its action buttons.
    private static void Connect(MainForm form, Func<QueryForm, Button> action)
    {
        // The menu click blocks in the dialog's modal loop, so Answering's timer finds the
        // QueryForm and clicks the chosen button; the board must report connected afterwards.
        Answering(f => action((QueryForm)f).PerformClick(), () => Field<ToolStripMenuItem>(form, "connectMenuItem").PerformClick());
        Assert.True(Module1.zljadeio_BoardConnected(Module1.evalBoard));
    }

    [Fact]
    public void ConnectThenWriteReadOrInitialiseMovesRegistersBetweenGuiAndDut()
    {
        using (MainForm form = new MainForm())
        {
            ToolStripMenuItem disconnect = Field<ToolStripMenuItem>(form, "disconnectMenuItem");
            // The finally block disconnects even when an assertion fails, so the process-wide
            // board handle is not left connected.
            try
            {
                Assert.False(disconnect.Enabled);
                Module1.put_reg(Module1.halApi, 0x105, 0x5A);
                // Write copies the GUI register image to the DUT, so 0x5A set before connecting
                // must be read back from the device.
                Connect(form, q => q.writeDutBtn);
                Assert.Equal(0x5A, DutReg(0x105));
                DutRegSet(0x107, 0x33);
                disconnect.PerformClick();
                Assert.False(disconnect.Enabled);
                // Read goes the other way: 0x33 written to the DUT while disconnected must come
                // back into the HAL image.
                Connect(form, q => q.readDutBtn);
                Assert.Equal(0x33u, Module1.get_reg(Module1.halApi, 0x107));
                disconnect.PerformClick();
                // Initialise puts both the DUT and the GUI image back to the register defaults.
                Connect(form, q => q.initDutBtn);
                Assert.Equal(Module1.jade_regs_defaults(0x105), DutReg(0x105));
                Assert.Equal(Module1.jade_regs_defaults(0x107), (byte)Module1.get_reg(Module1.halApi, 0x107));
            }
            finally
            {
                disconnect.PerformClick();
            }
            Assert.False(Module1.zljadeio_BoardConnected(Module1.evalBoard));
        }
    }

    [Fact]
    public void SaveConfigurationWritesEveryNamedRegisterOfTheImage()
    {
        // A fresh GUID name in the temp folder keeps runs from colliding; the file is removed in
        // the finally block.
        string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".cfg");
        using (MainForm form = new MainForm())
        {
            Module1.put_reg(Module1.halApi, 0x105, 0x5A);
            // The save dialog (Mono's): its file name box, then Save.
            Answering(f =>
            {
                // The file name box is the plain ComboBox whose text holds no "*", which tells it
                // apart from the filter box with its wildcard patterns.
                f.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && !c.Text.Contains("*")).Text = file;
                f.Controls.OfType<Button>().First(b => b.Text == "Save").PerformClick();
            }, () => Field<ToolStripMenuItem>(form, "saveConfigMenuItem").PerformClick());
        }
        try
        {
            string[] lines = File.ReadAllLines(file).Where(l => l.StartsWith("0x")).ToArray();
            // Only lines starting with "0x" are register lines, and there must be exactly one for
            // each address from 0 to 2047 that has a name.
            Assert.Equal(Enumerable.Range(0, 2048).Count(a => Module1.jade_reg_name((uint)a) != null), lines.Length);
            // Each line gives the address with three hex digits, the value, then the register
            // name.
            Assert.Contains("0x105    0x5A    IC1_PPM_ACC_0", lines);
            Assert.Contains("0x009    0x11    GLOBAL_CTRL", lines);
        }
        finally
        {
            File.Delete(file);
        }
    }

    [Fact]
    public void AutoResetOnConnectPutsTheDutBackToItsDefaults()
    {
        using (MainForm form = new MainForm())
        {
            // BoardConnect is called directly so no dialog is shown, and the DUT is dirtied while
            // auto-reset is still off.
            Assert.True(form.BoardConnect());
            DutRegSet(0x107, 0x33);
            Assert.True(form.BoardDisconnect());
            Module1.AutoResetDutOnConnect(true);
            try
            {
                Assert.True(form.BoardConnect());
                Assert.Equal(Module1.jade_regs_defaults(0x107), DutReg(0x107));
            }
            finally
            {
                // Auto-reset is turned off before disconnecting so the setting does not carry over
                // to other tests.
                Module1.AutoResetDutOnConnect(false);
                Assert.True(form.BoardDisconnect());
            }
        }
    }
}
