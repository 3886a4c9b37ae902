using System;
using System.Runtime.InteropServices;
using Xunit;

// The zlJadeIo_* wrappers of Module1.cs on the board stand-in (stubs/ftd2xx.c). Each test opens
// its own board handle and closes it, since the stand-in's channels live for the whole process.
public unsafe class BoardTests
{
    internal static zlJadeIo_HandleS* NewHandle()
    {
        zlJadeIo_HandleS* h = (zlJadeIo_HandleS*)Marshal.AllocHGlobal(sizeof(zlJadeIo_HandleS));
        *h = default(zlJadeIo_HandleS);
        return h;
    }

    /// <summary>The HAL state the program shares, made as the main window makes it if not there yet.</summary>
    internal static hal_api_s* Hal()
    {
        if (Module1.halApi == null) {
            Module1.halApi = (hal_api_s*)Marshal.AllocHGlobal(sizeof(hal_api_s));
            *Module1.halApi = default(hal_api_s);
            Module1.init_api(Module1.halApi);
        }
        return Module1.halApi;
    }

    internal static zlJadeIo_HandleS* OpenBoard()
    {
        zlJadeIo_HandleS* h = NewHandle();
        Assert.Equal(0, Module1.zlJadeIo_EvalBoardOpen(0, 1, h));
        return h;
    }

    internal static void CloseBoard(zlJadeIo_HandleS* h)
    {
        Assert.Equal(0, Module1.zlJadeIo_EvalBoardClose(h));
        Assert.Equal(0, h->channelA.ftHandle | h->channelB.ftHandle);
        Marshal.FreeHGlobal((IntPtr)h);
    }

    [Fact]
    public void OpenWriteReadBackAndClose()
    {
        uint count;
        Assert.Equal(0, Module1.zlJadeIo_ChannelCount(&count));
        Assert.Equal(2u, count);
        zlJadeIo_HandleS* h = OpenBoard();
        bool isOpen = false;
        Assert.Equal(0, Module1.zlJadeIo_EvalBoardConnected(h, &isOpen));
        Assert.True(isOpen);
        byte* w = stackalloc byte[] { (byte)Environment.TickCount, 0x5A, 0xC3 };
        byte* r = stackalloc byte[3];
        Assert.Equal(0, Module1.zlJadeIo_DutRegWrite(h, 0x7FD, 3, w));
        Assert.Equal(0, Module1.zlJadeIo_DutRegRead(h, 0x7FD, 3, r));
        Assert.Equal(new[] { w[0], w[1], w[2] }, new[] { r[0], r[1], r[2] });
        CloseBoard(h);
        Assert.Equal(0, Module1.zlJadeIo_EvalBoardConnected(h = NewHandle(), &isOpen));
        Assert.False(isOpen);
    }

    [Fact]
    public void GpioPinsFollowMaskDirectionAndChannel()
    {
        zlJadeIo_HandleS* h = OpenBoard();
        byte a, b;
        // Pins 0 and 1 of both channels as outputs; A = 01, B = 10; then A pin 1 an input (reads high).
        Assert.Equal(0, Module1.zlJadeIo_GpioDirPins(h, 0x0303, 0x0303));
        Assert.Equal(0, Module1.zlJadeIo_GpioWritePins(h, 0x0303, 0x0201));
        Assert.Equal(0, Module1.zlJadeIo_GpioWritePins(h, 0x0102, 0x0100));
        Assert.Equal(0, Module1.zlJadeIo_GpioRead(h, &a, &b));
        Assert.Equal(0x01, a & 3);
        Assert.Equal(0x03, b & 3);
        Assert.Equal(0, Module1.zlJadeIo_GpioDirPins(h, 0x0001, 0x0000));
        Assert.Equal(0, Module1.zlJadeIo_GpioWritePins(h, 0x0001, 0x0000));
        Assert.Equal(0, Module1.zlJadeIo_GpioRead(h, &a, null));
        Assert.Equal(0x01, a & 3);
        CloseBoard(h);
    }

