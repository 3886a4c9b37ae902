/*
 * Stand-in for the FTDI D2XX library (ftd2xx.dll / libftd2xx.so) and for the evaluation board
 * behind its two-channel USB bridge. No board is attached to these machines, so this library plays
 * both: it answers the FT_* calls the program makes and the subset of MPSSE commands its channel
 * code sends (0x80 low-byte pins, 0x82/0x83 high-byte pins, 0x11 bytes out, 0x20 bytes in;
 * 0x85 loopback off, 0x86 clock divisor and 0x87 send immediate change nothing here).
 *
 * Behind channel A's SPI (CS = low-byte pin 3) sits either the DUT or the board's SPI EEPROM,
 * chosen by channel B's high-byte pin 4 (high: DUT, low: EEPROM).
 *  - DUT: 2048 registers, starting from the defaults in RegisterMap.txt (read from this library's
 *    own folder). SPI frame: command, address high, address low, data...; 0x02 register write,
 *    0x03 register read (11-bit address, auto-increment), 0x0A/0x0B write/read the DUT's own
 *    EEPROM (64 KB, 256-byte pages like the board's). Writing 1 to bit 0 of register 0x700 runs
 *    a phase measurement from the clocks' divider registers (see dut_phase_measure).
 *  - Board EEPROM: 64 KB, 256-byte pages: 0x05 status (bit 1 write-enable latch), 0x06 write
 *    enable, 0x03 read, 0x02 page write (wraps within its page). A write needs the latch and
 *    clears it when CS rises.
 * Unconnected input pins read high. All state lives in memory for the life of the process.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdio.h>
#include <stdlib.h>
#include <math.h>
#include <string.h>

#define NUM_CHANNELS 2
#define REG_COUNT 2048
#define EE_SIZE 65536
#define EE_PAGE 256
#define CS_PIN 0x08
#define BUS_DUT_PIN 0x10

enum { FT_OK, FT_INVALID_HANDLE, FT_DEVICE_NOT_FOUND, FT_DEVICE_NOT_OPENED, FT_IO_ERROR,
       FT_INSUFFICIENT_RESOURCES, FT_INVALID_PARAMETER };

typedef struct {
    int open, mpsse;
    unsigned char lowVal, lowDir, highVal, highDir;
    unsigned char rx[65536 + 16];   /* bytes waiting for FT_Read */
    unsigned int rxCount;
    unsigned char spi[8];           /* first bytes of the current SPI frame */
    unsigned int spiCount;          /* bytes clocked since CS fell */
    int toEeprom;                   /* the frame's target, fixed when CS fell */
} channel_t;

static channel_t chans[NUM_CHANNELS];
static unsigned char dutRegs[REG_COUNT];
static unsigned char dutEeprom[EE_SIZE];
static unsigned char brdEeprom[EE_SIZE];
static int brdWel, loaded;

/* Register defaults: "address name tab default ..." lines (hex), '#' starts a comment. */
static void load_defaults(void)
{
    Dl_info info;
    char path[4096], line[1024];
    FILE *f;
    loaded = 1;
    memset(dutEeprom, 0xFF, sizeof dutEeprom);
    memset(brdEeprom, 0xFF, sizeof brdEeprom);
    if (!dladdr((void *)load_defaults, &info) || !info.dli_fname)
        return;
    snprintf(path, sizeof path, "%s", info.dli_fname);
    char *slash = strrchr(path, '/');
    snprintf(slash ? slash + 1 : path, sizeof path - (slash ? slash + 1 - path : 0), "RegisterMap.txt");
    if (!(f = fopen(path, "r")))
        return;
    while (fgets(line, sizeof line, f)) {
        char name[256], tab[64], def[64];
        char *hash = strchr(line, '#');
        unsigned long addr;
        if (hash)
            *hash = 0;
        if (sscanf(line, "%lx %255s %63s %63s", &addr, name, tab, def) == 4 && addr < REG_COUNT)
            dutRegs[addr] = (unsigned char)strtoul(def, NULL, 16);
    }
    fclose(f);
}

static channel_t *chan_of(void *h)
{
    unsigned long i = (unsigned long)h;
    return (i >= 1 && i <= NUM_CHANNELS && chans[i - 1].open) ? &chans[i - 1] : NULL;
}

static unsigned long reg_le(unsigned int addr, int n)
{
    unsigned long v = 0;
    while (n--)
        v = (v << 8) | dutRegs[addr + n];
    return v;
}

/*
 * A clock's period in VCO cycles, from its dividers: output k (3..5) is VCO / p_div (0x2k1..0x2k3);
 * input k (0..2) divided by 2^hs_div (0x1k0 bits 3..2) and div20 (0x1k1..0x1k3) meets the DPLL's
 * phase detector, which the VCO runs fb_num / fb_den (0x402.., 0x406..) times faster.
 */
