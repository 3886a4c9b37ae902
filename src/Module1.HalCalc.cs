using System;
using System.Globalization;

// The HAL's calculation: calc_hal turns the clock configuration into dividers, build_regs writes
// them into the register image, inverse_cfg reads them back given one known clock, get_statuses
// gives the input monitors' status and calc_expert checks the monitor settings.
//
// The model: each input is divided by its high-speed divider (1, 2, 4, 8: at most 250 MHz after
// it) and its 20-bit divider to one phase-detector frequency shared by all inputs (1 kHz..2 MHz);
// the DPLL locks the VCO (2000..4000 MHz) to it through the feedback ratio fb_num / fb_den; each
// output's P is VCO / P divider (24 bits) and its N is P / N divider (16 bits, formats 4 and 7);
// the NCO word is VCO / XA * 2^32 (40 bits). Inputs run from 1 kHz to 2000 MHz.
internal partial class Module1 {
    private const double IN_MIN_HZ = 1e3, IN_MAX_HZ = 2000e6, HS_MAX_HZ = 250e6;
    private const ulong PD_MIN_HZ = 1000uL, PD_MAX_HZ = 2000000uL;
    private const double VCO_MIN_HZ = 2000e6, VCO_MAX_HZ = 4000e6;
    private const uint P_DIV_MAX = 0xFFFFFFu, N_DIV_MAX = 0xFFFFu, DIV20_MAX = 0xFFFFFu;
    private const double NCO_SCALE = 4294967296.0;

    // Register addresses of the map (RegisterMap.txt).
    private const uint REG_DEV_ID = 0x000, REG_DEV_REV = 0x001, REG_IC_STATUS = 0x002, REG_OC_STATUS = 0x005;
    private const uint REG_GLOBAL_CTRL = 0x009, REG_APLL_CTRL = 0x300, REG_DPLL_CTRL = 0x400, REG_DPLL_BW = 0x401;
    private const uint REG_DPLL_FB_NUM = 0x402, REG_DPLL_FB_DEN = 0x406, REG_DPLL_NCO = 0x420;
    // Per clock, 0x10 apart: input control, 20-bit divider, monitor, thresholds; output control, dividers.
    private const uint REG_IC_CTRL = 0x100, REG_IC_DIV20 = 0x101, REG_IC_MON = 0x104, REG_IC_PPM_ACC = 0x105, REG_IC_PPM_REJ = 0x107;
    private const uint REG_OC_CTRL = 0x200, REG_OC_PDIV = 0x201, REG_OC_NDIV = 0x204;

    internal static ulong gcd(ulong p0, ulong p1) {
        while (p1 != 0uL) {
            ulong rest = p0 % p1;
            p0 = p1;
            p1 = rest;
        }

        return p0;
    }

    internal static long jround(double p0) {
        return (long)Math.Floor(p0 + 0.5);
    }

    private static string Mhz(double hz) {
        return (hz / 1e6).ToString("F6", CultureInfo.InvariantCulture) + " MHz";
    }

    internal static bool OutputUsesN(int format) {
        return format == 4 || format == 7;
    }

    /// <summary>(a * b) / (c * d) as a reduced fraction; an OverflowException past 64 bits.</summary>
    private static void Ratio(ulong a, ulong b, ulong c, ulong d, out ulong num, out ulong den) {
        ulong g = gcd(a, c);
        a /= g;
        c /= g;
        g = gcd(a, d);
        a /= g;
        d /= g;
        g = gcd(b, c);
        b /= g;
        c /= g;
        g = gcd(b, d);
        b /= g;
        d /= g;
        num = checked(a * b);
        den = checked(c * d);
    }

    /// <summary>The fraction nearest x whose numerator and denominator fit 32 bits (continued fractions).</summary>
    private static void BestRatio(double x, out uint num, out uint den) {
        ulong h0 = 1uL, h1 = 0uL, k0 = 0uL, k1 = 1uL;
        double rest = x;
        num = (uint)jround(x);
        den = 1u;
        for (int step = 0; step < 64; step++) {
            double whole = Math.Floor(rest);
            if (whole > uint.MaxValue) {
                break;
            }

            ulong h = (ulong)whole * h0 + h1, k = (ulong)whole * k0 + k1;
            if (h > uint.MaxValue || k > uint.MaxValue) {
                break;
            }

            num = (uint)h;
            den = (uint)k;
            if (Math.Abs((double)h / k - x) <= x * 1e-15 || rest == whole) {
                break;
            }

            h1 = h0;
            h0 = h;
            k1 = k0;
            k0 = k;
            rest = 1.0 / (rest - whole);
        }
    }

