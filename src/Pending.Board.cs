// Placeholder until the board issue lands; deleted by it.
internal partial class Module1 {
    internal static unsafe uint zlJadeIo_EvalBoardChannelOpen(uint channel, zlJadeIo_ChannelS* chan) { throw new System.NotImplementedException(); }
    internal static unsafe uint zljadeio_DutRegisterRead(zlJadeIo_ChannelS* chan, ushort regAddr, ushort numBytes, byte* regValue) { throw new System.NotImplementedException(); }
    internal static unsafe uint zljadeio_DutRegisterWrite(zlJadeIo_ChannelS* chan, ushort regAddr, ushort numBytes, byte* regValue) { throw new System.NotImplementedException(); }
    internal static unsafe uint zljadeio_DutEepromRead(zlJadeIo_ChannelS* chan, ushort eeAddr, ushort numBytes, byte* eeValue) { throw new System.NotImplementedException(); }
    internal static unsafe uint zljadeio_DutEepromWrite(zlJadeIo_ChannelS* chan, ushort eeAddr, ushort numBytes, byte* eeValue, ushort pageSize) { throw new System.NotImplementedException(); }
    internal static unsafe uint zljadeio_SelectFtdi2Eeprom(zlJadeIo_HandleS* evalHandle) { throw new System.NotImplementedException(); }
    internal static unsafe uint zljadeio_SelectFtdi2Dut(zlJadeIo_HandleS* evalHandle) { throw new System.NotImplementedException(); }
    internal static unsafe uint zljadeio_BrdEepromSpiStatus(zlJadeIo_ChannelS* chan, byte* eeStatus) { throw new System.NotImplementedException(); }
    internal static unsafe uint zljadeio_BrdEepromMemRead(zlJadeIo_ChannelS* chan, ushort eeAddr, ushort numBytes, byte* eeValue) { throw new System.NotImplementedException(); }
    internal static unsafe uint zljadeio_BrdEepromMemWrite(zlJadeIo_ChannelS* chan, ushort eeAddr, ushort numBytes, byte* eeValue, uint pageSize) { throw new System.NotImplementedException(); }
    internal static unsafe uint zlJadeIo_GpioChannelRead(zlJadeIo_ChannelS* chan) { throw new System.NotImplementedException(); }
    internal static unsafe uint zlJadeIo_GpioChannelWrite(zlJadeIo_ChannelS* chan, byte mask, byte value) { throw new System.NotImplementedException(); }
    internal static unsafe uint zlJadeIo_GpioChannelDir(zlJadeIo_ChannelS* chan, byte mask, byte dir) { throw new System.NotImplementedException(); }
    internal static unsafe void __dev_GuiReadReg(__dev_GuiParamS* __dev_GuiP, hal_api_s* halApiS, ushort regAddr, ushort numBytes, byte* regValue, bool fromDut) { throw new System.NotImplementedException(); }
    internal static unsafe void __dev_GuiWriteReg(__dev_GuiParamS* __dev_GuiP, hal_api_s* halApiS, ushort regAddr, ushort numBytes, byte* regValue, bool toDutOnly) { throw new System.NotImplementedException(); }
}