static double clock_period(int k)
{
    if (k >= 3)
        return (double)reg_le(0x201 + 0x10 * (k - 3), 3);
    double den = (double)reg_le(0x406, 4) * (1 << ((dutRegs[0x100 + 0x10 * k] >> 2) & 3))
                 * reg_le(0x101 + 0x10 * k, 3);
    return den ? (double)reg_le(0x402, 4) / den : 0.0;
}

/*
 * The phase measurement block: 0x700 control (bit 0 start, bit 1 reset, bit 2 invert A, bit 3
 * invert B, bit 7 done), 0x701 select (bits 2..0 signal A, bits 6..4 signal B: 0..2 IC1..IC3,
 * 3..5 OC1..OC3), 0x702 time base (bits 1..0: VCO / 2^n), 0x703..0x706 the result (signed 32-bit
 * count of time-base ticks from A's rising edge to B's, 0x703 least significant). Model: all
 * dividers start together, so a clock first rises one period after the start and, inverted, half
 * a period after it.
 */
static void dut_phase_measure(void)
{
    unsigned char ctrl = dutRegs[0x700], sel = dutRegs[0x701];
    int a = sel & 7, b = (sel >> 4) & 7;
    if (ctrl & 2) {
        memset(&dutRegs[0x703], 0, 4);
        dutRegs[0x700] = 0;
        return;
    }
    if (!(ctrl & 1) || a > 5 || b > 5)
        return;
    double edgeA = clock_period(a) * ((ctrl & 4) ? 0.5 : 1.0);
    double edgeB = clock_period(b) * ((ctrl & 8) ? 0.5 : 1.0);
    long count = lround((edgeB - edgeA) / (1 << (dutRegs[0x702] & 3)));
    for (int i = 0; i < 4; i++)
        dutRegs[0x703 + i] = (unsigned char)((unsigned long)count >> (8 * i));
    dutRegs[0x700] = (unsigned char)((ctrl & ~1) | 0x80);
}

/* A page write's n-th data byte: it wraps within its 256-byte page. */
static void ee_store(unsigned char *mem, unsigned int addr, unsigned int n, unsigned char value)
{
    mem[(addr & ~(EE_PAGE - 1) & (EE_SIZE - 1)) | ((addr + n) & (EE_PAGE - 1))] = value;
}

/* One byte clocked on channel A's SPI: mosi goes out, the returned byte comes back. */
static unsigned char spi_byte(channel_t *c, unsigned char mosi, int isRead)
{
    unsigned int n = c->spiCount++;
    unsigned char miso = 0xFF;
    if (c != &chans[0])
        return miso;
    if (n < sizeof c->spi)
        c->spi[n] = mosi;
    unsigned char cmd = c->spi[0];
    unsigned int addr = (c->spi[1] << 8) | c->spi[2];
    if (c->toEeprom) {
        if (cmd == 0x05 && n >= 1)
            miso = (unsigned char)(brdWel << 1);
        else if (cmd == 0x03 && n >= 3)
            miso = brdEeprom[(addr + n - 3) & (EE_SIZE - 1)];
        else if (cmd == 0x02 && n >= 3 && !isRead && brdWel)
            ee_store(brdEeprom, addr, n - 3, mosi);
        return miso;
    }
    if (n < 3)
        return miso;
    if (cmd == 0x03)
        miso = dutRegs[(addr + n - 3) & (REG_COUNT - 1)];
    else if (cmd == 0x0B)
        miso = dutEeprom[(addr + n - 3) & (EE_SIZE - 1)];
    else if (cmd == 0x02 && !isRead) {
        unsigned int reg = (addr + n - 3) & (REG_COUNT - 1);
        dutRegs[reg] = mosi;
        if (reg == 0x700)
            dut_phase_measure();
    }
    else if (cmd == 0x0A && !isRead)
        ee_store(dutEeprom, addr, n - 3, mosi);
    return miso;
}

static unsigned char read_pins(unsigned char val, unsigned char dir)
{
    return (unsigned char)((val & dir) | ~dir);
}

/* CS edges: a falling edge starts a frame, a rising edge ends the board EEPROM's commands. */
static void set_low_pins(channel_t *c, unsigned char val, unsigned char dir)
{
    int wasLow = !(c->lowVal & CS_PIN) && (c->lowDir & CS_PIN);
    int isLow = !(val & CS_PIN) && (dir & CS_PIN);
    c->lowVal = val;
    c->lowDir = dir;
    if (!wasLow && isLow) {
        c->spiCount = 0;
        memset(c->spi, 0, sizeof c->spi);
        c->toEeprom = chans[1].open && !(read_pins(chans[1].highVal, chans[1].highDir) & BUS_DUT_PIN);
    }
    else if (wasLow && !isLow && c->toEeprom && c->spiCount) {
        unsigned char cmd = c->spi[0];
        if (cmd == 0x06)
            brdWel = 1;
        else if (cmd == 0x02)
            brdWel = 0;
    }
}