    private static unsafe void PutRegBytes(hal_api_s* hal, uint address, ulong value, int count) {
        for (int index = 0; index < count; index++) {
            put_reg(hal, address + (uint)index, (uint)(value >> (8 * index)) & 0xFFu);
        }
    }

    private static unsafe ulong GetRegBytes(hal_api_s* hal, uint address, int count) {
        ulong value = 0uL;
        for (int index = 0; index < count; index++) {
            value |= (ulong)get_reg(hal, address + (uint)index) << (8 * index);
        }

        return value;
    }

    /// <summary>The first VCO frequency in range that every frequency given divides into a whole P divider; 0 when none.</summary>
    private static double FindVco(double[] freqs, int count) {
        double highest = 0.0;
        for (int index = 0; index < count; index++) {
            highest = Math.Max(highest, freqs[index]);
        }

        for (double m = Math.Ceiling(VCO_MIN_HZ / highest); m * highest <= VCO_MAX_HZ; m++) {
            double vco = m * highest;
            bool fits = true;
            for (int index = 0; index < count && fits; index++) {
                double div = vco / freqs[index];
                fits = Math.Abs(div - Math.Round(div)) <= 1e-6 && Math.Round(div) <= P_DIV_MAX;
            }

            if (fits) {
                return vco;
            }
        }

        return 0.0;
    }

    internal static unsafe void calc_hal(hal_api_s* p0) {
        try {
            CalcHalSteps(p0);
        } catch (OverflowException) {
            put_msg(p0, "ERROR: the clock frequencies need more than the HAL's 64-bit arithmetic");
        }
    }

