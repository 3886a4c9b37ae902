using System;
using System.Runtime.InteropServices;
using Xunit;

public unsafe class HalTests
{
    private static hal_api_s* NewHal()
    {
        hal_api_s* hal = (hal_api_s*)Marshal.AllocHGlobal(sizeof(hal_api_s));
        Module1.init_api(hal);
        return hal;
    }

    [Fact]
    public void RegisterMapIsReadFromItsFile()
    {
        Module1.BitFieldFile_Parse();
        Module1.BitfieldsMap_Produce();
        Assert.Equal("GLOBAL_CTRL", new string(Module1.jade_reg_name(0x009)));
        Assert.Equal(0x11, Module1.jade_regs_defaults(0x009));
        Assert.Equal(Array.IndexOf(Module1.regTabNames, "DPLL"), Module1.regTabs[0x420]);
        Assert.True(Module1.jade_reg_name(0x006) == null);
        Assert.Equal(-1, Module1.regTabs[0x006]);
        Assert.Equal(0, Module1.jade_regs_defaults(0x006));
        sbyte* name = Module1.jade_reg_name(0x009);
        Assert.Equal("soft_rst synth_only jade_mode[1:0] jade_mode[1:0] - xa_mode[2:0] xa_mode[2:0] xa_mode[2:0]",
                     new string(Module1.jade_bitfield_map(name)));
        IntPtr unknown = Marshal.StringToHGlobalAnsi("NO_SUCH_REG");
        Assert.True(Module1.jade_bitfield_map((sbyte*)unknown) == null);
        Marshal.FreeHGlobal(unknown);
    }

    [Fact]
    public void InitApiLoadsTheMapDefaultsAndMessagesComeOutInOrder()
    {
        hal_api_s* hal = NewHal();
        Assert.Equal(0x11u, Module1.get_reg(hal, 0x009));
        Assert.Equal(100u, Module1.get_reg(hal, 0x105));
        Module1.put_msg(hal, "first");
        Module1.put_msg(hal, "second");
        Assert.Equal("first", new string(Module1.get_msg(hal)));
        Assert.Equal("second", new string(Module1.get_msg(hal)));
        Assert.True(Module1.get_msg(hal) == null);
        // A long run of messages wraps: the read ones make room for the new.
        for (int i = 0; i < 1000; i++) {
            Module1.put_msg(hal, "message " + i);
            Assert.Equal("message " + i, new string(Module1.get_msg(hal)));
        }
        Module1.delete_api(hal);
        Marshal.FreeHGlobal((IntPtr)hal);
    }
}
