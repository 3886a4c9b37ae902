/// <summary>
/// The channel-level I/O behind the zlJadeIo_* wrappers: each FTDI channel runs in MPSSE mode.
/// Channel A's SPI (chip select on low-byte pin 3) reaches the DUT or the board's SPI EEPROM, as
/// channel B's high-byte pin 4 chooses (high: DUT, low: EEPROM). A DUT SPI frame is a command
/// byte, the address high and low bytes, then the data: 0x02 register write, 0x03 register read
/// (11-bit address), 0x0A / 0x0B write / read the DUT's own EEPROM. The board EEPROM takes 0x05
/// status, 0x06 write enable, 0x03 read and 0x02 page write.
/// </summary>
internal partial class Module1 {
    internal const byte SPI_CS_PIN = 0x08;
    internal const byte BUS_DUT_PIN = 0x10;
    internal const uint FT_IO_ERROR = 4u;

    /// <summary>
    /// Opens the channel, keeps its 32-bit handle at +0 and sets it up for MPSSE: 1 MHz SPI clock,
    /// then the pin directions and values already stored at +4..+7.
    /// </summary>
    internal static unsafe uint zlJadeIo_EvalBoardChannelOpen(uint channel, zlJadeIo_ChannelS* chan) {
        void* ftHandle = null;
        uint status = FT_Open((int)channel, &ftHandle);
        if (status != 0u) {
            return status;
        }

        chan->ftHandle = (int)(nint)ftHandle;
        status = FT_ResetDevice(ftHandle);
        if (status == 0u) {
            status = FT_SetUSBParameters(ftHandle, 65536u, 65536u);
        }
        if (status == 0u) {
            status = FT_SetChars(ftHandle, 0, 0, 0, 0);
        }
        if (status == 0u) {
            status = FT_SetTimeouts(ftHandle, 3000u, 3000u);
        }
        if (status == 0u) {
            status = FT_SetLatencyTimer(ftHandle, 1);
        }
        if (status == 0u) {
            status = FT_SetBitMode(ftHandle, 0, 0);
        }
        if (status == 0u) {
            status = FT_SetBitMode(ftHandle, 0, 2);
        }
        if (status == 0u) {
            status = FT_Purge(ftHandle, 3u);
        }
        if (status == 0u) {
            // Loopback off, divisor 5 (12 MHz / ((1 + 5) * 2) = 1 MHz), low pins, high pins.
            byte* setup = stackalloc byte[] { 0x85, 0x86, 5, 0, 0x80, chan->pinValue, chan->pinDir,
                                              0x82, chan->gpioValue, chan->gpioDir };
            status = zljadeio_MpsseWrite(chan, setup, 10u);
        }

        return status;
    }

    internal static unsafe uint zljadeio_MpsseWrite(zlJadeIo_ChannelS* chan, byte* buffer, uint count) {
        uint done = 0u;
        uint status = FT_Write((void*)(nint)chan->ftHandle, buffer, count, &done);
        return status == 0u && done != count ? FT_IO_ERROR : status;
    }

    internal static unsafe uint zljadeio_MpsseRead(zlJadeIo_ChannelS* chan, byte* buffer, uint count) {
        uint done = 0u;
        uint status = FT_Read((void*)(nint)chan->ftHandle, buffer, count, &done);
        return status == 0u && done != count ? FT_IO_ERROR : status;
    }

    /// <summary>
    /// One SPI frame with chip select low: the header bytes out, then numBytes of data clocked in
    /// (read) or out from data.
    /// </summary>
    internal static unsafe uint zljadeio_SpiFrame(zlJadeIo_ChannelS* chan, byte* header, int headerLen, byte* data, int numBytes, bool read) {
        byte[] cmd = new byte[14 + headerLen + (read ? 0 : numBytes)];
        int n = 0;
        cmd[n++] = 0x80;
        cmd[n++] = (byte)(chan->pinValue & ~SPI_CS_PIN);
        cmd[n++] = chan->pinDir;
        cmd[n++] = 0x11;
        cmd[n++] = (byte)(headerLen - 1);
        cmd[n++] = 0;
        for (int i = 0; i < headerLen; i++) {
            cmd[n++] = header[i];
        }
        if (numBytes > 0) {
            cmd[n++] = (byte)(read ? 0x20 : 0x11);
            cmd[n++] = (byte)(numBytes - 1);
            cmd[n++] = (byte)((numBytes - 1) >> 8);
            for (int i = 0; !read && i < numBytes; i++) {
                cmd[n++] = data[i];
            }
        }
        cmd[n++] = 0x80;
        cmd[n++] = (byte)(chan->pinValue | SPI_CS_PIN);
        cmd[n++] = chan->pinDir;
        cmd[n++] = 0x87;
        uint status;
        fixed (byte* p = cmd) {
            status = zljadeio_MpsseWrite(chan, p, (uint)n);
        }
        if (status == 0u && read && numBytes > 0) {
            status = zljadeio_MpsseRead(chan, data, (uint)numBytes);
        }

        return status;
    }