    private static unsafe void CalcHalSteps(hal_api_s* p0) {
        // Inputs: each frequency f = base * num / den as the fraction a / b after its high-speed
        // divider; the phase detector runs at their greatest common divisor, divided down to range.
        ulong[] inA = new ulong[3], inB = new ulong[3];
        ulong pdNum = 0uL, pdDen = 1uL;
        string inNames = "";
        for (int i = 0; i < 3; i++) {
            p0->in_hs_div[i] = 1u;
            p0->in_div20[i] = 0u;
            if (p0->in_base_hz[i] == 0u || p0->in_num[i] == 0u || p0->in_den[i] == 0u) {
                continue;
            }

            double freq = (double)p0->in_base_hz[i] * p0->in_num[i] / p0->in_den[i];
            if (freq < IN_MIN_HZ || freq > IN_MAX_HZ) {
                put_msg(p0, "ERROR IC" + (i + 1) + ": " + Mhz(freq) + " is outside the input range " + Mhz(IN_MIN_HZ) + " to " + Mhz(IN_MAX_HZ));
                return;
            }

            while (freq / p0->in_hs_div[i] > HS_MAX_HZ) {
                p0->in_hs_div[i] *= 2u;
            }

            Ratio(p0->in_base_hz[i], p0->in_num[i], p0->in_den[i], p0->in_hs_div[i], out inA[i], out inB[i]);
            ulong g = gcd(pdDen, inB[i]);
            pdNum = gcd(checked(pdNum * (inB[i] / g)), checked(inA[i] * (pdDen / g)));
            pdDen = checked(pdDen / g * inB[i]);
            g = gcd(pdNum, pdDen);
            pdNum /= g;
            pdDen /= g;
            inNames += (inNames == "" ? "IC" : ", IC") + (i + 1);
        }

        if (pdNum != 0uL) {
            ulong step = checked(pdDen * PD_MAX_HZ);
            Ratio(pdNum, 1uL, pdDen, (pdNum + step - 1uL) / step, out pdNum, out pdDen);
            if (pdNum < checked(pdDen * PD_MIN_HZ)) {
                put_msg(p0, "ERROR " + inNames + ": no common phase-detector frequency of " + Mhz(PD_MIN_HZ) + " or more");
                return;
            }

            for (int i = 0; i < 3; i++) {
                if (inA[i] == 0uL) {
                    continue;
                }

                ulong div20, one;
                Ratio(inA[i], pdDen, inB[i], pdNum, out div20, out one);
                if (div20 > DIV20_MAX) {
                    put_msg(p0, "ERROR IC" + (i + 1) + ": 20-bit divider " + div20 + " out of range");
                    return;
                }

                p0->in_div20[i] = (uint)div20;
                put_msg(p0, "IC" + (i + 1) + ": " + Mhz((double)p0->in_base_hz[i] * p0->in_num[i] / p0->in_den[i])
                        + ", HS div " + p0->in_hs_div[i] + ", 20-bit div " + div20);
            }

            put_msg(p0, "DPLL: phase detector " + Mhz((double)pdNum / pdDen));
        }

        // Outputs: one VCO frequency that every P frequency divides into a whole divider. The
        // dividers are kept aside until every output fits: an error marks only its own output.
        double[] freqs = new double[3];
        int[] outs = new int[3];
        uint[] pDiv = new uint[3], nDiv = { 1u, 1u, 1u };
        int count = 0;
        for (int i = 0; i < 3; i++) {
            double freq = p0->out_p_freq_hz[i];
            if (freq <= 0.0) {
                continue;
            }

            if (freq > VCO_MAX_HZ || freq * P_DIV_MAX < VCO_MIN_HZ) {
                p0->out_status[i] = 2u;
                put_msg(p0, "ERROR OC" + (i + 1) + ": " + Mhz(freq) + " needs a P divider outside 1 to " + P_DIV_MAX + " of the VCO's "
                        + Mhz(VCO_MIN_HZ) + " to " + Mhz(VCO_MAX_HZ));
                return;
            }

            freqs[count] = freq;
            outs[count++] = i;
        }

        double vcoHz = 0.0;
        if (count > 0) {
            vcoHz = FindVco(freqs, count);
            for (int last = 1; vcoHz == 0.0; last++) {
                if (FindVco(freqs, last) == 0.0) {
                    p0->out_status[outs[last - 1]] = 2u;
                    put_msg(p0, "ERROR OC" + (outs[last - 1] + 1) + ": no VCO frequency from " + Mhz(VCO_MIN_HZ) + " to " + Mhz(VCO_MAX_HZ)
                            + " gives it a whole P divider together with the outputs before it");
                    return;
                }
            }

            put_msg(p0, "APLL: VCO " + Mhz(vcoHz));
        }

        for (int index = 0; index < count; index++) {
            int i = outs[index];
            pDiv[i] = (uint)Math.Round(vcoHz / freqs[index]);
            string text = "OC" + (i + 1) + ": " + Mhz(freqs[index]) + ", P div " + pDiv[i];
            if (OutputUsesN(p0->out_format[i]) && p0->out_n_freq_hz[i] > 0.0) {
                double div = freqs[index] / p0->out_n_freq_hz[i];
                if (Math.Abs(div - Math.Round(div)) > 1e-6 || Math.Round(div) > N_DIV_MAX) {
                    p0->out_status[i] = 2u;
                    put_msg(p0, "ERROR OC" + (i + 1) + ": N frequency " + Mhz(p0->out_n_freq_hz[i]) + " is not P divided by a whole number up to " + N_DIV_MAX);
                    return;
                }

                nDiv[i] = (uint)Math.Round(div);
                text += ", N div " + nDiv[i];
            }

            put_msg(p0, text);
        }

        p0->vco_freq_hz = vcoHz;
        for (int i = 0; i < 3; i++) {
            p0->out_p_div[i] = pDiv[i];
            p0->out_n_div[i] = nDiv[i];
            p0->out_status[i] = pDiv[i] != 0u && p0->out_format[i] != 0 ? 1u : 0u;
            if (!OutputUsesN(p0->out_format[i])) {
                p0->out_n_freq_hz[i] = 0.0;
            }
        }

        // The DPLL locks the VCO to the phase detector; the NCO word sets the VCO from the XA.
        p0->dpll_fb_num = 0u;
        p0->dpll_fb_den = 1u;
        if (pdNum != 0uL && vcoHz > 0.0 && p0->synth_only == 0) {
            BestRatio(vcoHz * pdDen / pdNum, out p0->dpll_fb_num, out p0->dpll_fb_den);
            put_msg(p0, "DPLL: feedback " + p0->dpll_fb_num + " / " + p0->dpll_fb_den);
        }

        p0->nco_nominal = 0L;
        if (p0->xa_mode != xa_mode_es.xa_mode_e_unused && p0->xa_freq_hz != 0u && vcoHz > 0.0) {
            long nco = jround(vcoHz / p0->xa_freq_hz * NCO_SCALE);
            if (nco >= 1L << 40) {
                put_msg(p0, "ERROR XA: " + Mhz(p0->xa_freq_hz) + " is too slow for the VCO: the NCO word needs more than 40 bits");
                return;
            }

            p0->nco_nominal = nco;
            put_msg(p0, "XA: " + Mhz(p0->xa_freq_hz) + ", NCO word 0x" + nco.ToString("X10"));
        }
    }

