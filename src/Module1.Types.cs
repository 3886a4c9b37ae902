using System.Runtime.InteropServices;

// The C structs that Module1 reads by byte offset, and the enums it names. Every struct lives in
// unmanaged memory (Marshal.AllocHGlobal), so the pointers handed around stay valid.

/// <summary>
/// The HAL's whole state: device settings, the three input and three output clocks, the DPLL, the
/// 2048-byte register image and the message queue that get_msg drains.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 8192)]
internal unsafe struct hal_api_s {
    [FieldOffset(0)] public int api_version;
    [FieldOffset(12)] public int dev_type;
    [FieldOffset(16)] public int dev_revision;
    [FieldOffset(20)] public int jade_mode;
    [FieldOffset(24)] public xa_mode_es xa_mode;
    [FieldOffset(28)] public int synth_only;
    [FieldOffset(32)] public uint xa_freq_hz;
    // Input clocks: frequency = base Hz * numerator / denominator.
    [FieldOffset(36)] public fixed uint in_base_hz[3];
    [FieldOffset(48)] public fixed uint in_num[3];
    [FieldOffset(60)] public fixed uint in_den[3];
    [FieldOffset(72)] public fixed int in_enable[3];
    [FieldOffset(84)] public fixed int in_invert[3];
    [FieldOffset(96)] public fixed uint in_hs_div[3];
    [FieldOffset(108)] public fixed uint in_div20[3];
    [FieldOffset(120)] public fixed int in_mon_state[3];
    [FieldOffset(132)] public fixed int in_mon_mode[3];
    [FieldOffset(144)] public fixed int in_ppm_mon_mode[3];
    [FieldOffset(156)] public int dpll_ref_sel;
    [FieldOffset(160)] public fixed int in_ppm_acc_thres[3];
    [FieldOffset(172)] public fixed int in_ppm_rej_thres[3];
    [FieldOffset(184)] public fixed int in_disable_hyst[3];
    [FieldOffset(196)] public fixed uint in_status[3];
    // Output clocks: P and N frequencies in Hz, format, status and the dividers calc_hal found.
    [FieldOffset(208)] public fixed double out_p_freq_hz[3];
    [FieldOffset(232)] public fixed double out_n_freq_hz[3];
    [FieldOffset(256)] public fixed int out_format[3];
    [FieldOffset(268)] public fixed uint out_status[3];
    [FieldOffset(280)] public fixed uint out_p_div[3];
    [FieldOffset(292)] public fixed uint out_n_div[3];
    [FieldOffset(312)] public int dpll_mode;
    [FieldOffset(452)] public int dpll_bandwidth;
    [FieldOffset(456)] public double vco_freq_hz;
    // The clock whose frequency inverse_cfg is given: 0..2 IC1..IC3, 3..5 OC1..OC3, 6 XA.
    [FieldOffset(464)] public int inv_clock_sel;
    [FieldOffset(472)] public double inv_freq_hz;
    // The DPLL's feedback ratio VCO / phase-detector frequency that calc_hal found.
    [FieldOffset(480)] public uint dpll_fb_num;
    [FieldOffset(484)] public uint dpll_fb_den;
    [FieldOffset(832)] public long nco_nominal;
    [FieldOffset(840)] public fixed byte regs[2048];
    [FieldOffset(2888)] public int msg_read;
    [FieldOffset(2892)] public int msg_write;
    [FieldOffset(2896)] public fixed sbyte msgs[4096];
}

/// <summary>The evaluation board: channel A at +0 and channel B at +8.</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
internal struct zlJadeIo_HandleS {
    [FieldOffset(0)] public zlJadeIo_ChannelS channelA;
    [FieldOffset(8)] public zlJadeIo_ChannelS channelB;
}

/// <summary>
/// One FTDI channel: its 32-bit handle, the MPSSE low-byte pin directions and values (SK, DO, CS,
/// DI), and the high-byte GPIO directions and last values.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 8)]
internal struct zlJadeIo_ChannelS {
    [FieldOffset(0)] public int ftHandle;
    [FieldOffset(4)] public byte pinDir;
    [FieldOffset(5)] public byte pinValue;
    [FieldOffset(6)] public byte gpioDir;
    [FieldOffset(7)] public byte gpioValue;
}