    /// <summary>A frame of command, address high, address low, then the data.</summary>
    internal static unsafe uint zljadeio_AddrFrame(zlJadeIo_ChannelS* chan, byte command, ushort address, byte* data, int numBytes, bool read) {
        byte* header = stackalloc byte[] { command, (byte)(address >> 8), (byte)address };
        return zljadeio_SpiFrame(chan, header, 3, data, numBytes, read);
    }

    internal static unsafe uint zljadeio_DutRegisterRead(zlJadeIo_ChannelS* chan, ushort regAddr, ushort numBytes, byte* regValue) {
        return zljadeio_AddrFrame(chan, 0x03, (ushort)(regAddr & 0x7FF), regValue, numBytes, true);
    }

    internal static unsafe uint zljadeio_DutRegisterWrite(zlJadeIo_ChannelS* chan, ushort regAddr, ushort numBytes, byte* regValue) {
        return zljadeio_AddrFrame(chan, 0x02, (ushort)(regAddr & 0x7FF), regValue, numBytes, false);
    }

    internal static unsafe uint zljadeio_DutEepromRead(zlJadeIo_ChannelS* chan, ushort eeAddr, ushort numBytes, byte* eeValue) {
        return zljadeio_AddrFrame(chan, 0x0B, eeAddr, eeValue, numBytes, true);
    }

    /// <summary>One frame per page, so that no write crosses a page boundary.</summary>
    internal static unsafe uint zljadeio_DutEepromWrite(zlJadeIo_ChannelS* chan, ushort eeAddr, ushort numBytes, byte* eeValue, ushort pageSize) {
        uint status = 0u;
        int done = 0;
        while (status == 0u && done < numBytes) {
            int address = eeAddr + done;
            int chunk = System.Math.Min(numBytes - done, pageSize - address % pageSize);
            status = zljadeio_AddrFrame(chan, 0x0A, (ushort)address, eeValue + done, chunk, false);
            done += chunk;
        }

        return status;
    }

    internal static unsafe uint zljadeio_SelectFtdi2Eeprom(zlJadeIo_HandleS* evalHandle) {
        return zlJadeIo_GpioChannelWrite(&evalHandle->channelB, BUS_DUT_PIN, 0);
    }

    internal static unsafe uint zljadeio_SelectFtdi2Dut(zlJadeIo_HandleS* evalHandle) {
        return zlJadeIo_GpioChannelWrite(&evalHandle->channelB, BUS_DUT_PIN, BUS_DUT_PIN);
    }

    internal static unsafe uint zljadeio_BrdEepromSpiStatus(zlJadeIo_ChannelS* chan, byte* eeStatus) {
        byte command = 0x05;
        return zljadeio_SpiFrame(chan, &command, 1, eeStatus, 1, true);
    }

    internal static unsafe uint zljadeio_BrdEepromMemRead(zlJadeIo_ChannelS* chan, ushort eeAddr, ushort numBytes, byte* eeValue) {
        return zljadeio_AddrFrame(chan, 0x03, eeAddr, eeValue, numBytes, true);
    }

    /// <summary>
    /// Page by page: write enable, the page write, then the status polled until the write is done
    /// (bit 0).
    /// </summary>
    internal static unsafe uint zljadeio_BrdEepromMemWrite(zlJadeIo_ChannelS* chan, ushort eeAddr, ushort numBytes, byte* eeValue, uint pageSize) {
        uint status = 0u;
        int done = 0;
        byte writeEnable = 0x06;
        byte eeStatus = 0;
        while (status == 0u && done < numBytes) {
            int address = eeAddr + done;
            int chunk = (int)System.Math.Min((uint)(numBytes - done), pageSize - (uint)address % pageSize);
            status = zljadeio_SpiFrame(chan, &writeEnable, 1, null, 0, false);
            if (status == 0u) {
                status = zljadeio_AddrFrame(chan, 0x02, (ushort)address, eeValue + done, chunk, false);
            }
            do {
                if (status == 0u) {
                    status = zljadeio_BrdEepromSpiStatus(chan, &eeStatus);
                }
            } while (status == 0u && (eeStatus & 1) != 0);
            done += chunk;
        }

        return status;
    }

