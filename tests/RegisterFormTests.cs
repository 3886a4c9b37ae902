/*
 * Checks RegisterForm against the register map Module1 names for addresses 0 to 2047: one
 * read-only value box per named register on its tab, hex edits, Escape, bit and whole-field edits,
 * and a direct mode using a board opened by TestSupport. An edit is a double-click that unlocks
 * the box, new text, then the process handler, which writes Module1.halApi and locks the box
 * again. Module1.halApi is static, so tests that change a register put a value back at the end.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Jade_C;
using Xunit;
using static TestSupport;

public unsafe class RegisterFormTests
{
    /// <summary>
    /// Hal runs before the constructor, since every test here then reads Module1.halApi.
    /// </summary>
    private static RegisterForm NewForm()
    {
        Hal();
        return new RegisterForm();
    }

    // The first register of the map whose bit names hold all of the given marks.
    private static int MapRegister(params string[] marks)
    {
        // With no marks, TrueForAll is true at once, so the first named register is returned; -1
        // means none matched.
        for (int addr = 0; addr < 2048; addr++) {
            sbyte* name = Module1.jade_reg_name((uint)addr);
            if (name != null && Array.TrueForAll(marks, new string(Module1.jade_bitfield_map(name)).Contains)) {
                return addr;
            }
        }
        return -1;
    }

    [Fact]
    public void TheFormListsTheMapsRegistersOnTheirTabs()
    {
        using (RegisterForm form = NewForm()) {
            TextBox[] values = Field<TextBox[]>(form, "regValueText");
            Label[] names = Field<Label[]>(form, "regNameLabel");
            int listed = 0;
            for (int addr = 0; addr < 2048; addr++) {
                sbyte* name = Module1.jade_reg_name((uint)addr);
                // A value box exists exactly where the map has a name.
                Assert.Equal(name == null, values[addr] == null);
                if (name == null) {
                    continue;
                }
                listed++;
                Assert.Equal(new string(name), names[addr].Text);
                // Tab pages are numbered from 1 while regTabs counts from 0, and each box's Tag
                // holds its address.
                Assert.Equal("tabPage" + (Module1.regTabs[addr] + 1), values[addr].Parent.Name);
                Assert.True(values[addr].ReadOnly);
                Assert.Equal(addr, (int)values[addr].Tag);
            }
            Assert.True(listed > 0);
        }
    }

    [Fact]
    public void RefreshShowsTheHalsImageAndLeavesABoxBeingEditedAlone()
    {
        using (RegisterForm form = NewForm()) {
            int addr = MapRegister();
            TextBox[] values = Field<TextBox[]>(form, "regValueText");
            // other is the next named register after addr. Its box is left mid-edit while addr's
            // HAL value changes, and the refresh must update only addr's box, as two hex digits.
            int other = Array.FindIndex(values, addr + 1, t => t != null);
            uint before = Module1.get_reg(Module1.halApi, (uint)addr);
            Module1.put_reg(Module1.halApi, (uint)addr, before ^ 0x3C);
            Call(form, "regValHex_DoubleClick", values[other], EventArgs.Empty);
            values[other].Text = "7";
            Call(form, "RegisterForm_StatusRefresh");
            Assert.Equal((before ^ 0x3C).ToString("X2"), values[addr].Text);
            Assert.Equal("7", values[other].Text);
            Module1.put_reg(Module1.halApi, (uint)addr, before);
        }
    }

    [Fact]
    public void AHexEditReachesTheHalAndTheDeltaColour()
    {
        using (RegisterForm form = NewForm()) {
            int addr = MapRegister();
            uint def = Module1.jade_regs_defaults((uint)addr);
            TextBox box = Field<TextBox[]>(form, "regValueText")[addr];
            Label name = Field<Label[]>(form, "regNameLabel")[addr];
            Field<CheckBox>(form, "HighlightDeltaChk").Checked = true;

            Call(form, "regValHex_DoubleClick", box, EventArgs.Empty);
            // XOR with 0xA5, kept to a byte, gives a value unlike the default, so with delta
            // highlighting on the name turns red. Writing the default back turns it black.
            box.Text = ((def ^ 0xA5) & 0xFF).ToString("X");
            Call(form, "regValHex_Process", box);
            Assert.Equal((def ^ 0xA5) & 0xFF, Module1.get_reg(Module1.halApi, (uint)addr));
            Assert.True(box.ReadOnly);
            Assert.Equal(Color.Red, name.ForeColor);

            Call(form, "regValHex_DoubleClick", box, EventArgs.Empty);
            box.Text = def.ToString("X2");
            Call(form, "regValHex_Process", box);
            Assert.Equal(Color.Black, name.ForeColor);
        }
    }

    [Fact]
    public void EscapeRestoresTheValue()
    {
        using (RegisterForm form = NewForm()) {
            int addr = MapRegister();
            uint before = Module1.get_reg(Module1.halApi, (uint)addr);
            TextBox box = Field<TextBox[]>(form, "regValueText")[addr];
            Call(form, "regValHex_DoubleClick", box, EventArgs.Empty);
            // The text ESC cancels the edit: the HAL is untouched and the box shows the old value
            // again.
            box.Text = "ESC";
            Call(form, "regValHex_Process", box);
            Assert.Equal(before, Module1.get_reg(Module1.halApi, (uint)addr));
            Assert.Equal(before.ToString("X2"), box.Text);
            Assert.True(box.ReadOnly);
        }
    }

    [Fact]
    public void ABitEditChangesTheRegister()
    {
        using (RegisterForm form = NewForm()) {
            int addr = MapRegister();
            uint before = Module1.get_reg(Module1.halApi, (uint)addr);
            TextBox[] bfNames = Field<TextBox[]>(form, "bfNameText");
            MaskedTextBox[] bfValues = Field<MaskedTextBox[]>(form, "bfValueText");
            Call(form, "regValHex_Click", Field<TextBox[]>(form, "regValueText")[addr], EventArgs.Empty);
            // The eight bit-name boxes, joined by spaces, give back the map's string, and column 0
            // shows bit 7.
            Assert.Equal(new string(Module1.jade_bitfield_map(Module1.jade_reg_name((uint)addr))), string.Join(" ", Array.ConvertAll(bfNames, t => t.Text)));
            Assert.Equal(((before >> 7) & 1).ToString(), bfValues[0].Text);

            // "-" marks an unused bit. Column col is bit 7 - col, so col 2 flips mask 0x20.
            int col = Array.FindIndex(bfNames, t => t.Text != "-");
            Call(form, "bfValue_Click", bfValues[col], EventArgs.Empty);
            Assert.False(bfValues[col].ReadOnly);
            bfValues[col].Text = (((before >> (7 - col)) & 1) ^ 1).ToString();
            Call(form, "bitValue_Process", bfValues[col]);
            Assert.Equal(before ^ (1u << (7 - col)), Module1.get_reg(Module1.halApi, (uint)addr));
            Assert.True(bfValues[col].ReadOnly);
            Module1.put_reg(Module1.halApi, (uint)addr, before);
        }
    }

    [Fact]
    public void ANameUnlocksItsWholeFieldAndAnUnusedBitNothing()
    {
        using (RegisterForm form = NewForm()) {
            TextBox[] bfNames = Field<TextBox[]>(form, "bfNameText");
            MaskedTextBox[] bfValues = Field<MaskedTextBox[]>(form, "bfValueText");
            // The chosen register has a name holding "[" and an unused bit. Double-clicking that
            // name unlocks every column with the same name and no other, while double-clicking the
            // unused bit unlocks nothing.
            Call(form, "regValHex_Click", Field<TextBox[]>(form, "regValueText")[MapRegister("[", "-")], EventArgs.Empty);
            int col = Array.FindIndex(bfNames, t => t.Text.Contains("["));
            Call(form, "bfName_DoubleClick", bfNames[col], EventArgs.Empty);
            for (int i = 0; i < 8; i++) {
                Assert.Equal(bfNames[i].Text != bfNames[col].Text, bfValues[i].ReadOnly);
            }

            Call(form, "BitfieldRefresh");
            int unused = Array.FindIndex(bfNames, t => t.Text == "-");
            Call(form, "bfName_DoubleClick", bfNames[unused], EventArgs.Empty);
            Assert.True(bfValues[unused].ReadOnly);
        }
    }

    [Fact]
    public void DirectRefreshReadsTheDutAndAnEditWritesIt()
    {
        // Direct mode goes through Module1.guiParams, so a local struct holding a newly opened
        // board replaces it. The finally block closes the board and restores the old pointer.
        __dev_GuiParamS* savedParams = Module1.guiParams;
        __dev_GuiParamS gui = default(__dev_GuiParamS);
        gui.evalHandle = OpenBoard();
        Module1.guiParams = &gui;
        try {
            using (RegisterForm form = NewForm()) {
                int addr = MapRegister();
                TextBox box = Field<TextBox[]>(form, "regValueText")[addr];
                // The board's copy differs from the HAL's by 0x5A, so the box shows it only if
                // checking dutDirectChkBx reads the board.
                byte dut = (byte)(Module1.get_reg(Module1.halApi, (uint)addr) ^ 0x5A);
                Assert.Equal(0, Module1.zlJadeIo_DutRegWrite(gui.evalHandle, (ushort)addr, 1, &dut));
                Field<CheckBox>(form, "dutDirectChkBx").Checked = true;
                Assert.Equal(dut.ToString("X2"), box.Text);

                Call(form, "regValHex_DoubleClick", box, EventArgs.Empty);
                byte edit = (byte)~dut, read;
                box.Text = edit.ToString("X2");
                // The edit reaches both the board and the HAL, and the HAL register is then reset
                // to its default.
                Call(form, "regValHex_Process", box);
                Assert.Equal(0, Module1.zlJadeIo_DutRegRead(gui.evalHandle, (ushort)addr, 1, &read));
                Assert.Equal(edit, read);
                Assert.Equal(edit, Module1.get_reg(Module1.halApi, (uint)addr));
                Module1.put_reg(Module1.halApi, (uint)addr, Module1.jade_regs_defaults((uint)addr));
            }
        }
        finally {
            CloseBoard(gui.evalHandle);
            Module1.guiParams = savedParams;
        }
    }
}
