/*
 * Exercises Module1's HAL functions on hal_api_s blocks allocated with Marshal.AllocHGlobal and
 * set up by init_api; the tests free them through FreeHal, which calls delete_api before the
 * memory is released. Messages drains get_msg until null, which empties the queue, and the tests
 * search what it returns for "ERROR". Configured builds one known configuration that several tests
 * then alter: calc_hal followed by build_regs, or the HalUtil wrappers on Module1.guiParams. The
 * checks cover the register map file, defaults and message order, divider registers, errors for
 * impossible settings, inverse_cfg recovering settings from registers, input statuses from the NCO
 * word, and the isolation of one output's error.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Xunit;

public unsafe class HalTests
{
    private static hal_api_s* NewHal()
    {
        // AllocHGlobal leaves the memory uninitialized, so any field a test reads without setting
        // it gets its value from init_api.
        hal_api_s* hal = (hal_api_s*)Marshal.AllocHGlobal(sizeof(hal_api_s));
        Module1.init_api(hal);
        return hal;
    }

    private static void FreeHal(hal_api_s* hal)
    {
        // delete_api runs while the block is still allocated; freeing the memory first would hand
        // it released memory.
        Module1.delete_api(hal);
        Marshal.FreeHGlobal((IntPtr)hal);
    }

    private static List<string> Messages(hal_api_s* hal)
    {
        List<string> messages = new List<string>();
        sbyte* message;
        // new string(sbyte*) reads up to the terminating zero. The loop stops at the first null
        // from get_msg.
        while ((message = Module1.get_msg(hal)) != null) {
            messages.Add(new string(message));
        }
        return messages;
    }

    // IC1 25 MHz, IC2 19.44 MHz (phase detector 40 kHz), OC1 156.25 MHz, OC2 100 MHz with N 50 MHz
    // (format 4), XA 48 MHz: VCO 2500 MHz.
    private static hal_api_s* Configured(bool throughHalUtil = false)
    {
        // IC2 is given a frequency and inverted but is not enabled here. 40 kHz is the greatest
        // common divisor of 25 MHz and 19.44 MHz. 2500 MHz is 16 x 156.25 MHz and 25 x 100 MHz,
        // and N is 100 / 2.
        hal_api_s* hal = NewHal();
        hal->in_base_hz[0] = 25000000u;
        hal->in_enable[0] = 1;
        hal->in_base_hz[1] = 19440000u;
        hal->in_invert[1] = 1;
        hal->out_p_freq_hz[0] = 156.25e6;
        hal->out_format[0] = 1;
        hal->out_p_freq_hz[1] = 100e6;
        hal->out_n_freq_hz[1] = 50e6;
        hal->out_format[1] = 4;
        hal->dpll_ref_sel = 0;
        Module1.calc_hal(hal);
        // Checked here first: an ERROR would reach HalUtil_GetMessage's modal dialog.
        Assert.DoesNotContain(Messages(hal), m => m.Contains("ERROR"));
        if (throughHalUtil) {
            TestSupport.Hal();
            // Only the divider-register test takes this path; the other tests call build_regs
            // directly.
            Assert.True(Module1.HalUtil_CalcHal(Module1.guiParams, hal));
            Assert.True(Module1.HalUtil_BuildReg(Module1.guiParams, hal));
        }
        else {
            Module1.build_regs(hal);
        }
        return hal;
    }

    [Fact]
    public void RegisterMapIsReadFromItsFile()
    {
        // Both are called before the lookups that read what they load.
        Module1.BitFieldFile_Parse();
        Module1.BitfieldsMap_Produce();
        Assert.Equal("GLOBAL_CTRL", new string(Module1.jade_reg_name(0x009)));
        Assert.Equal(0x11, Module1.jade_regs_defaults(0x009));
        Assert.Equal(Array.IndexOf(Module1.regTabNames, "DPLL"), Module1.regTabs[0x420]);
        // 0x006 has no entry in the map, so it has no name, its tab is -1 and its default is 0.
        Assert.True(Module1.jade_reg_name(0x006) == null);
        Assert.Equal(-1, Module1.regTabs[0x006]);
        Assert.Equal(0, Module1.jade_regs_defaults(0x006));
        // Eight entries, one per bit: a field appears once for each bit it spans, and '-' marks a
        // bit with no field.
        Assert.Equal("soft_rst synth_only jade_mode[1:0] jade_mode[1:0] - xa_mode[2:0] xa_mode[2:0] xa_mode[2:0]",
                     new string(Module1.jade_bitfield_map(Module1.jade_reg_name(0x009))));
        // An unknown name gives null. The ANSI copy is freed by hand because AllocHGlobal memory
        // is not collected.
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
        // The defaults calculated and built are the map's defaults.
        Module1.calc_hal(hal);
        Module1.build_regs(hal);
        Assert.DoesNotContain(Messages(hal), m => m.Contains("ERROR"));
        for (uint address = 0; address < 2048; address++) {
            Assert.True(Module1.jade_regs_defaults(address) == Module1.get_reg(hal, address), "register 0x" + address.ToString("X3"));
        }
        Module1.put_msg(hal, "first");
        Module1.put_msg(hal, "second");
        Assert.Equal(new[] { "first", "second" }, Messages(hal));
        // A long run of messages, one always waiting: the read ones make room for the new.
        Module1.put_msg(hal, "message 0");
        for (int i = 1; i < 1000; i++) {
            Module1.put_msg(hal, "message " + i);
            Assert.Equal("message " + (i - 1), new string(Module1.get_msg(hal)));
        }
        FreeHal(hal);
    }

    [Fact]
    public void CalcAndBuildWriteTheDividersIntoTheRegisters()
    {
        hal_api_s* hal = Configured(true);
        Assert.Equal(2500e6, hal->vco_freq_hz);
        // The values trace back to Configured: 625 = 25 MHz / 40 kHz and 486 = 19.44 MHz / 40 kHz.
        // The P dividers are 16 = 2500 / 156.25 and 25 = 2500 / 100, and OC2's N divider is 2 =
        // 100 / 50. 62500 = 2500 MHz / 40 kHz. Each 16-bit value is stored low byte first.
        uint[] expected = {
            0x100, 0x01, 0x101, 625 & 0xFF, 0x102, 625 >> 8, 0x110, 0x02, 0x111, 486 & 0xFF, 0x112, 486 >> 8,
            0x200, 1, 0x201, 16, 0x210, 4, 0x211, 25, 0x214, 2, 0x005, 0x05, 0x300, 1,
            0x402, 62500 & 0xFF, 0x403, 62500 >> 8, 0x406, 1,
            // NCO word 2500 / 48 * 2^32 = 0x3415555555, least significant byte first.
            0x420, 0x55, 0x421, 0x55, 0x422, 0x55, 0x423, 0x15, 0x424, 0x34 };
        for (int i = 0; i < expected.Length; i += 2) {
            Assert.True(expected[i + 1] == Module1.get_reg(hal, expected[i]), "register 0x" + expected[i].ToString("X3"));
        }
        FreeHal(hal);
    }

    [Theory]
    [InlineData("IC1", 3000000000u, 0u, 0.0, 0.0, 48000000u)]          // input above 2000 MHz
    [InlineData("IC1, IC2", 25000000u, 25000001u, 0.0, 0.0, 48000000u)]  // no phase detector of 1 kHz
    [InlineData("OC2", 0u, 0u, 156.25e6, 155.52e6, 48000000u)]           // no common VCO
    [InlineData("OC1", 0u, 0u, 5000e6, 0.0, 48000000u)]                  // above the VCO
    [InlineData("OC1", 0u, 0u, 100e6, -30e6, 48000000u)]                 // N is not P / whole number
    [InlineData("XA", 0u, 0u, 100e6, 0.0, 1000000u)]                     // NCO word over 40 bits
    public void AnImpossibleConfigurationGivesAnErrorNamingTheClock(string clock, uint ic1, uint ic2, double oc1, double oc2, uint xa)
    {
        hal_api_s* hal = NewHal();
        hal->in_base_hz[0] = ic1;
        hal->in_base_hz[1] = ic2;
        hal->out_p_freq_hz[0] = oc1;
        // A negative oc2 is not an OC2 frequency: it puts OC1 in format 7 with N at -oc2 Hz and
        // leaves OC2 at 0. In its row, 100 / 30 is not a whole number.
        hal->out_p_freq_hz[1] = oc2 > 0 ? oc2 : 0;
        if (oc2 < 0) {
            hal->out_format[0] = 7;
            hal->out_n_freq_hz[0] = -oc2;
        }
        hal->xa_freq_hz = xa;
        Module1.calc_hal(hal);
        // Find gives null when no message contains ERROR, and StartsWith then fails.
        Assert.StartsWith("ERROR " + clock + ":", Messages(hal).Find(m => m.Contains("ERROR")));
        if (clock.StartsWith("OC")) {
            // clock[2] - '1' turns OC1..OC3 into 0..2; the failing output's status is 2.
            Assert.Equal(2u, hal->out_status[clock[2] - '1']);
        }
        FreeHal(hal);
    }

    [Theory]
    [InlineData(0, 25e6)]
    [InlineData(6, 48e6)]
    public void InverseOfTheRegistersGivesTheConfigurationBack(int known, double knownHz)
    {
        hal_api_s* built = Configured();
        hal_api_s* hal = NewHal();
        for (uint address = 0; address < 2048; address++) {
            // Only the register image is copied; the settings held in built never reach hal.
            Module1.put_reg(hal, address, Module1.get_reg(built, address));
        }
        // Known clock 0 is IC1 at 25 MHz and known clock 6 is XA at 48 MHz, the values Configured
        // uses.
        hal->inv_clock_sel = known;
        hal->inv_freq_hz = knownHz;
        Module1.inverse_cfg(hal);
        Assert.DoesNotContain(Messages(hal), m => m.Contains("ERROR"));
        for (int i = 0; i < 3; i++) {
            // Inputs come back as base x num / den and are compared to 6 decimal places; outputs
            // are compared to 2.
            Assert.Equal((double)built->in_base_hz[i], (double)hal->in_base_hz[i] * hal->in_num[i] / hal->in_den[i], 6);
            Assert.Equal(built->in_enable[i], hal->in_enable[i]);
            Assert.Equal(built->in_invert[i], hal->in_invert[i]);
            Assert.Equal(built->out_p_freq_hz[i], hal->out_p_freq_hz[i], 2);
            Assert.Equal(built->out_n_freq_hz[i], hal->out_n_freq_hz[i], 2);
            Assert.Equal(built->out_format[i], hal->out_format[i]);
        }
        Assert.Equal(48000000u, hal->xa_freq_hz);
        FreeHal(hal);
        FreeHal(built);
    }

    [Theory]
    [InlineData(1, 0, 1, 0x8u)]       // the reference, at its nominal
    [InlineData(0, 0, 1, 0x1u)]       // disabled: loss of signal
    [InlineData(1, 150, 1, 0xAu)]     // beyond the accept threshold (100 ppm), still the reference
    [InlineData(1, 300, 1, 0x6u)]     // beyond the reject threshold (200 ppm): no longer the reference
    [InlineData(1, 300, 0, 0xAu)]     // the reject threshold is only watched in its PPM monitor mode
    public void StatusesFollowTheInputAndTheNcoWord(int enable, int offsetPpm, int ppmMonMode, uint status)
    {
        hal_api_s* hal = Configured();
        hal->in_enable[0] = enable;
        hal->in_mon_mode[0] = 1;
        hal->in_ppm_mon_mode[0] = ppmMonMode;
        // The offset scales the NCO word, which is then written to 0x420..0x424 low byte first, 40
        // bits in all; 150 ppm makes it nominal x 1.00015.
        ulong nco = (ulong)(hal->nco_nominal * (1 + offsetPpm * 1e-6));
        for (uint i = 0; i < 5; i++) {
            Module1.put_reg(hal, 0x420 + i, (uint)(nco >> (int)(8 * i)) & 0xFF);
        }
        // In these rows 0x8 goes with being the reference, 0x1 with the disabled input, 0x2 with
        // passing 100 ppm and 0x4 with passing 200 ppm. After get_statuses, register 0x002 holds
        // the same value.
        Assert.Equal(status, Module1.get_statuses(hal) & 0xF);
        Assert.Equal(status, Module1.get_reg(hal, 0x002));
        FreeHal(hal);
    }

    [Fact]
    public void AnErrorOnOneOutputLeavesTheOthersAsTheyWere()
    {
        hal_api_s* hal = Configured();
        // 2500 / 33.3 is about 75.08, which is not a whole divider, so only OC3 fails. The other
        // outputs keep status 1, dividers 16 and 25 and N 2, and the VCO stays at 2500 MHz.
        hal->out_p_freq_hz[2] = 33.3e6;
        Module1.calc_hal(hal);
        Assert.StartsWith("ERROR OC3:", Messages(hal).Find(m => m.Contains("ERROR")));
        Assert.Equal(new uint[] { 1, 1, 2 }, new[] { hal->out_status[0], hal->out_status[1], hal->out_status[2] });
        Assert.Equal(new uint[] { 16, 25, 2 }, new[] { hal->out_p_div[0], hal->out_p_div[1], hal->out_n_div[1] });
        Assert.Equal(2500e6, hal->vco_freq_hz);
        FreeHal(hal);
    }

    // Register bits the lists cannot show (format 10, monitor 3) read back as what the lists hold.
    [Fact]
    public void InverseReadsTheFormatAndMonitorModesAsTheirListsShowThem()
    {
        hal_api_s* hal = Configured();
        // OC1's format register, 1 after Configured, gets 0x0A and IC1's 0x104 gets 0x3F, before
        // the inverse runs with IC1 known at 25 MHz.
        Module1.put_reg(hal, 0x200, 0x0A);
        Module1.put_reg(hal, 0x104, 0x3F);
        hal->inv_clock_sel = 0;
        hal->inv_freq_hz = 25e6;
        Module1.inverse_cfg(hal);
        Assert.Equal(2, hal->out_format[0]);
        Assert.Equal(new[] { 1, 1, 1 }, new[] { hal->in_mon_state[0], hal->in_mon_mode[0], hal->in_ppm_mon_mode[0] });
        FreeHal(hal);
    }
}
