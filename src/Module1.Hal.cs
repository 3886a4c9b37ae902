using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

// The HAL's state and register map: the hal_api_s defaults, its 2048-byte register image, its
// message queue, and the register map read from RegisterMap.txt beside the program.
internal partial class Module1 {
    /// <summary>The Register View tabs, in the order of regTabs' values.</summary>
    internal static readonly string[] regTabNames = { "Global", "Status", "APLL", "Outputs", "Inputs", "DPLL", "Test" };

    /// <summary>The Register View tab (0..6) of each address, -1 where the map has no register.</summary>
    internal static int[] regTabs = NewRegTable();

    // What BitFieldFile_Parse read (one string[12] per register line) and the tables that
    // BitfieldsMap_Produce builds from it. The names live in unmanaged memory for the process.
    private static List<string[]> regMapLines;
    private static bool regMapProduced;
    private static readonly IntPtr[] regNames = new IntPtr[2048];
    private static readonly byte[] regDefaults = new byte[2048];
    private static readonly Dictionary<string, IntPtr> regBitfields = new Dictionary<string, IntPtr>();

    private static int[] NewRegTable() {
        int[] table = new int[2048];
        for (int address = 0; address < 2048; address++) {
            table[address] = -1;
        }

        return table;
    }

    /// <summary>
    /// Reads RegisterMap.txt from the program's folder: "address name tab default" and the eight
    /// bit-field names (bit 7 first) on each line, '#' to the end of a line a comment.
    /// </summary>
    internal static void BitFieldFile_Parse() {
        List<string[]> lines = new List<string[]>();
        string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RegisterMap.txt");
        foreach (string line in File.ReadAllLines(path)) {
            int comment = line.IndexOf('#');
            string text = comment >= 0 ? line.Substring(0, comment) : line;
            string[] words = text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 12) {
                lines.Add(words);
            }
        }

