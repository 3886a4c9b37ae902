using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Jade_C;
using Xunit;

public unsafe class StartTests
{
    private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    private static T Field<T>(object target, string name)
    {
        return (T)target.GetType().GetField(name, Any).GetValue(target);
    }

    private static void Call(object target, string method, params object[] args)
    {
        target.GetType().GetMethod(method, Any, null, args.Select(a => a.GetType()).ToArray(), null).Invoke(target, args);
    }

    private static InputClockPanel Ic(MainForm form, int index)
    {
        return Field<InputClockPanel[]>(form, "inputPanels")[index];
    }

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
            Assert.True(Module1.guiParams->evalHandle == Module1.evalBoard);
            Assert.Equal(1, Module1.halApi->api_version);
            Control[] inputs = Field<Panel>(form, "inputsPanel").Controls.Cast<Control>().ToArray();
            Control[] outputs = Field<Panel>(form, "outputsPanel").Controls.Cast<Control>().ToArray();
            Assert.Equal(new[] { "IC1", "IC2", "IC3" }, inputs.Select(c => c.Text));
            Assert.Equal(new[] { "OC1", "OC2", "OC3" }, outputs.Select(c => c.Text));
            Assert.All(inputs, c => Assert.Equal(13, c.Left));
            Assert.True(inputs[0].Bottom < inputs[1].Top && inputs[1].Bottom < inputs[2].Top);
        }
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
            Assert.Equal(baseHz, Module1.halApi->in_base_hz[0]);
            Assert.Equal(den, Module1.halApi->in_den[0]);
            uint div20 = Module1.halApi->in_div20[0];
            Assert.NotEqual(0u, div20);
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
            Assert.Equal(2u, Module1.get_reg(Module1.halApi, 0x120) & 2u);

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
            FrequencyCalcForm calc = new FrequencyCalcForm(0u, 1u, 1u);
            Type(calc, Field<TextBox>(calc, "baseFreqTextBox"), "FrequencyCalcText_KeyDown", "25000000");
            Type(calc, Field<TextBox>(calc, "numTextBox"), "FrequencyCalcText_KeyDown", "5*5");
            Type(calc, Field<TextBox>(calc, "denTextBox"), "FrequencyCalcText_KeyDown", "4");
            Assert.Equal("156.250000", Field<TextBox>(calc, "resultTextBox").Text);
            ic1.GetType().GetField("inputFreqCalcForm", Any).SetValue(ic1, calc);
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
            Call(config, "InputConfigForm_Load", config, EventArgs.Empty);
            Field<ComboBox>(config, "monModeCmbBx").SelectedIndex = 1;
            Field<NumericUpDown>(config, "ppmAccThresNumUD").Value = 150;
            Field<CheckBox>(config, "disableHystChkBx").Checked = true;
            Assert.Equal(1, Module1.halApi->in_mon_mode[1]);
            Assert.Equal(150, Module1.halApi->in_ppm_acc_thres[1]);
            Assert.Equal(1, Module1.halApi->in_disable_hyst[1]);
            Assert.Equal(150u, Module1.get_reg(Module1.halApi, 0x115));
            Assert.Equal(0x44u, Module1.get_reg(Module1.halApi, 0x114) & 0x4Cu);
            Assert.Equal(Module1.halApi->in_hs_div[1].ToString(), Field<TextBox>(config, "highSpeedDivTextBox").Text);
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
            superUser.Checked = false;
            Assert.True(Module1.isInCustomerMode());
            Assert.False(Module1.SUDisableCalcChkBxIsChecked);

            Field<ToolStripMenuItem>(form, "dutEepromMenuItem").PerformClick();
            Assert.Equal(__dev_BoardModes.ON_BOARD_EVAL, Module1.wm);
            Field<ToolStripMenuItem>(form, "boardEepromMenuItem").PerformClick();
            Assert.Equal(__dev_BoardModes.OFF_BOARD_EVAL, Module1.wm);
        }
    }
}