/// <summary>What the forms share with the HAL helpers: the board they talk to.</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
internal unsafe struct __dev_GuiParamS {
    [FieldOffset(0)] public zlJadeIo_HandleS* evalHandle;
}

/// <summary>
/// A .mfg configuration: entries of 12 bytes from +420 (type short +0, address int +4, value short
/// +8); type 1 common setting, 2 branch setting, 3 wait.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 420 + 12 * 4096)]
internal struct jade_mfg_data_s {
    [FieldOffset(408)] public int entryCount;
    [FieldOffset(414)] public short commonFlag;
    [FieldOffset(416)] public short branchFlag;
    [FieldOffset(418)] public short status;
    [FieldOffset(420)] public jade_mfg_entry_s entries;
}

[StructLayout(LayoutKind.Explicit, Size = 12)]
internal struct jade_mfg_entry_s {
    [FieldOffset(0)] public short type;
    [FieldOffset(4)] public int address;
    [FieldOffset(8)] public short value;
}

/// <summary>
/// An EEPROM image under construction: the image as shorts from +166 (one byte each), whose bytes
/// 8.. hold the branch start table (+182 + 4 * branch).
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 166 + 2 * 65536)]
internal unsafe struct jade_eeprom_data_s {
    [FieldOffset(120)] public double waitUnit;
    [FieldOffset(136)] public short commonLength;
    [FieldOffset(138)] public short commonBranch;
    [FieldOffset(158)] public fixed short branchLength[4];
    [FieldOffset(166)] public fixed short image[65536];
}

[StructLayout(LayoutKind.Explicit, Size = 28)]
internal struct DeviceKeyConfigS {
    [FieldOffset(0)] public int configKey;
    [FieldOffset(4)] public int devType;
    [FieldOffset(8)] public int devRevision;
    [FieldOffset(12)] public int jadeMode;
    [FieldOffset(16)] public int xaModeCode;
    [FieldOffset(20)] public int synthOnly;
    [FieldOffset(24)] public uint xaFreqHz;
}

[StructLayout(LayoutKind.Explicit, Size = 16)]
internal struct __dev_DpllConfigS {
    [FieldOffset(0)] public int dpllMode;
    [FieldOffset(8)] public int refSelect;
    [FieldOffset(12)] public int bandwidth;
}

/// <summary>A count (int) followed by (prime, exponent) pairs, as factorint fills it.</summary>
[StructLayout(LayoutKind.Explicit, Size = 4 + 8 * 32)]
internal struct term_s {
    [FieldOffset(0)] public int count;
}

[StructLayout(LayoutKind.Sequential)]
internal struct fprec_s {
    public ulong mant;
    public uint num;
    public uint den;
}

internal enum xa_mode_es {
    xa_mode_e_unused, xa_mode_e_xo, xa_mode_e_tcxoB, xa_mode_e_dpll, xa_mode_e_xo_lock,
    xa_mode_e_tcxoA_lock, xa_mode_e_tcxoB_lock
}

internal enum __dev_MasterClockModeE {
    XA_MODE_E_UNUSED, XA_MODE_E_XO, XA_MODE_E_EXT_CLK, XA_MODE_E_INDPLL, XA_MODE_E_XO_LOCK,
    XA_MODE_E_EXT_CLK_LOCK, XA_MODE_E_INDPLL_LOCK
}

internal enum __dev_DeviceIdE {
    PART_83306, PART_83326, PART_83346, PART_83356, PART_83366, PART_83386, PART_83396
}

/// <summary>ON_BOARD_EVAL: the DUT's own EEPROM; OFF_BOARD_EVAL: the board's SPI EEPROM.</summary>
internal enum __dev_BoardModes {
    ON_BOARD_EVAL, OFF_BOARD_EVAL
}

public enum __dev_EEPROMModesE {
    EEPROM_CREATE_IMAGE, EEPROM_WRITE, EEPROM_DUMP, EEPROM_VERIFY
}

public enum __dev_InvConfModesE {
    INT_REF, EXT_REF_POSREF
}

internal enum GuiLogCategoryE {
    CLAC_EXPERT_CATEGORY = 205, CLAC_HAL_CATEGORY = 206, BUILD_REG_CATEGORY = 207
}