    // A write across a 256-byte page boundary (the stand-in's page wraps), read back; then the bus
    // is back on the DUT (channel B pin 4 high) and the board EEPROM's write latch is clear.
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void EepromWriteAcrossAPageReadsBack(bool boardEeprom)
    {
        Module1.wm = __dev_BoardModes.OFF_BOARD_EVAL;
        zlJadeIo_HandleS* h = OpenBoard();
        byte* w = stackalloc byte[40];
        byte* r = stackalloc byte[40];
        int seed = Environment.TickCount;
        for (int i = 0; i < 40; i++) {
            w[i] = (byte)(seed + i * 7);
        }
        if (boardEeprom) {
            Assert.Equal(0, Module1.zlJadeIo_EvalBrdEepromWrite(h, 0x2F0, 40, w, 256u));
            Assert.Equal(0, Module1.zlJadeIo_EvalBrdEepromRead(h, 0x2F0, 40, r));
            byte status = 0xFF, pins;
            Assert.Equal(0, Module1.zlJadeIo_EvalBrdEepromStatusGet(h, &status));
            Assert.Equal(0, status & 3);
            Assert.Equal(0, Module1.zlJadeIo_GpioRead(h, null, &pins));
            Assert.Equal(Module1.BUS_DUT_PIN, pins & Module1.BUS_DUT_PIN);
        }
        else {
            Assert.Equal(0, Module1.zlJadeIo_DutEepromWrite(h, 0x2F0, 40, w, 256));
            Assert.Equal(0, Module1.zlJadeIo_DutEepromRead(h, 0x2F0, 40, r));
        }
        for (int i = 0; i < 40; i++) {
            Assert.Equal(w[i], r[i]);
        }
        CloseBoard(h);
    }

    [Fact]
    public void NotOpenHalfOpenAndMissingChannelFail()
    {
        zlJadeIo_HandleS* h = NewHandle();
        byte v = 0;
        Assert.Equal(1, Module1.zlJadeIo_DutRegRead(h, 0, 1, &v));
        Assert.Equal(1, Module1.zlJadeIo_UsbError());
        Assert.Equal(1, Module1.zlJadeIo_EvalBoardClose(null));
        Assert.Equal(1, Module1.zlJadeIo_EvalBoardOpen(7, 1, h));
        Assert.Equal(2, Module1.zlJadeIo_UsbError());
        // Channel 0 twice: A opens, B is refused, and the board is half open.
        Assert.Equal(1, Module1.zlJadeIo_EvalBoardOpen(0, 0, h));
        Assert.Equal(3, Module1.zlJadeIo_UsbError());
        bool isOpen = false;
        Assert.Equal(1, Module1.zlJadeIo_EvalBoardConnected(h, &isOpen));
        Assert.Equal(18, Module1.zlJadeIo_UsbError());
        Assert.True(isOpen);
        Assert.Equal(1, Module1.zlJadeIo_EvalBoardOpen(0, 1, h));
        Assert.Equal(6, Module1.zlJadeIo_UsbError());
        Assert.Equal(1, Module1.zlJadeIo_DutRegWrite(h, 0, 0, &v));
        Assert.Equal(6, Module1.zlJadeIo_UsbError());
        CloseBoard(h);
    }

    // Through the board when connected (the HAL's image kept in step), the image alone when not.
    [Fact]
    public void GuiRegisterAccessFollowsTheBoardAndKeepsTheImage()
    {
        hal_api_s* hal = Hal();
        uint saved = Module1.get_reg(hal, 0x7FA);
        __dev_GuiParamS gui;
        gui.evalHandle = OpenBoard();
        byte v = (byte)(Environment.TickCount | 1), r = 0;
        Module1.__dev_GuiWriteReg(&gui, hal, 0x7FA, 1, &v);
        Assert.Equal(0, Module1.zlJadeIo_DutRegRead(gui.evalHandle, 0x7FA, 1, &r));
        Assert.Equal(v, r);
        Assert.Equal(v, (byte)Module1.get_reg(hal, 0x7FA));
        v = (byte)~v;
        Module1.zlJadeIo_DutRegWrite(gui.evalHandle, 0x7FA, 1, &v);
        Module1.__dev_GuiReadReg(&gui, hal, 0x7FA, 1, &r, false);
        Assert.Equal((byte)~v, r);
        Module1.__dev_GuiReadReg(&gui, hal, 0x7FA, 1, &r);
        Assert.Equal(v, r);
        Assert.Equal(v, (byte)Module1.get_reg(hal, 0x7FA));
        Assert.Equal(0, Module1.zlJadeIo_EvalBoardClose(gui.evalHandle));
        v = (byte)(v + 1);
        Module1.__dev_GuiWriteReg(&gui, hal, 0x7FA, 1, &v);
        Module1.__dev_GuiReadReg(&gui, hal, 0x7FA, 1, &r);
        Assert.Equal(v, r);
        CloseBoard(gui.evalHandle);
        Module1.put_reg(hal, 0x7FA, saved);
    }
}
