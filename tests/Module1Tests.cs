/*
 * Checks Module1's encoders, which turn a list of manufacturing entries (each a type, an address
 * and a value) into records in an EEPROM image. It also checks two WinForms helpers: a
 * product-text scrubber and a range-checked NumericUpDown setter. Mfg and Image allocate zeroed
 * unmanaged structs through TestSupport.Zeroed and fill only the fields set here. Bytes copies a
 * window of the image so whole records compare as one array.
 */
using System;
using System.Windows.Forms;
using Xunit;

public unsafe class Module1Tests
{
    /// <summary>
    /// Entries go into consecutive slots starting at the entries field, and both commonFlag and
    /// branchFlag are set to 1 for every test.
    /// </summary>
    private static jade_mfg_data_s* Mfg(params (short type, int address, short value)[] entries)
    {
        jade_mfg_data_s* mfg = (jade_mfg_data_s*)TestSupport.Zeroed(sizeof(jade_mfg_data_s));
        mfg->entryCount = entries.Length;
        mfg->commonFlag = 1;
        mfg->branchFlag = 1;
        jade_mfg_entry_s* e = &mfg->entries;
        for (int i = 0; i < entries.Length; i++)
        {
            e[i].type = entries[i].type;
            e[i].address = entries[i].address;
            e[i].value = entries[i].value;
        }
        return mfg;
    }

    private static jade_eeprom_data_s* Image()
    {
        jade_eeprom_data_s* ee = (jade_eeprom_data_s*)TestSupport.Zeroed(sizeof(jade_eeprom_data_s));
        ee->waitUnit = 1.0;
        return ee;
    }

    private static short[] Bytes(jade_eeprom_data_s* ee, int offset, int count)
    {
        short[] bytes = new short[count];
        for (int i = 0; i < count; i++) bytes[i] = ee->image[offset + i];
        return bytes;
    }

    [Fact]
    public void CommonCodeBuildsRecordsAndTheCheckPassFindsAChange()
    {
        jade_mfg_data_s* mfg = Mfg((1, 5, 0x11), (1, 9, 0xFF), (1, 0x40E, 1), (1, 0x40E, 2), (1, 0x40E, 3),
                                   (1, 0x123, 0x3C), (2, 0x200, 0x44));
        jade_eeprom_data_s* ee = Image();
        // Records start at image offset 16. The 14 bytes checked below, 12 of records and two of
        // 0xFF, are what commonLength reports.
        Assert.Equal(0, Module1.jade_mfgdata_to_commoncode(ee, 0, mfg, 16));
        // Address 5 is skipped, 9 loses bit 7, the triple is one record, and the entry after it
        // is still written; the type 2 entry belongs to a branch.
        Assert.Equal(new short[] { 0x00, 0x09, 0x7F, 0x84, 0x0E, 0, 1, 2, 3, 0x01, 0x23, 0x3C, 0xFF, 0xFF },
                     Bytes(ee, 16, 14));
        Assert.Equal(14, ee->commonLength);
        Assert.Equal(2, mfg->status);

        // A second pass over the unchanged image returns 0. Byte 27 is offset 16 + 11, the 0x3C of
        // the last record, so changing it makes the pass return 1 and reset status to 0.
        Assert.Equal(0, Module1.jade_mfgdata_to_commoncode(ee, 0, mfg, 16));
        ee->image[27] = 0x3D;
        Assert.Equal(1, Module1.jade_mfgdata_to_commoncode(ee, 0, mfg, 16));
        Assert.Equal(0, mfg->status);
    }

    [Fact]
    public void BranchCodePacksRunsAndWaitsAndRecordsItsStart()
    {
        jade_mfg_data_s* mfg = Mfg((2, 0x20, 0xA), (2, 0x21, 0xB), (2, 0x22, 0xC), (3, 8, 0), (2, 0x30, 0xD),
                                   (2, 0x31, 0xE));
        jade_eeprom_data_s* ee = Image();
        // Branch 1 is written at offset 0x123, and image bytes 10 and 11 then hold that start low
        // byte first: 0x23, then 0x01.
        int length = Module1.jade_mfgdata_to_branchcode(ee, 1, mfg, 0x123);
        // The last run closes with its final value even at the end of the list.
        Assert.Equal(new short[] { 0x40, 0x20, 2, 0xA, 0xB, 0xC, 0xCD, 0x40, 0x30, 1, 0xD, 0xE, 0xFF },
                     Bytes(ee, 0x123, 13));
        Assert.Equal(13, length);
        Assert.Equal(13, ee->branchLength[1]);
        Assert.Equal(new short[] { 0x23, 0x01 }, Bytes(ee, 10, 2));
    }

    [Fact]
    public void FreqMultDivTextScrubNormalisesTheProduct()
    {
        TextBox box = new TextBox { Text = "2*3 *5" };
        // The product 2 × 3 × 5 = 30 is returned and the text rewritten with single spaces round
        // each star. Text with no numbers returns 0 and is left as typed.
        Assert.Equal(30, Module1.FreqMultDivText_Scrub(box));
        Assert.Equal("2 * 3 * 5", box.Text);
        box.Text = " * ";
        Assert.Equal(0, Module1.FreqMultDivText_Scrub(box));
        Assert.Equal(" * ", box.Text);
    }

    [Theory]
    [InlineData(50, true, 50)]
    [InlineData(-5, false, 0)]
    [InlineData(500, false, 100)]
    public void NumUtilValueSetFallsBackOutOfRange(int newVal, bool applied, int shown)
    {
        // The range is 0 to 100 with a start of 10. 50 is applied, while -5 and 500 return false
        // and leave the control at the nearer limit, 0 or 100.
        NumericUpDown num = new NumericUpDown { Minimum = 0, Maximum = 100, Value = 10 };
        Assert.Equal(applied, Module1.NumUtil_ValueSet(num, newVal, null));
        Assert.Equal(shown, (int)num.Value);
    }
}