        regMapLines = lines;
    }

    /// <summary>Builds the name, tab, default and bit-field tables from what BitFieldFile_Parse read.</summary>
    internal static void BitfieldsMap_Produce() {
        int[] tabs = NewRegTable();
        Array.Clear(regNames, 0, regNames.Length);
        Array.Clear(regDefaults, 0, regDefaults.Length);
        regBitfields.Clear();
        foreach (string[] words in regMapLines) {
            int address = Convert.ToInt32(words[0], 16) & 0x7FF;
            regNames[address] = Marshal.StringToHGlobalAnsi(words[1]);
            tabs[address] = Array.IndexOf(regTabNames, words[2]);
            regDefaults[address] = Convert.ToByte(words[3], 16);
            regBitfields[words[1]] = Marshal.StringToHGlobalAnsi(string.Join(" ", words, 4, 8));
        }

        regTabs = tabs;
        regMapProduced = true;
    }

    private static void RegMapEnsure() {
        if (!regMapProduced) {
            if (regMapLines == null) {
                BitFieldFile_Parse();
            }

            BitfieldsMap_Produce();
        }
    }

    /// <summary>The register's name, or null for an address the map does not hold.</summary>
    internal static unsafe sbyte* jade_reg_name(uint p0) {
        RegMapEnsure();
        return p0 < 2048u ? (sbyte*)regNames[p0] : null;
    }

    /// <summary>The register's default, 0 outside the map.</summary>
    internal static byte jade_regs_defaults(uint p0) {
        RegMapEnsure();
        return p0 < 2048u ? regDefaults[p0] : (byte)0;
    }

    /// <summary>The register's eight bit-field names, bit 7 first, separated by spaces; null for an unknown name.</summary>
    internal static unsafe sbyte* jade_bitfield_map(sbyte* p0) {
        RegMapEnsure();
        IntPtr bitfields;
        if (p0 != null && regBitfields.TryGetValue(new string(p0), out bitfields)) {
            return (sbyte*)bitfields;
        }

        return null;
    }

    /// <summary>Device-type defaults: every setting but the device type and revision. False for an invalid part.</summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool __dev_DefaultsForDevType(hal_api_s* inHalS) {
        if (!__dev_DevicePartNumberValid((__dev_DeviceIdE)inHalS->dev_type)) {
            return false;
        }

        inHalS->jade_mode = 1;
        inHalS->synth_only = 0;
        inHalS->xa_mode = xa_mode_es.xa_mode_e_xo;
        inHalS->xa_freq_hz = 48000000u;
        for (int i = 0; i < 3; i++) {
            inHalS->in_base_hz[i] = 0u;
            inHalS->in_num[i] = 1u;
            inHalS->in_den[i] = 1u;
            inHalS->in_enable[i] = 0;
            inHalS->in_invert[i] = 0;
            inHalS->in_hs_div[i] = 1u;
            inHalS->in_div20[i] = 0u;
            inHalS->in_mon_state[i] = 1;
            inHalS->in_mon_mode[i] = 0;
            inHalS->in_ppm_mon_mode[i] = 0;
            inHalS->in_ppm_acc_thres[i] = 100;
            inHalS->in_ppm_rej_thres[i] = 200;
            inHalS->in_disable_hyst[i] = 0;
            inHalS->in_status[i] = 0u;
            inHalS->out_p_freq_hz[i] = 0.0;
            inHalS->out_n_freq_hz[i] = 0.0;
            inHalS->out_format[i] = 0;
            inHalS->out_status[i] = 0u;
            inHalS->out_p_div[i] = 0u;
            inHalS->out_n_div[i] = 1u;
        }

        inHalS->dpll_mode = 0;
        inHalS->dpll_ref_sel = 0;
        inHalS->dpll_bandwidth = 0;
        inHalS->dpll_fb_num = 0u;
        inHalS->dpll_fb_den = 1u;
        inHalS->vco_freq_hz = 0.0;
        inHalS->nco_nominal = 0L;
        return true;
    }

    /// <summary>A new HAL state: device-type defaults, the register image at the map's defaults, no messages.</summary>
    internal static unsafe void init_api(hal_api_s* p0) {
        HalClear(p0);
        p0->api_version = 1;
        __dev_DefaultsForDevType(p0);
        jadeRegDefaultsGet(p0->regs);
    }

    /// <summary>Releases the state: nothing is held outside the struct, so it is cleared; the caller frees it.</summary>
    internal static unsafe void delete_api(hal_api_s* p0) {
        HalClear(p0);
    }

    private static unsafe void HalClear(hal_api_s* p0) {
        byte* bytes = (byte*)p0;
        for (int index = 0; index < sizeof(hal_api_s); index++) {
            bytes[index] = 0;
        }
    }

    /// <summary>The register image byte at address p1 (0x000..0x7FF).</summary>
    internal static unsafe uint get_reg(hal_api_s* p0, uint p1) {
        return p0->regs[p1 & 0x7FF];
    }

    internal static unsafe void put_reg(hal_api_s* p0, uint p1, uint p2) {
        p0->regs[p1 & 0x7FF] = (byte)p2;
    }

    /// <summary>
    /// Queues a copy of the text: messages lie NUL-terminated in msgs from msg_read to msg_write.
    /// Read messages are moved out when the space runs short; a text longer than the space left is cut.
    /// </summary>
    internal static unsafe void put_msg(hal_api_s* p0, sbyte* p1) {
        const int size = 4096;
        int length = 0;
        while (p1[length] != 0) {
            length++;
        }

        if (p0->msg_write + length + 1 > size && p0->msg_read > 0) {
            int unread = p0->msg_write - p0->msg_read;
            for (int index = 0; index < unread; index++) {
                p0->msgs[index] = p0->msgs[p0->msg_read + index];
            }

            p0->msg_read = 0;
            p0->msg_write = unread;
        }

        if (p0->msg_write + length + 1 > size) {
            length = size - p0->msg_write - 1;
        }

        if (length >= 0) {
            Buffer.MemoryCopy(p1, p0->msgs + p0->msg_write, length, length);
            p0->msgs[p0->msg_write + length] = 0;
            p0->msg_write += length + 1;
        }
    }

    /// <summary>The oldest queued message, or null when the queue is empty; valid until the next put_msg.</summary>
    internal static unsafe sbyte* get_msg(hal_api_s* p0) {
        if (p0->msg_read >= p0->msg_write) {
            p0->msg_read = 0;
            p0->msg_write = 0;
            return null;
        }

        sbyte* message = p0->msgs + p0->msg_read;
        while (p0->msgs[p0->msg_read] != 0) {
            p0->msg_read++;
        }

        p0->msg_read++;
        return message;
    }

    /// <summary>put_msg for a C# string.</summary>
    internal static unsafe void put_msg(hal_api_s* p0, string text) {
        IntPtr ansi = Marshal.StringToHGlobalAnsi(text);
        put_msg(p0, (sbyte*)ansi);
        Marshal.FreeHGlobal(ansi);
    }
}