    internal static unsafe void build_regs(hal_api_s* p0) {
        put_reg(p0, REG_DEV_ID, (uint)p0->dev_type);
        put_reg(p0, REG_DEV_REV, (uint)p0->dev_revision);
        put_reg(p0, REG_GLOBAL_CTRL, (uint)((p0->synth_only & 1) << 6 | (p0->jade_mode & 3) << 4 | ((int)p0->xa_mode & 7)));
        uint outStatus = 0u;
        for (int i = 0; i < 3; i++) {
            uint offset = 0x10u * (uint)i;
            uint hsLog2 = 0u;
            while (1u << (int)hsLog2 < p0->in_hs_div[i]) {
                hsLog2++;
            }

            put_reg(p0, REG_IC_CTRL + offset, (uint)(p0->in_enable[i] & 1) | (uint)(p0->in_invert[i] & 1) << 1 | hsLog2 << 2);
            PutRegBytes(p0, REG_IC_DIV20 + offset, p0->in_div20[i] & DIV20_MAX, 3);
            put_reg(p0, REG_IC_MON + offset, (uint)((p0->in_mon_state[i] & 1) | (p0->in_mon_mode[i] & 1) << 2
                                                     | (p0->in_ppm_mon_mode[i] & 1) << 4 | (p0->in_disable_hyst[i] & 1) << 6));
            PutRegBytes(p0, REG_IC_PPM_ACC + offset, (ulong)p0->in_ppm_acc_thres[i] & 0x1FF, 2);
            PutRegBytes(p0, REG_IC_PPM_REJ + offset, (ulong)p0->in_ppm_rej_thres[i] & 0x1FF, 2);
            put_reg(p0, REG_OC_CTRL + offset, (uint)p0->out_format[i] & 7u);
            PutRegBytes(p0, REG_OC_PDIV + offset, p0->out_p_div[i], 3);
            PutRegBytes(p0, REG_OC_NDIV + offset, p0->out_n_div[i], 2);
            outStatus |= (p0->out_status[i] & 3u) << (2 * i);
        }

        put_reg(p0, REG_OC_STATUS, outStatus);
        put_reg(p0, REG_APLL_CTRL, p0->vco_freq_hz > 0.0 ? 1u : 0u);
        put_reg(p0, REG_DPLL_CTRL, (uint)((p0->dpll_mode & 0xF) | (p0->dpll_ref_sel & 3) << 4));
        put_reg(p0, REG_DPLL_BW, (uint)p0->dpll_bandwidth & 0xFFu);
        PutRegBytes(p0, REG_DPLL_FB_NUM, p0->dpll_fb_num, 4);
        PutRegBytes(p0, REG_DPLL_FB_DEN, p0->dpll_fb_den, 4);
        PutRegBytes(p0, REG_DPLL_NCO, (ulong)p0->nco_nominal, 5);
    }

    /// <summary>
    /// Input j's frequency as anchorHz * a1 * a2 / b, kept exact as base Hz * num / den when the
    /// anchor is a whole number of Hz and the fraction fits 32 bits; else rounded to whole Hz.
    /// </summary>
    private static unsafe void InverseInputSet(hal_api_s* hal, int j, double anchorHz, ulong a1, ulong a2, ulong b) {
        hal->in_num[j] = 1u;
        hal->in_den[j] = 1u;
        hal->in_base_hz[j] = (uint)jround(anchorHz * a1 * a2 / b);
        if (anchorHz != Math.Floor(anchorHz) || anchorHz > uint.MaxValue) {
            return;
        }

        ulong anchor = (ulong)anchorHz, a, den, baseHz, one;
        try {
            Ratio(a1, a2, b, 1uL, out a, out den);
            Ratio(anchor, 1uL, den, 1uL, out anchor, out den);
            if (den == 1uL) {
                Ratio(anchor, a, 1uL, 1uL, out baseHz, out one);
                if (baseHz <= uint.MaxValue) {
                    hal->in_base_hz[j] = (uint)baseHz;
                    return;
                }
            }

            if (a <= uint.MaxValue && den <= uint.MaxValue) {
                hal->in_base_hz[j] = (uint)anchor;
                hal->in_num[j] = (uint)a;
                hal->in_den[j] = (uint)den;
            }
        } catch (OverflowException) {
            // Kept rounded to whole Hz.
        }
    }