    /// <summary>Reads the high-byte pins into gpioValue (+7).</summary>
    internal static unsafe uint zlJadeIo_GpioChannelRead(zlJadeIo_ChannelS* chan) {
        byte* command = stackalloc byte[] { 0x83, 0x87 };
        byte pins = 0;
        uint status = zljadeio_MpsseWrite(chan, command, 2u);
        if (status == 0u) {
            status = zljadeio_MpsseRead(chan, &pins, 1u);
        }
        if (status == 0u) {
            chan->gpioValue = pins;
        }

        return status;
    }

    /// <summary>Only the masked high-byte pins take the new value.</summary>
    internal static unsafe uint zlJadeIo_GpioChannelWrite(zlJadeIo_ChannelS* chan, byte mask, byte value) {
        chan->gpioValue = (byte)((chan->gpioValue & ~mask) | (value & mask));
        return zljadeio_GpioChannelSet(chan);
    }

    /// <summary>Only the masked high-byte pins take the new direction (1 = output).</summary>
    internal static unsafe uint zlJadeIo_GpioChannelDir(zlJadeIo_ChannelS* chan, byte mask, byte dir) {
        chan->gpioDir = (byte)((chan->gpioDir & ~mask) | (dir & mask));
        return zljadeio_GpioChannelSet(chan);
    }

    internal static unsafe uint zljadeio_GpioChannelSet(zlJadeIo_ChannelS* chan) {
        byte* command = stackalloc byte[] { 0x82, chan->gpioValue, chan->gpioDir };
        return zljadeio_MpsseWrite(chan, command, 3u);
    }

    /// <summary>True when the handle is there and both of its channels are open.</summary>
    internal static unsafe bool zljadeio_BoardConnected(zlJadeIo_HandleS* evalHandle) {
        bool isOpen = false;
        return evalHandle != null && zlJadeIo_EvalBoardConnected(evalHandle, &isOpen) == 0 && isOpen;
    }

    /// <summary>
    /// From the DUT when fromDut and the board is connected, copying what it read into the HAL's
    /// register image; otherwise (or if the board read fails) from the image.
    /// </summary>
    internal static unsafe void __dev_GuiReadReg(__dev_GuiParamS* __dev_GuiP, hal_api_s* halApiS, ushort regAddr, ushort numBytes, byte* regValue, bool fromDut) {
        if (fromDut && zljadeio_BoardConnected(__dev_GuiP->evalHandle)) {
            if (zlJadeIo_DutRegRead(__dev_GuiP->evalHandle, regAddr, numBytes, regValue) == 0) {
                for (int i = 0; i < numBytes; i++) {
                    put_reg(halApiS, (uint)(regAddr + i), regValue[i]);
                }
                return;
            }
            GuiLogError(__dev_GuiP, "DUT register read failed, USB error " + zlJadeIo_UsbError(), 0u, 0);
        }
        for (int i = 0; i < numBytes; i++) {
            regValue[i] = (byte)get_reg(halApiS, (uint)(regAddr + i));
        }
    }

    /// <summary>
    /// Into the HAL's register image unless toDutOnly, and to the DUT when the board is connected.
    /// </summary>
    internal static unsafe void __dev_GuiWriteReg(__dev_GuiParamS* __dev_GuiP, hal_api_s* halApiS, ushort regAddr, ushort numBytes, byte* regValue, bool toDutOnly) {
        for (int i = 0; !toDutOnly && i < numBytes; i++) {
            put_reg(halApiS, (uint)(regAddr + i), regValue[i]);
        }
        if (zljadeio_BoardConnected(__dev_GuiP->evalHandle) && zlJadeIo_DutRegWrite(__dev_GuiP->evalHandle, regAddr, numBytes, regValue) != 0) {
            GuiLogError(__dev_GuiP, "DUT register write failed, USB error " + zlJadeIo_UsbError(), 0u, 0);
        }
    }
}
