/*
 * Drives EEPROMForm by calling its private handlers and static helpers by name through
 * TestSupport's Call, CallStatic and Field, with no clicks. File paths come from Temp, which
 * records them so that Dispose deletes the files after each test. Tests that change Module1.wm,
 * Module1.Reserve12Bytes or Module1.evalBoard reset them in a finally block, to OFF_BOARD_EVAL,
 * false and the saved board. The checks cover which group each mode shows, the image built from
 * two .mfg files, image files in each format, the size limit, and verifying the DUT's EEPROM
 * against a file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Jade_C;
using Xunit;
using static TestSupport;

public class EepromTests : IDisposable
{
    private readonly List<string> temps = new List<string>();

    public void Dispose()
    {
        // File.Delete does nothing for a path that does not exist, so a Temp path that no test
        // wrote causes no error here.
        temps.ForEach(File.Delete);
    }

    /// <summary>
    /// Runs the Load handler by name without showing a window, so the form is set up as it would be
    /// on Load.
    /// </summary>
    private static EEPROMForm Loaded(__dev_EEPROMModesE mode)
    {
        EEPROMForm form = new EEPROMForm(mode);
        Call(form, "EEPROMForm_Load", null, EventArgs.Empty);
        return form;
    }

    private string Temp(string extension)
    {
        // A GUID in "N" format gives 32 hex digits, so the paths of different tests do not
        // collide; only the path is made, not the file.
        temps.Add(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + extension));
        return temps[temps.Count - 1];
    }

    [Fact]
    public void LoadShowsOnlyTheGroupOfItsModeAndNamesTheWriteTarget()
    {
        // Show raises Load, and a group's Visible reads true only once the form itself is shown;
        // ON_BOARD_EVAL is what makes the write group name the DUT EEPROM.
        Module1.wm = __dev_BoardModes.ON_BOARD_EVAL;
        try {
            using (EEPROMForm form = new EEPROMForm(__dev_EEPROMModesE.EEPROM_WRITE)) {
                form.Show();
                Assert.True(Field<GroupBox>(form, "grpEEPROMWrite").Visible);
                Assert.False(Field<GroupBox>(form, "grpCreateImage").Visible || Field<GroupBox>(form, "grpDumpEEPROM").Visible || Field<GroupBox>(form, "grpVerifyEEPROM").Visible);
                Assert.Equal("Write EEPROM Image File to DUT EEPROM", Field<GroupBox>(form, "grpEEPROMWrite").Text);
            }
        } finally {
            // Leaves wm at OFF_BOARD_EVAL, whatever it held before the test.
            Module1.wm = __dev_BoardModes.OFF_BOARD_EVAL;
        }
    }

    [Fact]
    public void ImageHasTheSharedSettingInTheCommonBlockAndTheRestInEachBranch()
    {
        string config0 = Temp(".mfg"), config2 = Temp(".mfg"), image = Temp(".txt");
        // A run of 0x40E writes is shared only whole: these differ in their middle value.
        File.WriteAllText(config0, "0x0A5 0x3C\n0x40E 0x11\n0x40E 0x22\n0x40E 0x33\n0x0B0 0x01\n");
        File.WriteAllText(config2, "0x0A5 0x3C\n0x40E 0x11\n0x40E 0x99\n0x40E 0x33\n0x0B0 0x02\nWAIT 8\n");
        using (EEPROMForm form = Loaded(__dev_EEPROMModesE.EEPROM_CREATE_IMAGE)) {
            Field<TextBox>(form, "txtConfig0").Text = config0;
            Field<TextBox>(form, "txtConfig2").Text = config2;
            Field<TextBox>(form, "txtImageFile").Text = image;
            Call(form, "butCreate_Click", null, EventArgs.Empty);
        }
        // The image file is hex bytes separated by whitespace; Split with null separators splits
        // on any whitespace.
        byte[] bytes = File.ReadAllText(image).Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Select(b => Convert.ToByte(b, 16)).ToArray();
        // header: length 48, common block at 16 of 5 bytes, 2 configurations; branches 0 at 21, 2 at 34
        byte[] expected = { 48, 0, 16, 0, 5, 0, 2, 0, 21, 0, 0xFF, 0xFF, 34, 0, 0xFF, 0xFF,
                            0x00, 0xA5, 0x3C, 0xFF, 0xFF,
                            0x04, 0x0E, 0x11, 0x04, 0x0E, 0x22, 0x04, 0x0E, 0x33, 0x00, 0xB0, 0x01, 0xFF,
                            0x04, 0x0E, 0x11, 0x04, 0x0E, 0x99, 0x04, 0x0E, 0x33, 0x00, 0xB0, 0x02, 0xCD, 0xFF };
        // Each entry is three bytes, address high, address low, value, so 0x0A5 0x3C becomes 00 A5
        // 3C. The branch starts follow from the lengths: 16 + 5 = 21 and 21 + 13 = 34, and 34 + 14
        // = 48 is the total held in the first two bytes, low byte first. Slots 1 and 3 had no file
        // and hold 0xFF 0xFF.
        Assert.Equal(expected, bytes);
    }

    [Theory]
    [InlineData(".txt", 2, 'A')]
    [InlineData(".hex", 3, ':')]
    [InlineData(".rec", 1, 'S')]
    [InlineData("", 2, ':')]
    public void ImageFileReadsBackTheBytesWritten(string extension, int filterIndex, char start)
    {
        // 0xA0 + 37 * i wraps at a byte and gives 40 varied values; the first, 0xA0, is why the
        // .txt form, which lists the bytes as hex, starts with 'A'.
        byte[] data = Enumerable.Range(0, 40).Select(i => (byte)(0xA0 + i * 37)).ToArray();
        string file = Temp(extension);
        CallStatic<EEPROMForm>("ImageFile_Write", file, data, filterIndex);
        // ':' opens an Intel HEX record and 'S' opens a Motorola S-record. The .txt row and the
        // empty row share filter index 2 yet expect different first characters, so the extension
        // takes part in picking the format.
        Assert.Equal(start, File.ReadAllText(file)[0]);
        Assert.Equal(data, (byte[])CallStatic<EEPROMForm>("ImageFile_Read", file));
    }

    [Theory]
    [InlineData(8192, false, true)]
    [InlineData(8181, true, false)]
    public void ImageLargerThanTheChosenSizeIsRefused(int length, bool reserve, bool fits)
    {
        Module1.Reserve12Bytes = reserve;
        try {
            using (EEPROMForm form = Loaded(__dev_EEPROMModesE.EEPROM_CREATE_IMAGE)) {
                // ImageSize_Check returns null when the image fits. In these rows 8192 bytes fit
                // without the reserve, while with it 8181 bytes, one more than 8192 - 12, are
                // refused.
                Assert.Equal(fits, CallStatic<EEPROMForm>("ImageSize_Check", length, Field<ComboBox>(form, "cmbSize")) == null);
            }
        } finally {
            Module1.Reserve12Bytes = false;
        }
    }

    [Fact]
    public unsafe void WrittenImageVerifiesAndAChangedByteIsFound()
    {
        // evalBoard is static; the saved handle is put back after the board opened here has been
        // closed.
        zlJadeIo_HandleS* savedBoard = Module1.evalBoard;
        Module1.evalBoard = OpenBoard();
        try {
            byte[] data = Enumerable.Range(0, 100).Select(i => (byte)(i * 7)).ToArray();
            string file = Temp(".hex");
            CallStatic<EEPROMForm>("ImageFile_Write", file, data, 2);
            using (EEPROMForm writer = Loaded(__dev_EEPROMModesE.EEPROM_WRITE))
            using (EEPROMForm verifier = Loaded(__dev_EEPROMModesE.EEPROM_VERIFY)) {
                Field<TextBox>(writer, "txtImageName").Text = file;
                Call(writer, "butWrite_Click", null, EventArgs.Empty);
                Field<TextBox>(verifier, "txtVerifyFileName").Text = file;
                Assert.Contains("matches", MessageShown(() => Call(verifier, "butVerifyEeprom_Click", null, EventArgs.Empty)));
                // Only the file changes and the EEPROM keeps the old byte, so the message names
                // offset 50, written 0x0032.
                data[50] ^= 0x10;
                CallStatic<EEPROMForm>("ImageFile_Write", file, data, 2);
                Assert.Contains("0x0032", MessageShown(() => Call(verifier, "butVerifyEeprom_Click", null, EventArgs.Empty)));
            }
        } finally {
            CloseBoard(Module1.evalBoard);
            Module1.evalBoard = savedBoard;
        }
    }
}