    internal static unsafe void inverse_cfg(hal_api_s* p0) {
        // The settings first, as build_regs wrote them.
        p0->dev_type = (int)get_reg(p0, REG_DEV_ID);
        p0->dev_revision = (int)get_reg(p0, REG_DEV_REV);
        uint global = get_reg(p0, REG_GLOBAL_CTRL);
        p0->synth_only = (int)(global >> 6) & 1;
        p0->jade_mode = (int)(global >> 4) & 3;
        p0->xa_mode = (xa_mode_es)(global & 7u);
        ulong[] inDiv = new ulong[3];
        for (int i = 0; i < 3; i++) {
            uint offset = 0x10u * (uint)i;
            uint ctrl = get_reg(p0, REG_IC_CTRL + offset);
            p0->in_enable[i] = (int)ctrl & 1;
            p0->in_invert[i] = (int)(ctrl >> 1) & 1;
            p0->in_hs_div[i] = 1u << (int)((ctrl >> 2) & 3u);
            p0->in_div20[i] = (uint)GetRegBytes(p0, REG_IC_DIV20 + offset, 3) & DIV20_MAX;
            uint mon = get_reg(p0, REG_IC_MON + offset);
            p0->in_mon_state[i] = (int)mon & 1;
            p0->in_mon_mode[i] = (int)(mon >> 2) & 1;
            p0->in_ppm_mon_mode[i] = (int)(mon >> 4) & 1;
            p0->in_disable_hyst[i] = (int)(mon >> 6) & 1;
            p0->in_ppm_acc_thres[i] = (int)GetRegBytes(p0, REG_IC_PPM_ACC + offset, 2) & 0x1FF;
            p0->in_ppm_rej_thres[i] = (int)GetRegBytes(p0, REG_IC_PPM_REJ + offset, 2) & 0x1FF;
            inDiv[i] = (ulong)p0->in_hs_div[i] * p0->in_div20[i];
            p0->out_format[i] = (int)get_reg(p0, REG_OC_CTRL + offset) & 7;
            p0->out_p_div[i] = (uint)GetRegBytes(p0, REG_OC_PDIV + offset, 3);
            p0->out_n_div[i] = (uint)GetRegBytes(p0, REG_OC_NDIV + offset, 2);
        }

        uint dpll = get_reg(p0, REG_DPLL_CTRL);
        p0->dpll_mode = (int)dpll & 0xF;
        p0->dpll_ref_sel = (int)(dpll >> 4) & 3;
        p0->dpll_bandwidth = (int)get_reg(p0, REG_DPLL_BW);
        p0->dpll_fb_num = (uint)GetRegBytes(p0, REG_DPLL_FB_NUM, 4);
        p0->dpll_fb_den = (uint)GetRegBytes(p0, REG_DPLL_FB_DEN, 4);
        p0->nco_nominal = (long)GetRegBytes(p0, REG_DPLL_NCO, 5);

        // Then the frequencies from the one known clock: the anchor and the ratio a / b that
        // turns it into the phase-detector frequency times a / b for the inputs, and the VCO.
        int known = p0->inv_clock_sel;
        double knownHz = p0->inv_freq_hz;
        ulong fbNum = p0->dpll_fb_num, fbDen = p0->dpll_fb_den;
        double anchorHz = knownHz, vcoHz = 0.0;
        ulong a = 0uL, b = 1uL;
        if (known >= 0 && known <= 2) {
            a = 1uL;
            b = inDiv[known];
            if (fbNum != 0uL && b != 0uL) {
                vcoHz = knownHz / b * fbNum / fbDen;
            }
        }
        else if (known >= 3 && known <= 5) {
            vcoHz = knownHz * p0->out_p_div[known - 3];
            a = p0->out_p_div[known - 3] * fbDen;
            b = fbNum;
        }
        else if (known == 6) {
            p0->xa_freq_hz = (uint)jround(knownHz);
            vcoHz = knownHz * p0->nco_nominal / NCO_SCALE;
            anchorHz = vcoHz;
            a = fbDen;
            b = fbNum;
        }

        bool inputsKnown = anchorHz > 0.0 && a != 0uL && b != 0uL;
        if (!inputsKnown && vcoHz <= 0.0) {
            put_msg(p0, "ERROR INVERSE: the registers relate no clock to the one given");
            return;
        }

        for (int j = 0; j < 3 && inputsKnown; j++) {
            if (inDiv[j] == 0uL) {
                p0->in_base_hz[j] = 0u;
                p0->in_num[j] = 1u;
                p0->in_den[j] = 1u;
                continue;
            }

            InverseInputSet(p0, j, anchorHz, a, inDiv[j], b);
            put_msg(p0, "INVERSE IC" + (j + 1) + ": " + Mhz((double)p0->in_base_hz[j] * p0->in_num[j] / p0->in_den[j]));
        }

        if (vcoHz > 0.0) {
            p0->vco_freq_hz = vcoHz;
            put_msg(p0, "INVERSE APLL: VCO " + Mhz(vcoHz));
            for (int i = 0; i < 3; i++) {
                p0->out_p_freq_hz[i] = p0->out_p_div[i] != 0u ? vcoHz / p0->out_p_div[i] : 0.0;
                p0->out_n_freq_hz[i] = OutputUsesN(p0->out_format[i]) && p0->out_n_div[i] != 0u ? p0->out_p_freq_hz[i] / p0->out_n_div[i] : 0.0;
                p0->out_status[i] = p0->out_p_div[i] != 0u && p0->out_format[i] != 0 ? 1u : 0u;
                put_msg(p0, "INVERSE OC" + (i + 1) + ": " + Mhz(p0->out_p_freq_hz[i]));
            }

            if (known != 6 && p0->nco_nominal != 0L) {
                p0->xa_freq_hz = (uint)jround(vcoHz * NCO_SCALE / p0->nco_nominal);
            }
        }
    }

