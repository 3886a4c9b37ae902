using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Jade_C;
using Xunit;

public class EepromTests
{
    private static object Call(object form, string method, params object[] args)
    {
        return typeof(EEPROMForm).GetMethod(method, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic).Invoke(form, args);
    }

    private static T Get<T>(EEPROMForm form, string field)
    {
        return (T)typeof(EEPROMForm).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
    }

    private static EEPROMForm Loaded(__dev_EEPROMModesE mode)
    {
        EEPROMForm form = new EEPROMForm(mode);
        Call(form, "EEPROMForm_Load", null, EventArgs.Empty);
        return form;
    }

    private static string Temp(string extension)
    {
        return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + extension);
    }

    // Runs action and closes the MessageError dialog it shows; returns the dialog's text.
    private static string DialogText(Action action)
    {
        string text = null;
        using (Timer timer = new Timer { Interval = 50 })
        {
            timer.Tick += (s, e) => {
                MessageForm shown = Application.OpenForms.OfType<MessageForm>().FirstOrDefault();
                if (shown != null) {
                    text = shown.txtMessage.Text;
                    shown.Close();
                }
            };
            timer.Start();
            action();
        }
        return text;
    }

    [Fact]
    public void LoadShowsOnlyTheGroupOfItsModeAndNamesTheWriteTarget()
    {
        Module1.wm = __dev_BoardModes.ON_BOARD_EVAL;
        try {
            using (EEPROMForm form = new EEPROMForm(__dev_EEPROMModesE.EEPROM_WRITE)) {
                form.Show();
                Assert.True(Get<GroupBox>(form, "grpEEPROMWrite").Visible);
                Assert.False(Get<GroupBox>(form, "grpCreateImage").Visible || Get<GroupBox>(form, "grpDumpEEPROM").Visible || Get<GroupBox>(form, "grpVerifyEEPROM").Visible);
                Assert.Equal("Write EEPROM Image File to DUT EEPROM", Get<GroupBox>(form, "grpEEPROMWrite").Text);
            }
        } finally {
            Module1.wm = __dev_BoardModes.OFF_BOARD_EVAL;
        }
    }

    [Fact]
    public void ImageHasTheSharedSettingInTheCommonBlockAndTheRestInEachBranch()
    {
        string config0 = Temp(".mfg"), config2 = Temp(".mfg"), image = Temp(".txt");
        File.WriteAllText(config0, "0x0A5 0x3C\n0x0B0 0x01\n");
        File.WriteAllText(config2, "0x0A5 0x3C\n0x0B0 0x02\nWAIT 8\n");
        using (EEPROMForm form = Loaded(__dev_EEPROMModesE.EEPROM_CREATE_IMAGE)) {
            Get<TextBox>(form, "txtConfig0").Text = config0;
            Get<TextBox>(form, "txtConfig2").Text = config2;
            Get<TextBox>(form, "txtImageFile").Text = image;
            Call(form, "butCreate_Click", null, EventArgs.Empty);
        }
        byte[] bytes = File.ReadAllText(image).Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Select(b => Convert.ToByte(b, 16)).ToArray();
        // header: length 30, common block at 16 of 5 bytes, 2 configurations; branches 0 at 21, 2 at 25
        byte[] expected = { 30, 0, 16, 0, 5, 0, 2, 0, 21, 0, 0xFF, 0xFF, 25, 0, 0xFF, 0xFF,
                            0x00, 0xA5, 0x3C, 0xFF, 0xFF,
                            0x00, 0xB0, 0x01, 0xFF,
                            0x00, 0xB0, 0x02, 0xCD, 0xFF };
        Assert.Equal(expected, bytes);
    }

    [Theory]
    [InlineData(".txt", 2, 'A')]
    [InlineData(".hex", 3, ':')]
    [InlineData(".rec", 1, 'S')]
    [InlineData("", 2, ':')]
    public void ImageFileReadsBackTheBytesWritten(string extension, int filterIndex, char start)
    {
        byte[] data = Enumerable.Range(0, 40).Select(i => (byte)(0xA0 + i * 37)).ToArray();
        string file = Temp(extension);
        Call(null, "ImageFile_Write", file, data, filterIndex);
        Assert.Equal(start, File.ReadAllText(file)[0]);
        Assert.Equal(data, (byte[])Call(null, "ImageFile_Read", file));
    }

    [Theory]
    [InlineData(8192, false, true)]
    [InlineData(8193, false, false)]
    [InlineData(8181, true, false)]
    public void ImageLargerThanTheChosenSizeIsRefused(int length, bool reserve, bool fits)
    {
        Module1.Reserve12Bytes = reserve;
        try {
            using (EEPROMForm form = Loaded(__dev_EEPROMModesE.EEPROM_CREATE_IMAGE)) {
                Assert.Equal(fits, Call(null, "ImageSize_Check", length, Get<ComboBox>(form, "cmbSize")) == null);
            }
        } finally {
            Module1.Reserve12Bytes = false;
        }
    }

    [Fact]
    public unsafe void WrittenImageVerifiesAndAChangedByteIsFound()
    {
        zlJadeIo_HandleS* savedBoard = Module1.evalBoard;
        Module1.evalBoard = BoardTests.OpenBoard();
        try {
            byte[] data = Enumerable.Range(0, 100).Select(i => (byte)(i * 7)).ToArray();
            string file = Temp(".hex");
            Call(null, "ImageFile_Write", file, data, 2);
            using (EEPROMForm writer = Loaded(__dev_EEPROMModesE.EEPROM_WRITE))
            using (EEPROMForm verifier = Loaded(__dev_EEPROMModesE.EEPROM_VERIFY)) {
                Get<TextBox>(writer, "txtImageName").Text = file;
                Call(writer, "butWrite_Click", null, EventArgs.Empty);
                Get<TextBox>(verifier, "txtVerifyFileName").Text = file;
                Assert.Contains("matches", DialogText(() => Call(verifier, "butVerifyEeprom_Click", null, EventArgs.Empty)));
                data[50] ^= 0x10;
                Call(null, "ImageFile_Write", file, data, 2);
                Assert.Contains("0x0032", DialogText(() => Call(verifier, "butVerifyEeprom_Click", null, EventArgs.Empty)));
            }
        } finally {
            BoardTests.CloseBoard(Module1.evalBoard);
            Module1.evalBoard = savedBoard;
        }
    }
}
