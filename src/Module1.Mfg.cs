using System;
using System.Globalization;
using System.IO;

/// <summary>
/// The .mfg configuration file, one format for Load DUT Configuration File and EEPROM
/// Programming. One entry a line; text after ';' is a comment and blank lines are skipped:
///   0x0A5 0x3C    ; a register write: address, value (hex, the value a byte)
///   WAIT 10       ; a wait in ms
/// </summary>
internal partial class Module1 {
    /// <summary>
    /// Parses one .mfg line. Returns 2 for a register write (address, value), 3 for a wait (the
    /// wait in ms in address), 0 for a blank or comment line and -1 for a bad line.
    /// </summary>
    internal static int MfgLine_Parse(string line, out int address, out int value) {
        address = 0;
        value = 0;
        int comment = line.IndexOf(';');
        if (comment >= 0) {
            line = line.Substring(0, comment);
        }

        string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) {
            return 0;
        }

        if (words.Length != 2) {
            return -1;
        }

        if (string.Equals(words[0], "WAIT", StringComparison.OrdinalIgnoreCase)) {
            return int.TryParse(words[1], NumberStyles.None, CultureInfo.InvariantCulture, out address) ? 3 : -1;
        }

        ushort regAddr;
        byte regValue;
        if (!ushort.TryParse(MfgHex(words[0]), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out regAddr)
            || !byte.TryParse(MfgHex(words[1]), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out regValue)) {
            return -1;
        }

        address = regAddr;
        value = regValue;
        return 2;
    }

    private static string MfgHex(string word) {
        return word.StartsWith("0x", StringComparison.OrdinalIgnoreCase) ? word.Substring(2) : word;
    }

    /// <summary>
    /// Reads a .mfg file into mfgData: each register write as an entry of type 2 (address,
    /// value), each wait as type 3 (the wait in the address field); the flags are the caller's.
    /// Returns the entry count, or -1 when the file cannot be read, a line is bad or the entries
    /// do not fit.
    /// </summary>
    internal static unsafe int MfgFile_Read(string fileName, jade_mfg_data_s* mfgData) {
        string[] lines;
        try {
            lines = File.ReadAllLines(fileName);
        } catch (Exception) {
            return -1;
        }

        jade_mfg_entry_s* entries = &mfgData->entries;
        int count = 0;
        foreach (string line in lines) {
            int address;
            int value;
            int type = MfgLine_Parse(line, out address, out value);
            if (type < 0 || (type > 0 && count == 4096)) {
                return -1;
            }

            if (type > 0) {
                entries[count].type = (short)type;
                entries[count].address = address;
                entries[count].value = (short)value;
                count++;
            }
        }

        mfgData->entryCount = count;
        return count;
    }

    /// <summary>
    /// Writes the HAL's current register image as a .mfg file: every register of the map as a
    /// write, named in its comment. Returns false when the file cannot be written.
    /// </summary>
    internal static unsafe bool MfgFile_Write(string fileName, hal_api_s* halApiS) {
        try {
            using (StreamWriter streamWriter = new StreamWriter(fileName)) {
                streamWriter.WriteLine("; DUT configuration");
                streamWriter.WriteLine("; " + DateTime.Now);
                streamWriter.WriteLine("; address value ; register");
                for (uint address = 0; address < 2048; address++) {
                    sbyte* name = jade_reg_name(address);
                    if (name != null) {
                        streamWriter.WriteLine("0x" + address.ToString("X3") + " 0x" + get_reg(halApiS, address).ToString("X2")
                                               + "    ; " + new string(name));
                    }
                }
            }
        } catch (Exception) {
            return false;
        }

        return true;
    }
}