    /// <summary>
    /// Each input's monitor status (bit 0 loss of signal, 1 frequency beyond the accept threshold,
    /// 2 beyond the reject threshold, 3 the DPLL's active reference) from the configuration and the
    /// NCO word in the register image (the DPLL tracking its reference, against the nominal), into
    /// in_status and the status registers. Returns IC1..IC3's bits in bits 0..3, 4..7, 8..11.
    /// </summary>
    internal static unsafe uint get_statuses(hal_api_s* p0) {
        double offsetPpm;
        __dev_NcoOffsetGet(guiParams, p0, &offsetPpm);
        uint summary = 0u;
        for (int i = 0; i < 3; i++) {
            uint status = 0u;
            bool los = p0->in_enable[i] == 0 || p0->in_base_hz[i] == 0u || p0->in_num[i] == 0u;
            bool reference = i == p0->dpll_ref_sel && p0->synth_only == 0;
            if (p0->in_mon_state[i] != 0) {
                status |= los ? 1u : 0u;
                if (p0->in_mon_mode[i] != 0 && !los && reference) {
                    status |= Math.Abs(offsetPpm) > p0->in_ppm_acc_thres[i] ? 2u : 0u;
                    if (p0->in_ppm_mon_mode[i] != 0) {
                        status |= Math.Abs(offsetPpm) > p0->in_ppm_rej_thres[i] ? 4u : 0u;
                    }
                }
            }

            if (reference && !los && (status & 4u) == 0u) {
                status |= 8u;
            }

            p0->in_status[i] = status;
            put_reg(p0, REG_IC_STATUS + (uint)i, status);
            summary |= status << (4 * i);
        }

        return summary;
    }

    /// <summary>Checks the input monitors' settings: the accept threshold may not exceed the reject threshold.</summary>
    internal static unsafe void calc_expert(hal_api_s* p0) {
        for (int i = 0; i < 3; i++) {
            string text = "IC" + (i + 1) + ": monitor " + (p0->in_mon_state[i] != 0 ? "on" : "off") + ", ppm thresholds "
                          + p0->in_ppm_acc_thres[i] + " / " + p0->in_ppm_rej_thres[i];
            if (p0->in_ppm_acc_thres[i] > p0->in_ppm_rej_thres[i]) {
                put_msg(p0, "ERROR " + text + ": the accept threshold exceeds the reject threshold");
                return;
            }

            put_msg(p0, text);
        }
    }
}