static void mpsse(channel_t *c, const unsigned char *p, unsigned int n)
{
    unsigned int i = 0;
    while (i < n) {
        unsigned char op = p[i++];
        unsigned int len;
        switch (op) {
        case 0x80:
            if (i + 2 <= n)
                set_low_pins(c, p[i], p[i + 1]);
            i += 2;
            break;
        case 0x82:
            if (i + 2 <= n) {
                c->highVal = p[i];
                c->highDir = p[i + 1];
            }
            i += 2;
            break;
        case 0x83:
            c->rx[c->rxCount++] = read_pins(c->highVal, c->highDir);
            break;
        case 0x86:
            i += 2;
            break;
        case 0x11:
            if (i + 2 > n)
                return;
            len = (p[i] | (p[i + 1] << 8)) + 1u;
            i += 2;
            for (; len && i < n; len--)
                spi_byte(c, p[i++], 0);
            break;
        case 0x20:
            if (i + 2 > n)
                return;
            len = (p[i] | (p[i + 1] << 8)) + 1u;
            i += 2;
            while (len-- && c->rxCount < sizeof c->rx)
                c->rx[c->rxCount++] = spi_byte(c, 0xFF, 1);
            break;
        case 0x85:
        case 0x87:
            break;
        }
        if (c->rxCount > sizeof c->rx - 4)
            c->rxCount = sizeof c->rx - 4;
    }
}

unsigned int FT_CreateDeviceInfoList(unsigned int *numDevs)
{
    if (!loaded)
        load_defaults();
    if (!numDevs)
        return FT_INVALID_PARAMETER;
    *numDevs = NUM_CHANNELS;
    return FT_OK;
}

unsigned int FT_Open(int deviceNumber, void **handle)
{
    if (!loaded)
        load_defaults();
    if (!handle)
        return FT_INVALID_PARAMETER;
    if (deviceNumber < 0 || deviceNumber >= NUM_CHANNELS)
        return FT_DEVICE_NOT_FOUND;
    channel_t *c = &chans[deviceNumber];
    if (c->open)
        return FT_DEVICE_NOT_OPENED;
    memset(c, 0, sizeof *c);
    c->open = 1;
    *handle = (void *)(unsigned long)(deviceNumber + 1);
    return FT_OK;
}

unsigned int FT_Close(void *handle)
{
    channel_t *c = chan_of(handle);
    if (!c)
        return FT_INVALID_HANDLE;
    c->open = 0;
    return FT_OK;
}

unsigned int FT_ResetDevice(void *handle)
{
    channel_t *c = chan_of(handle);
    if (!c)
        return FT_INVALID_HANDLE;
    c->rxCount = 0;
    return FT_OK;
}

unsigned int FT_SetUSBParameters(void *handle, unsigned int inSize, unsigned int outSize)
{
    return chan_of(handle) ? FT_OK : FT_INVALID_HANDLE;
}

unsigned int FT_SetChars(void *handle, unsigned char ev, unsigned char evEn, unsigned char er,
                         unsigned char erEn)
{
    return chan_of(handle) ? FT_OK : FT_INVALID_HANDLE;
}

unsigned int FT_SetTimeouts(void *handle, unsigned int readMs, unsigned int writeMs)
{
    return chan_of(handle) ? FT_OK : FT_INVALID_HANDLE;
}

unsigned int FT_SetLatencyTimer(void *handle, unsigned char ms)
{
    return chan_of(handle) ? FT_OK : FT_INVALID_HANDLE;
}

/* Mode 0 resets the bit mode, 2 is MPSSE; MPSSE starts with all pins as inputs. */
unsigned int FT_SetBitMode(void *handle, unsigned char mask, unsigned char mode)
{
    channel_t *c = chan_of(handle);
    if (!c)
        return FT_INVALID_HANDLE;
    c->mpsse = mode == 2;
    if (c->mpsse)
        c->lowDir = c->highDir = 0;
    return FT_OK;
}

/* Mask bit 0 purges the receive queue (bit 1, the transmit queue, holds nothing here). */
unsigned int FT_Purge(void *handle, unsigned int mask)
{
    channel_t *c = chan_of(handle);
    if (!c)
        return FT_INVALID_HANDLE;
    if (mask & 1)
        c->rxCount = 0;
    return FT_OK;
}

unsigned int FT_Write(void *handle, void *buffer, unsigned int count, unsigned int *written)
{
    channel_t *c = chan_of(handle);
    if (!c)
        return FT_INVALID_HANDLE;
    if (c->mpsse)
        mpsse(c, (const unsigned char *)buffer, count);
    if (written)
        *written = count;
    return FT_OK;
}

/* Hands out what the commands so far produced, up to count (fewer means a time-out). */
unsigned int FT_Read(void *handle, void *buffer, unsigned int count, unsigned int *got)
{
    channel_t *c = chan_of(handle);
    if (!c)
        return FT_INVALID_HANDLE;
    unsigned int n = count < c->rxCount ? count : c->rxCount;
    memcpy(buffer, c->rx, n);
    memmove(c->rx, c->rx + n, c->rxCount - n);
    c->rxCount -= n;
    if (got)
        *got = n;
    return FT_OK;
}
