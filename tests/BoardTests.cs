using System;
using Xunit;
using static TestSupport;

// The zlJadeIo_* wrappers of Module1.cs on the board stand-in (stubs/ftd2xx.c). Each test opens
// its own board handle and closes it, since the stand-in's channels live for the whole process.
public unsafe class BoardTests
{
    // A write to the DUT's EEPROM across a 256-byte page boundary (the stand-in's page wraps),
    // read back.
    [Fact]
    public void EepromWriteAcrossAPageReadsBack()
    {
        zlJadeIo_HandleS* h = OpenBoard();
        byte* w = stackalloc byte[40];
        byte* r = stackalloc byte[40];
        int seed = Environment.TickCount;
        for (int i = 0; i < 40; i++) {
            w[i] = (byte)(seed + i * 7);
        }
        Assert.Equal(0, Module1.zlJadeIo_DutEepromWrite(h, 0x2F0, 40, w, 256));
        Assert.Equal(0, Module1.zlJadeIo_DutEepromRead(h, 0x2F0, 40, r));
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
}
