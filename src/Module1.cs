/*
 * Static helpers for a Windows Forms tool that drives a two-channel ftd2xx evaluation board and a
 * register-mapped device. The file holds native imports from the C runtime, KERNEL32 and ftd2xx,
 * prime and factor arithmetic, packers that turn manufacturing entries into an EEPROM slot image,
 * board I/O wrappers, raw-offset helpers for native string and vector records, form and control
 * utilities, and module load and unload bookkeeping. The board wrappers share one convention: a
 * nonzero driver or validation status is stored in wo and the wrapper returns 1, and callers read
 * that status back through zlJadeIo_UsbError. The common-section packer writes its image on the
 * first call, while the length word is zero, and compares against it on later calls. The string
 * and vector helpers all rely on the same fixed offsets: 28-byte elements, a length at +16 and a
 * storage word at +20. Module start-up increments the bmd counter before initialising, and every
 * unload path decrements it.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualBasic.PowerPacks;

internal partial class Module1 {
    /// <summary>
    /// Uninitialized is set to 1 by DomainUnload through Interlocked.Exchange, so the unload work
    /// runs at most once until ResetUninitialized clears it. FixedAddressValueType keeps each of
    /// these static value-type fields at one address for the field's lifetime.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int Uninitialized;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static b.Progress.State InitializedVtables;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static bool IsDefaultDomain;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static b.Progress.State InitializedNative;

    /// <summary>
    /// DomainUnload does nothing while Initialized is 0; ResetInitialized puts it back to 0.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int Initialized;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static b.Progress.State InitializedPerProcess;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static b.Progress.State InitializedPerAppDomain;

    /// <summary>
    /// The size counts 4-byte slots, not bytes: _initatexit_app_domain sets it to 32 for a 128-byte
    /// block, and _atexit_helper enlarges it when the list fills.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static uint __exit_list_size_app_domain;

    /// <summary>
    /// Both list ends hold values that went through EncodePointer. Every reader must DecodePointer
    /// them first, as _atexit_helper does, and must store back re-encoded values.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitbegin_app_domain;

    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitend_app_domain;

    /// <summary>
    /// _lock holds a GCHandle as a raw pointer. GetLockHandle rebuilds the handle from it, and
    /// SetLockObject and AddLockRef set it to null before calling btu.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static unsafe void* _lock;

    /// <summary>
    /// _ref_count counts InitializeLock and AddLockRef calls not yet matched by RemoveLockRef or
    /// ReleaseLockRef; when it drops to 0, btw is called.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int _ref_count;

    /// <summary>
    /// EncodePointer and DecodePointer undo each other. The exit-list code keeps its begin and end
    /// pointers encoded while they are stored in fields.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Security.SecurityCritical]
    public static extern unsafe void* DecodePointer(void* Ptr);

    [System.Runtime.InteropServices.DllImport("MSVCR100.dll", EntryPoint = "_encoded_null", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SecurityCritical]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    public static extern unsafe void* _encoded_null();

    [System.Runtime.InteropServices.DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Security.SecurityCritical]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* EncodePointer(void* Ptr);

    /// <summary>
    /// The Cdecl imports below come from the C runtime DLL; time and localtime further down wrap
    /// the 64-bit forms under their plain C names.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("MSVCR100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe long _time64(long* p0);

    [System.Runtime.InteropServices.DllImport("MSVCR100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe tm* _localtime64(long* p0);

    [System.Runtime.InteropServices.DllImport("MSVCR100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* asctime(tm* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint get_dsp_algo_word24(hal_api_s* p0, uint p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint get_dsp_id_word16(hal_api_s* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint get_seq(hal_api_s* p0, get_seq_mode_es p1, get_seq_s* p2);

    [System.Runtime.InteropServices.DllImport("MSVCR100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* NativeStrchr(sbyte* p0, int p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void bigint128Gcd(a.aw* p0, ulong* p1, ulong* p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void set_fprec_s(fprec_s* p0, uint p1, uint p2, uint p3);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int bigint128Compare(ulong* p0, ulong* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void bigint128Copy(a.aw* p0, ulong* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void bigint128ReduceMN(a.aw* p0, a.aw* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void bigint128Set(a.aw* p0, ulong p1, ulong p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void bigint128Set1(a.aw* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int fprec_compare(fprec_s* p0, fprec_s* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void bigint128x64Mpy(uint* p0, a.aw* p1, ulong* p2, ulong p3);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void bigint128Div(a.aw* p0, a.aw* p1, ulong* p2, ulong* p3);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern double uint16x_2_double(uint p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void bigint128Set0(a.aw* p0);

    [System.Runtime.InteropServices.DllImport("MSVCR100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int toupper(int p0);

    [System.Runtime.InteropServices.DllImport("MSVCR100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* fgets(sbyte* p0, int p1, _iobuf* p2);

    [System.Runtime.InteropServices.DllImport("MSVCR100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* NativeStrstr(sbyte* p0, sbyte* p1);

    [System.Runtime.InteropServices.DllImport("MSVCR100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int isspace(int p0);

    [System.Runtime.InteropServices.DllImport("MSVCR100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern double ceil(double p0);

    [System.Runtime.InteropServices.DllImport("MSVCR100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int feof(_iobuf* p0);

    /// <summary>
    /// Each ftd2xx import returns a status word. The callers in this class treat only 0 as success
    /// and save any other value in wo.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ftd2xx.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint FT_Read(void* p0, void* p1, uint p2, uint* p3);

    [System.Runtime.InteropServices.DllImport("ftd2xx.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint FT_Write(void* p0, void* p1, uint p2, uint* p3);

    [System.Runtime.InteropServices.DllImport("ftd2xx.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint FT_ResetDevice(void* p0);

    [System.Runtime.InteropServices.DllImport("ftd2xx.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint FT_SetUSBParameters(void* p0, uint p1, uint p2);

    [System.Runtime.InteropServices.DllImport("ftd2xx.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint FT_Close(void* p0);

    [System.Runtime.InteropServices.DllImport("ftd2xx.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint FT_Purge(void* p0, uint p1);

    [System.Runtime.InteropServices.DllImport("ftd2xx.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint FT_SetTimeouts(void* p0, uint p1, uint p2);

    [System.Runtime.InteropServices.DllImport("ftd2xx.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint FT_SetLatencyTimer(void* p0, byte p1);

    [System.Runtime.InteropServices.DllImport("ftd2xx.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint FT_SetChars(void* p0, byte p1, byte p2, byte p3, byte p4);

    [System.Runtime.InteropServices.DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void Sleep(uint p0);

    /// <summary>
    /// FT_Open takes a device index and writes the opened handle through its second argument.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ftd2xx.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint FT_Open(int p0, void** p1);

    /// <summary>
    /// FT_CreateDeviceInfoList writes the number of attached devices through its argument;
    /// zlJadeIo_ChannelCount depends on that.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ftd2xx.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint FT_CreateDeviceInfoList(uint* p0);

    [System.Runtime.InteropServices.DllImport("ftd2xx.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint FT_SetBitMode(void* p0, byte p1, byte p2);

    [System.Runtime.InteropServices.DllImport("MSVCR100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int __CxxQueryExceptionSize();

    [System.Runtime.InteropServices.DllImport("MSVCR100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __CxxDetectRethrow(void* p0);

    [System.Runtime.InteropServices.DllImport("ftd2xx.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint FT_GetDeviceInfoDetail(uint p0, uint* p1, uint* p2, uint* p3, uint* p4, void* p5, void* p6, void** p7);

    [System.Runtime.InteropServices.DllImport("MSVCR100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);

    [System.Runtime.InteropServices.DllImport("MSVCR100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int strcpy_s(sbyte* p0, uint p1, sbyte* p2);

    [System.Runtime.InteropServices.DllImport("MSVCR100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

    [System.Runtime.InteropServices.DllImport("MSVCR100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe double fprec_s_2_double_mhz(fprec_s* p0);

    [System.Runtime.InteropServices.DllImport("MSVCR100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void OrphanAll(std._Container_base0* p0);

    [System.Runtime.InteropServices.DllImport("MSVCR100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void FacetIncref(std.locale.facet* p0);

    [System.Runtime.InteropServices.DllImport("MSVCR100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* @new(uint p0);

    [System.Runtime.InteropServices.DllImport("MSVCR100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int fclose(_iobuf* p0);

    [System.Runtime.InteropServices.DllImport("MSVCR100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

    [System.Runtime.InteropServices.DllImport("MSVCR100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void delete(void* p0);

    [System.Runtime.InteropServices.DllImport("MSVCR100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DeleteArray(void* p0);

    [System.Runtime.InteropServices.DllImport("MSVCR100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int fopen_s(_iobuf** p0, sbyte* p1, sbyte* p2);

    [System.Runtime.InteropServices.DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int WideCharToMultiByte(uint p0, uint p1, char* p2, int p3, sbyte* p4, int p5, sbyte* p6, int* p7);

    [System.Runtime.InteropServices.DllImport("MSVCR100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* NewArray(uint p0);

    [System.Runtime.InteropServices.DllImport("MSVCR100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* memmove(void* p0, void* p1, uint p2);

    [System.Runtime.InteropServices.DllImport("MSVCR100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void __ExceptionPtrCopy(void* p0, void* p1);

    [System.Runtime.InteropServices.DllImport("MSVCR100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ThrowLengthError(sbyte* p0);

    [System.Runtime.InteropServices.DllImport("MSVCR100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ThrowOutOfRange(sbyte* p0);

    [System.Runtime.InteropServices.DllImport("MSVCR100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.exception* ExceptionConstruct(std.exception* p0, std.exception* p1);

    [System.Runtime.InteropServices.DllImport("MSVCR100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.exception* ExceptionConstruct(std.exception* p0, sbyte** p1);

    [System.Runtime.InteropServices.DllImport("MSVCR100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ExceptionDestruct(std.exception* p0);

    [System.Runtime.InteropServices.DllImport("MSVCR100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint _Stoulx(sbyte* p0, sbyte** p1, int p2, int* p3);

    [System.Runtime.InteropServices.DllImport("MSVCR100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ThrowInvalidArgument(sbyte* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int fprec_scale(fprec_s* p0, ulong p1, ulong p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int get_oc_solver(hal_api_s* p0, oc_solver_param_sel_es p1, int p2, void* p3);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void copy_api(hal_api_s* p0, hal_api_s* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void jade_hal_api_struct_wr(hal_api_s* p0, _iobuf* p1);

    [System.Runtime.InteropServices.DllImport("MSVCR100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe _iobuf* fopen(sbyte* p0, sbyte* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void jade_hal_api_struct_rd(hal_api_s* p0, _iobuf* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* _getFiberPtrId();

    [System.Runtime.InteropServices.DllImport("MSVCR100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void _amsg_exit(int p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void __security_init_cookie();

    [System.Runtime.InteropServices.DllImport("MSVCR100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void _cexit();

    [System.Runtime.InteropServices.DllImport("MSVCR100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

    [System.Runtime.InteropServices.DllImport("MSVCR100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void terminate();

    /// <summary>
    /// Returns the runtime's result unchanged: a pointer to the first matching byte of the
    /// null-terminated string, or null when the byte does not occur.
    /// </summary>
    internal static unsafe sbyte* strchr(sbyte* _Str, int _Ch) {
        return NativeStrchr(_Str, _Ch);
    }

    internal static unsafe tm* localtime(long* _Time) {
        return _localtime64(_Time);
    }

    /// <summary>
    /// Forwards to the 64-bit import. When _Time is non-null, the runtime also stores the result
    /// there.
    /// </summary>
    internal static unsafe long time(long* _Time) {
        return _time64(_Time);
    }

    /// <summary>
    /// Returns 1 for a prime and 0 otherwise, using trial division. Values below 2 and even values
    /// above 2 are decided before the loop starts.
    /// </summary>
    internal static uint isPrime(uint val) {
        if (val < 2u) {
            return 0u;
        }

        if (val == 2u) {
            return 1u;
        }

        if ((val & 1u) == 0u) {
            return 0u;
        }

        uint result = 1u;
        // limit is floor(sqrt(val) + 1), and only odd divisors are tried. Example: 25 gives limit
        // 6, so 3 and 5 are tried; 5 divides, so the result is 0. For 3 the limit is 2, the loop
        // never runs, and the result is 1. The loop does not stop at the first divisor; it only
        // sets result to 0.
        uint limit = (uint)(System.Math.Sqrt(val) + 1.0);
        for (uint divisor = 3u; divisor <= limit; divisor += 2u) {
            if (val % divisor == 0u) {
                result = 0u;
            }
        }

        return result;
    }

    /// <summary>
    /// Returns the smallest prime strictly greater than val by testing each following integer with
    /// isPrime. Example: 7 gives 11 after 8, 9 and 10 fail, and 13 gives 17.
    /// </summary>
    internal static uint nextPrime(uint val) {
        uint candidate = val + 1u;
        while (isPrime(candidate) == 0u) {
            candidate++;
        }

        return candidate;
    }

    /// <summary>
    /// Writes the prime factorisation of val into facts. The layout is an int count at offset 0,
    /// followed by 8-byte (prime, exponent) pairs starting at offset 4. The method always returns
    /// 0.
    /// </summary>
    internal static unsafe int factorint(term_s* facts, uint val) {
        *(int*)facts = 0;
        uint prime;
        uint lastPrime = 1u;
        uint remaining = val;
        // The outer loop runs until remaining is 1. For val 1 it runs once, writes the pair (2, 0)
        // into slot 0 and leaves the count at 0.
        do {
            // Each pass steps up from lastPrime, testing with isPrime, so primes are visited in
            // ascending order: 2, 3, 5, 7, and so on.
            prime = lastPrime + 1u;
            while (isPrime(prime) == 0u) {
                prime++;
            }

            lastPrime = prime;

            // The pair is written into slot count before it is known whether the prime divides.
            // Count only grows when it does, so the next prime overwrites a non-dividing one.
            // Trace for 12: 2 divides twice (12 to 6 to 3), giving (2, 2) and count 1; 3 divides
            // once, giving (3, 1) and count 2; remaining is then 1.
            int* entry = (int*)((nint)facts + *(int*)facts * 8 + 4);
            entry[0] = (int)prime;
            entry[1] = 0;
            if (remaining % prime == 0u) {
                do {
                    entry[1] = entry[1] + 1;
                    remaining /= prime;
                } while (remaining % prime == 0u);

                *(int*)facts = *(int*)facts + 1;
            }
        } while (remaining > 1u);

        return 0;
    }

    internal static unsafe sbyte* strstr(sbyte* _Str, sbyte* _SubStr) {
        return NativeStrstr(_Str, _SubStr);
    }

    /// <summary>
    /// Returns 1 for addresses 0 through 8 and 0 for any other address; data is never read. The
    /// EEPROM packers pass over entries for which this returns 1.
    /// </summary>
    internal static int skip_eedata(int addr, int data) {
        int result = 0;
        switch (addr) {
        case 0:
        case 1:
        case 2:
        case 3:
        case 4:
        case 5:
        case 6:
        case 7:
        case 8:
            result = 1;
            break;
        }

        return result;
    }

    /// <summary>
    /// Clears bit 7 of data only when addr is 9, so 0xFF becomes 0x7F. Other addresses pass data
    /// through unchanged. The packers apply the same mask inline for address 9.
    /// </summary>
    internal static int filter_rstbit(int addr, int data) {
        int result;
        if (addr == 9) {
            result = (data & 0x7F);
        }
        else {
            result = data;
        }

        return result;
    }

    /// <summary>
    /// Writes or checks the common section of an EEPROM image. eeData starts at eedata_p+166 and is
    /// an array of 16-bit slots, each holding one byte value. Entries start at mfgdata_p+420 and
    /// are 12 bytes each: type as a short at +0, address as an int at +4, value as a short at +8.
    /// The entry count is at +408. Returns 1 if the compare pass found any difference, else 0.
    /// </summary>
    internal static unsafe int jade_mfgdata_to_commoncode(jade_eeprom_data_s* eedata_p, int branch, jade_mfg_data_s* mfgdata_p, int offset) {
        int index = offset;
        *(short*)((nint)mfgdata_p + 418) = 1;
        int mismatch = 0;
        int runs = 0;

        // Nothing happens unless the word at +414 is nonzero; in that case 0 is returned and
        // offset is never used.
        if (*(short*)((nint)mfgdata_p + 414) != 0) {
            short* eeData = (short*)((nint)eedata_p + 166);
            int entryCount = *(int*)((nint)mfgdata_p + 408);
            byte* entry = (byte*)mfgdata_p + 420;

            // The length word at +136 selects the mode. A value of 0 means no image has been
            // written yet, so this call writes one. Any other value means an image exists, so this
            // call compares it slot by slot.
            if (*(short*)((nint)eedata_p + 136) == 0) {
                int processed = 0;
                if (0 < entryCount) {
                    // lookahead stays equal to processed + 2. So lookahead < entryCount guarantees
                    // that both following entries exist before their addresses at entry+16 and
                    // entry+28 are read.
                    int lookahead = 2;
                    int countIndex = 0;
                    do {
                        short type = *(short*)entry;
                        int address = *(int*)(entry + 4);
                        short value = *(short*)(entry + 8);
                        // Only type-1 entries with address 9 or above are packed. Other types and
                        // addresses 0 to 8 are passed over but still counted as processed.
                        if (skip_eedata(address, value) == 0 && type == 1) {
                            bool writeSingle = true;
                            // Three consecutive entries for address 0x40E are packed as one group:
                            // a block header, a count slot, then the three values. The header's
                            // first byte is ((0x40E >> 8) - 128) & 255 = (4 - 128) & 255 = 132
                            // (0x84). That differs from the plain high byte 0x04 used by the
                            // single form.
                            if (address == 0x40E && lookahead < entryCount) {
                                if (address == *(int*)(entry + 16) && address == *(int*)(entry + 28)) {
                                    // If the previous entry was also such a group and the count
                                    // slot is below 255, this group joins that block by
                                    // incrementing the count instead of writing a new header. The
                                    // count therefore equals the number of groups in the block
                                    // minus one.
                                    if (runs != 0 && eeData[countIndex] < 255) {
                                        eeData[countIndex]++;
                                    }
                                    else {
                                        runs++;
                                        eeData[index++] = (short)(((address >> 8) - 128) & 255);
                                        eeData[index++] = (short)(address & 255);
                                        countIndex = index;
                                        eeData[index++] = 0;
                                    }

                                    eeData[index++] = (short)(value & 255);
                                    eeData[index++] = (short)(*(short*)(entry + 20) & 255);
                                    eeData[index++] = (short)(*(short*)(entry + 32) & 255);
                                    // A group uses up three entries: processed and entry advance
                                    // by two here and by one more at the end of the iteration, 36
                                    // bytes in all.
                                    processed += 2;
                                    lookahead += 2;
                                    entry += 24;
                                    writeSingle = false;
                                }
                                else {
                                    // A 0x40E entry without two more entries of the same address
                                    // behind it takes the single form below, and any open block
                                    // ends.
                                    runs = 0;
                                    writeSingle = true;
                                }
                            }

                            // A single entry takes three slots: the address high byte, the address
                            // low byte and the value's low byte. Example: address 0x123 with value
                            // 0x5A gives 0x01, 0x23, 0x5A.
                            if (writeSingle) {
                                runs = 0;
                                eeData[index++] = (short)((address >> 8) & 255);
                                eeData[index++] = (short)(address & 255);
                                int filtered = value;
                                if (address == 9) {
                                    filtered = filtered & 0x7F;
                                }

                                eeData[index++] = (short)(filtered & 255);
                            }
                        }

                        processed++;
                        lookahead++;
                        entry += 12;
                    } while (processed < entryCount);
                }

                // Two 0xFF slots end the section. The length stored at +136 counts from offset up
                // to and including the second 0xFF, and branch is stored at +138. Example: with
                // offset 0 and one single entry, slots 0 to 2 hold the entry and slots 3 and 4
                // hold 0xFF. index ends at 4 and the length is 5.
                eeData[index] = 0xFF;
                index++;
                eeData[index] = 0xFF;
                *(short*)((nint)eedata_p + 136) = (short)(index - offset + 1);
                *(short*)((nint)eedata_p + 138) = (short)branch;
                *(short*)((nint)mfgdata_p + 418) = 2;
            }
            else {
                // The compare pass walks the entries by the same rules as the write pass and sets
                // mismatch for any slot that differs. It does not stop at the first difference and
                // never modifies eeData.
                int processed = 0;
                int blockCount = 0;
                if (0 < entryCount) {
                    int lookahead = 2;
                    do {
                        short type = *(short*)entry;
                        int address = *(int*)(entry + 4);
                        short value = *(short*)(entry + 8);
                        if (skip_eedata(address, value) == 0 && type == 1) {
                            bool checkSingle = true;
                            if (address == 0x40E && lookahead < entryCount) {
                                if (address == *(int*)(entry + 16) && address == *(int*)(entry + 28)) {
                                    // blockCount tracks the count the write pass would have
                                    // produced, but only to decide when a new header is due. The
                                    // stored count slot itself is stepped over by index++ and
                                    // never compared.
                                    if (runs != 0 && blockCount < 255) {
                                        blockCount++;
                                    }
                                    else {
                                        runs++;
                                        if (eeData[index++] != (((address >> 8) - 128) & 255)) {
                                            mismatch = 1;
                                        }

                                        if (eeData[index++] != (address & 255)) {
                                            mismatch = 1;
                                        }

                                        blockCount = 0;
                                        index++;
                                    }

                                    if (eeData[index++] != (short)(value & 255)) {
                                        mismatch = 1;
                                    }

                                    if (eeData[index++] != (short)(*(short*)(entry + 20) & 255)) {
                                        mismatch = 1;
                                    }

                                    if (eeData[index++] != (short)(*(short*)(entry + 32) & 255)) {
                                        mismatch = 1;
                                    }

                                    processed += 2;
                                    lookahead += 2;
                                    entry += 24;
                                    checkSingle = false;
                                }
                                else {
                                    runs = 0;
                                    checkSingle = true;
                                }
                            }

                            if (checkSingle) {
                                runs = 0;
                                if (eeData[index++] != ((address >> 8) & 255)) {
                                    mismatch = 1;
                                }

                                if (eeData[index++] != (address & 255)) {
                                    mismatch = 1;
                                }

                                int filtered = value;
                                if (address == 9) {
                                    filtered = filtered & 0x7F;
                                }

                                if (eeData[index++] != (filtered & 255)) {
                                    mismatch = 1;
                                }
                            }
                        }

                        processed++;
                        lookahead++;
                        entry += 12;
                    } while (processed < entryCount);
                }

                // Both terminator slots must read 0xFF at the position where the walk ended,
                // otherwise the image counts as different.
                short firstEnd = eeData[index];
                index++;
                if (firstEnd != 0xFF) {
                    mismatch = 1;
                }

                if (eeData[index] != 0xFF) {
                    mismatch = 1;
                }

                // A difference sets the status word to 0; otherwise it keeps the 1 set at entry.
                if (mismatch != 0) {
                    *(short*)((nint)mfgdata_p + 418) = 0;
                }
            }
        }

        return mismatch;
    }

    /// <summary>
    /// Packs the type-2 and type-3 entries for one branch into eeData starting at offset, and
    /// returns the number of slots written. The start offset is saved as low and high bytes at
    /// eedata_p+182+branch*4 and +184+branch*4. The length is saved at +158+branch*2. When the word
    /// at mfgdata_p+416 is zero, nothing is packed and 0 is stored and returned.
    /// </summary>
    internal static unsafe int jade_mfgdata_to_branchcode(jade_eeprom_data_s* eedata_p, int branch, jade_mfg_data_s* mfgdata_p, int offset) {
        int index = offset;
        int runs = 0;
        int pendingCount = 0;

        if (*(short*)((nint)mfgdata_p + 416) != 0) {
            *(short*)(branch * 4 + (nint)eedata_p + 182) = (short)((short)offset & 255);
            *(short*)(branch * 4 + (nint)eedata_p + 184) = (short)(offset >> 8 & 255);

            short* eeData = (short*)((nint)eedata_p + 166);
            int entryIndex = 0;
            int entryCount = *(int*)((nint)mfgdata_p + 0x198);
            if (0 < entryCount) {
                int countIndex = 0;
                byte* entry = (byte*)mfgdata_p + 420;
                do {
                    short type = *(short*)entry;
                    int address = *(int*)(entry + 4);
                    short value = *(short*)(entry + 8);
                    // A type-2 entry starts or extends a run when the next entry is also type 2
                    // and has the next address. Trace for addresses 0x10, 0x11, 0x12 with values
                    // a, b, c: 0x10 writes header 0x40 (from (0 + 64) & 255), then 0x10, count 0,
                    // and a. 0x11 raises the count to 1 and writes b. 0x12 is the last of the run,
                    // raises the count to 2 and writes c. The output is 0x40, 0x10, 2, a, b, c.
                    if (skip_eedata(address, value) == 0 && type == 2) {
                        bool writeSingle = true;
                        // The following entry is only inspected if it exists, so the final entry
                        // always takes the single path.
                        if (entryIndex + 1 < entryCount) {
                            if (address + 1 == *(int*)(entry + 16) && *(short*)(entry + 12) == 2) {
                                // The count stops growing at 255 in the middle of a run; the next
                                // member of the run then opens a new header.
                                if (runs != 0 && eeData[countIndex] < 0xFF) {
                                    eeData[countIndex]++;
                                }
                                else {
                                    runs++;
                                    eeData[index++] = (short)(((address >> 8) + 64) & 255);
                                    eeData[index++] = (short)(address & 255);
                                    countIndex = index;
                                    pendingCount = 1;
                                    eeData[index++] = 0;
                                }

                                // Run values go through filter_rstbit, which applies the same
                                // address-9 mask as the single path.
                                eeData[index++] = (short)(filter_rstbit(address, value) & 255);
                                writeSingle = false;
                            }
                            else {
                                runs = 0;
                                writeSingle = true;
                            }
                        }

                        if (writeSingle) {
                            int filtered = value;
                            if (address == 9) {
                                filtered = filtered & 0x7F;
                            }

                            // pendingCount marks an open run. The entry that ends the run joins
                            // the block (count + 1 and one value slot) instead of taking the
                            // three-slot single form. The flag is cleared here, so the next
                            // unrelated entry writes a full address again.
                            if (pendingCount != 0) {
                                pendingCount = 0;
                                eeData[countIndex]++;
                                eeData[index++] = (short)(filtered & 255);
                            }
                            else {
                                // A standalone entry uses the plain address high byte, unlike a
                                // run header, which adds 64 to it.
                                eeData[index++] = (short)((address >> 8) & 255);
                                eeData[index++] = (short)(address & 255);
                                eeData[index++] = (short)(filtered & 255);
                            }
                        }
                    }
                    else if (type == 3) {
                        // A type-3 entry writes one slot: shift = ceil(log2(address * 1000 / d)),
                        // where d is the double at eedata_p+120, clamped to 0 to 31. Example:
                        // address 1000 with d 1000 gives log2(1000), about 9.97, so shift is 10.
                        // Type-3 entries are taken whatever their address, because skip_eedata
                        // only guards the type-2 path.
                        int shift = (int)ceil((System.Math.Log(1.0 / *(double*)((nint)eedata_p + 120)) +
                                               (System.Math.Log(address) + System.Math.Log(1000.0))) /
                                              System.Math.Log(2.0));
                        int clamped;
                        if (shift > 31) {
                            clamped = 31;
                        }
                        else if (shift >= 0) {
                            clamped = shift;
                        }
                        else {
                            clamped = 0;
                        }

                        // The slot value is (shift - 64) & 255, which sets the two top bits. Shift
                        // 10 becomes 0xCA and shift 0 becomes 0xC0.
                        eeData[index++] = (short)(((clamped & 31) - 64) & 255);
                    }

                    entryIndex++;
                    entry += 12;
                    // The count at offset 0x198, which is 408 and the same word the common packer
                    // reads, is read again on every pass, so the loop bound follows that word.
                    entryCount = *(int*)((nint)mfgdata_p + 0x198);
                } while (entryIndex < entryCount);
            }

            // One 0xFF ends the branch section, and it is written only when the entry count is
            // nonzero. The returned length includes it.
            if (*(int*)((nint)mfgdata_p + 0x198) != 0) {
                eeData[index] = 0xFF;
                index++;
            }
        }

        int length = index - offset;
        *(short*)(branch * 2 + (nint)eedata_p + 158) = (short)length;
        return length;
    }

    /// <summary>
    /// Asks the driver for the device count. On failure, the count is forced to 0, the status goes
    /// to wo and 1 is returned; on success, 0 is returned.
    /// </summary>
    internal static unsafe int zlJadeIo_ChannelCount(uint* numChannels) {
        uint status = FT_CreateDeviceInfoList(numChannels);
        if (status != 0u) {
            *numChannels = 0u;
            wo = status;
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// Opens both board channels into one handle made of two 8-byte channel records: A at +0 and B
    /// at +8. The first int of each record is nonzero while that channel is open. A null handle
    /// gives status 1 and an already-open channel gives status 6. Any failure is saved in wo and 1
    /// is returned.
    /// </summary>
    internal static unsafe int zlJadeIo_EvalBoardOpen(uint channelA, uint channelB, zlJadeIo_HandleS* evalHandle) {
        uint status;
        if (evalHandle == null) {
            status = 1u;
        }
        else if (*(int*)evalHandle != 0 || *(int*)((nint)evalHandle + 8) != 0) {
            status = 6u;
        }
        else {
            *(byte*)((nint)evalHandle + 5) = 142;
            *(byte*)((nint)evalHandle + 4) = 251;
            *(byte*)((nint)evalHandle + 7) = 0;
            *(byte*)((nint)evalHandle + 6) = 0;
            // Bytes +4 to +7 of record A, and +12 to +15 of record B further down, are set before
            // each channel is opened. Channel B is attempted only after channel A opened.
            status = zlJadeIo_EvalBoardChannelOpen(channelA, (zlJadeIo_ChannelS*)evalHandle);
            if (status == 0u) {
                *(byte*)((nint)evalHandle + 13) = 110;
                *(byte*)((nint)evalHandle + 12) = 123;
                *(byte*)((nint)evalHandle + 15) = 48;
                *(byte*)((nint)evalHandle + 14) = 48;
                status = zlJadeIo_EvalBoardChannelOpen(channelB, (zlJadeIo_ChannelS*)((nint)evalHandle + 8));
            }
        }

        if (status != 0u) {
            wo = status;
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// Closes channel B, then channel A, clearing each record's handle word only after FT_Close
    /// succeeds. If B fails, A is not attempted and the status goes to wo. A null handle gives
    /// status 1. Already-closed channels are skipped, so a second call returns 0.
    /// </summary>
    internal static unsafe int zlJadeIo_EvalBoardClose(zlJadeIo_HandleS* evalHandle) {
        uint status = 0u;
        if (evalHandle == null) {
            status = 1u;
        }
        else {
            // The handle word is read as a 32-bit int and widened to a pointer, so the record
            // layout assumes 4-byte handles.
            void* channelB = (void*)*(int*)((nint)evalHandle + 8);
            if (channelB != null) {
                status = FT_Close(channelB);
                if (status == 0u) {
                    *(int*)((nint)evalHandle + 8) = 0;
                }
            }

            if (status == 0u) {
                void* channelA = (void*)*(int*)evalHandle;
                if (channelA != null) {
                    status = FT_Close(channelA);
                    if (status == 0u) {
                        *(int*)evalHandle = 0;
                    }
                }
            }
        }

        if (status != 0u) {
            wo = status;
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// When neither channel is open, *isOpen is false and 0 is returned; when both are open,
    /// *isOpen is true and 0 is returned. A half-open board sets wo to 18 and returns 1, with
    /// *isOpen left true. evalHandle must not be null.
    /// </summary>
    internal static unsafe int zlJadeIo_EvalBoardConnected(zlJadeIo_HandleS* evalHandle, bool* isOpen) {
        bool channelAOpen = *(int*)evalHandle != 0;
        bool channelBOpen = *(int*)((nint)evalHandle + 8) != 0;
        *isOpen = true;
        if (!channelAOpen && !channelBOpen) {
            *isOpen = false;
            return 0;
        }

        if (channelAOpen && channelBOpen) {
            return 0;
        }

        wo = 18u;
        return 1;
    }

    /// <summary>
    /// Device register read through channel A. The status is 1 for a null handle or a closed
    /// channel A, 6 for a zero length or null buffer, and otherwise the status from
    /// zljadeio_DutRegisterRead. Any nonzero status is saved in wo and 1 is returned. regValue must
    /// hold numBytes bytes.
    /// </summary>
    internal static unsafe int zlJadeIo_DutRegRead(zlJadeIo_HandleS* evalHandle, ushort regAddr, ushort numBytes, byte* regValue) {
        uint status;
        if (evalHandle == null || *(int*)evalHandle == 0) {
            status = 1u;
        }
        else if (numBytes == 0 || regValue == null) {
            status = 6u;
        }
        else {
            status = zljadeio_DutRegisterRead((zlJadeIo_ChannelS*)evalHandle, regAddr, numBytes, regValue);
        }

        if (status != 0u) {
            wo = status;
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// Same checks and status handling as zlJadeIo_DutRegRead, forwarding to the register write.
    /// </summary>
    internal static unsafe int zlJadeIo_DutRegWrite(zlJadeIo_HandleS* evalHandle, ushort regAddr, ushort numBytes, byte* regValue) {
        uint status;
        if (evalHandle == null || *(int*)evalHandle == 0) {
            status = 1u;
        }
        else if (numBytes == 0 || regValue == null) {
            status = 6u;
        }
        else {
            status = zljadeio_DutRegisterWrite((zlJadeIo_ChannelS*)evalHandle, regAddr, numBytes, regValue);
        }

        if (status != 0u) {
            wo = status;
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// Same checks as the register calls, forwarding to the device EEPROM read.
    /// </summary>
    internal static unsafe int zlJadeIo_DutEepromRead(zlJadeIo_HandleS* evalHandle, ushort eeAddr, ushort numBytes, byte* eeValue) {
        uint status;
        if (evalHandle == null || *(int*)evalHandle == 0) {
            status = 1u;
        }
        else if (numBytes == 0 || eeValue == null) {
            status = 6u;
        }
        else {
            status = zljadeio_DutEepromRead((zlJadeIo_ChannelS*)evalHandle, eeAddr, numBytes, eeValue);
        }

        if (status != 0u) {
            wo = status;
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// Same checks again; EEPROMPageSize is passed through unchanged to zljadeio_DutEepromWrite.
    /// </summary>
    internal static unsafe int zlJadeIo_DutEepromWrite(zlJadeIo_HandleS* evalHandle, ushort eeAddr, ushort numBytes, byte* eeValue, ushort EEPROMPageSize) {
        uint status;
        if (evalHandle == null || *(int*)evalHandle == 0) {
            status = 1u;
        }
        else if (numBytes == 0 || eeValue == null) {
            status = 6u;
        }
        else {
            status = zljadeio_DutEepromWrite((zlJadeIo_ChannelS*)evalHandle, eeAddr, numBytes, eeValue, EEPROMPageSize);
        }

        if (status != 0u) {
            wo = status;
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// Reads the status of the board's own EEPROM only when wm equals OFF_BOARD_EVAL. Otherwise it
    /// shows an error dialog and returns 1 without touching wo. The read is wrapped by switching
    /// channel A to the EEPROM and back to the device; the switch back runs only after a successful
    /// status read.
    /// </summary>
    internal static unsafe int zlJadeIo_EvalBrdEepromStatusGet(zlJadeIo_HandleS* evalHandle, byte* eeStatus) {
        if (wm == __dev_BoardModes.OFF_BOARD_EVAL) {
            uint status = zljadeio_SelectFtdi2Eeprom(evalHandle);
            if (status == 0u) {
                status = zljadeio_BrdEepromSpiStatus((zlJadeIo_ChannelS*)evalHandle, eeStatus);
                if (status == 0u) {
                    status = zljadeio_SelectFtdi2Dut(evalHandle);
                }
            }

            if (status != 0u) {
                wo = status;
                return 1;
            }

            return 0;
        }

        MessageError("Cannot access an external EEPROM that is off-board!", "EEPROM Error");
        return 1;
    }

    /// <summary>
    /// The handle and arguments are checked first, but the board-mode test runs before that status
    /// is used. So outside OFF_BOARD_EVAL the dialog is shown and 1 is returned even for bad
    /// arguments.
    /// </summary>
    internal static unsafe int zlJadeIo_EvalBrdEepromRead(zlJadeIo_HandleS* evalHandle, ushort eeAddr, ushort numBytes, byte* eeValue) {
        uint status = 0u;
        if (evalHandle != null && *(int*)evalHandle != 0) {
            if (numBytes == 0 || eeValue == null) {
                status = 6u;
            }
        }
        else {
            status = 1u;
        }

        if (wm != __dev_BoardModes.OFF_BOARD_EVAL) {
            MessageError("Cannot access an external EEPROM that is off-board!", "EEPROM Error");
            return 1;
        }

        // Same select, access, reselect order as zlJadeIo_EvalBrdEepromStatusGet. A validation
        // status of 1 or 6 skips all three steps and is saved in wo.
        if (status == 0u) {
            status = zljadeio_SelectFtdi2Eeprom(evalHandle);
            if (status == 0u) {
                status = zljadeio_BrdEepromMemRead((zlJadeIo_ChannelS*)evalHandle, eeAddr, numBytes, eeValue);
                if (status == 0u) {
                    status = zljadeio_SelectFtdi2Dut(evalHandle);
                }
            }
        }

        if (status != 0u) {
            wo = status;
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// Mirrors zlJadeIo_EvalBrdEepromRead for writes and passes EEPROMPageSize through to
    /// zljadeio_BrdEepromMemWrite.
    /// </summary>
    internal static unsafe int zlJadeIo_EvalBrdEepromWrite(zlJadeIo_HandleS* evalHandle, ushort eeAddr, ushort numBytes, byte* eeValue, uint EEPROMPageSize) {
        uint status = 0u;
        if (evalHandle != null && *(int*)evalHandle != 0) {
            if (numBytes == 0 || eeValue == null) {
                status = 6u;
            }
        }
        else {
            status = 1u;
        }

        if (wm != __dev_BoardModes.OFF_BOARD_EVAL) {
            MessageError("Cannot access an external EEPROM that is off-board!", "EEPROM Error");
            return 1;
        }

        if (status == 0u) {
            status = zljadeio_SelectFtdi2Eeprom(evalHandle);
            if (status == 0u) {
                status = zljadeio_BrdEepromMemWrite((zlJadeIo_ChannelS*)evalHandle, eeAddr, numBytes, eeValue,
                                                    EEPROMPageSize);
                if (status == 0u) {
                    status = zljadeio_SelectFtdi2Dut(evalHandle);
                }
            }
        }

        if (status != 0u) {
            wo = status;
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// Reads the GPIO byte of each requested channel; a null gpioA or gpioB skips that channel.
    /// After each zlJadeIo_GpioChannelRead, the value is taken from the record's byte +7 (A) or +15
    /// (B). Channel B is read only if A succeeded or was skipped.
    /// </summary>
    internal static unsafe int zlJadeIo_GpioRead(zlJadeIo_HandleS* evalHandle, byte* gpioA, byte* gpioB) {
        uint status = 0u;
        if (evalHandle == null) {
            status = 1u;
        }
        else {
            if (gpioA != null) {
                status = zlJadeIo_GpioChannelRead((zlJadeIo_ChannelS*)evalHandle);
                *gpioA = *(byte*)((nint)evalHandle + 7);
            }

            if (status == 0u && gpioB != null) {
                status = zlJadeIo_GpioChannelRead((zlJadeIo_ChannelS*)((nint)evalHandle + 8));
                *gpioB = *(byte*)((nint)evalHandle + 15);
            }
        }

        if (status != 0u) {
            wo = status;
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// Writes a whole byte to each requested channel using mask 0xFF. Channel B is written only if
    /// A succeeded or was skipped.
    /// </summary>
    internal static unsafe int zlJadeIo_GpioWrite(zlJadeIo_HandleS* evalHandle, byte* gpioA, byte* gpioB) {
        uint status = 0u;
        if (evalHandle == null) {
            status = 1u;
        }
        else {
            if (gpioA != null) {
                status = zlJadeIo_GpioChannelWrite((zlJadeIo_ChannelS*)evalHandle, byte.MaxValue, *gpioA);
            }

            if (status == 0u && gpioB != null) {
                status = zlJadeIo_GpioChannelWrite((zlJadeIo_ChannelS*)((nint)evalHandle + 8), byte.MaxValue, *gpioB);
            }
        }

        if (status != 0u) {
            wo = status;
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// Splits the 16-bit mask and value across the channels: low bytes go to channel A and high
    /// bytes to channel B. Example: mask 0x0102 with value 0x0100 writes mask 0x02 and value 0x00
    /// to A, then mask 0x01 and value 0x01 to B. B is skipped if A fails.
    /// </summary>
    internal static unsafe int zlJadeIo_GpioWritePins(zlJadeIo_HandleS* evalHandle, ushort gpioMask, ushort gpioVal) {
        uint status;
        if (evalHandle == null) {
            status = 1u;
        }
        else {
            byte maskA = (byte)gpioMask;
            byte valueA = (byte)gpioVal;
            byte maskB = (byte)(gpioMask >> 8);
            byte valueB = (byte)(gpioVal >> 8);
            status = zlJadeIo_GpioChannelWrite((zlJadeIo_ChannelS*)evalHandle, maskA, valueA);
            if (status == 0u) {
                status = zlJadeIo_GpioChannelWrite((zlJadeIo_ChannelS*)((nint)evalHandle + 8), maskB, valueB);
            }
        }

        if (status != 0u) {
            wo = status;
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// Same byte split as zlJadeIo_GpioWritePins, applied to pin directions through
    /// zlJadeIo_GpioChannelDir.
    /// </summary>
    internal static unsafe int zlJadeIo_GpioDirPins(zlJadeIo_HandleS* evalHandle, ushort gpioMask, ushort gpioDir) {
        uint status;
        if (evalHandle == null) {
            status = 1u;
        }
        else {
            byte maskA = (byte)gpioMask;
            byte directionA = (byte)gpioDir;
            byte maskB = (byte)(gpioMask >> 8);
            byte directionB = (byte)(gpioDir >> 8);
            status = zlJadeIo_GpioChannelDir((zlJadeIo_ChannelS*)evalHandle, maskA, directionA);
            if (status == 0u) {
                status = zlJadeIo_GpioChannelDir((zlJadeIo_ChannelS*)((nint)evalHandle + 8), maskB, directionB);
            }
        }

        if (status != 0u) {
            wo = status;
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// Returns the status the last failing wrapper stored in wo. Successful calls never clear it,
    /// so the value only means something right after a call returned 1.
    /// </summary>
    internal static int zlJadeIo_UsbError() {
        return (int)wo;
    }

    /// <summary>
    /// Applies the wrappers' convention to a raw driver status: nonzero is saved in wo and becomes
    /// 1, and zero gives 0.
    /// </summary>
    internal static int __dev_ReturnFtdiStatus(uint ftdiStatus) {
        if (ftdiStatus != 0u) {
            wo = ftdiStatus;
            return 1;
        }

        return 0;
    }

    internal static __dev_BoardModes zlJadeIo_GetBoardMode() {
        return wm;
    }

    /// <summary>
    /// Copies a null-terminated string into _Dest using strcpy_s with a 128-byte limit and returns
    /// strcpy_s's error code. _Dest must have room for 128 bytes.
    /// </summary>
    internal static unsafe int CopyString128(a.er* _Dest, sbyte* _Source) {
        return strcpy_s((sbyte*)_Dest, 128u, _Source);
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std._Exception_ptr* ExceptionPtrAssign(std._Exception_ptr* self, std._Exception_ptr* _Rhs) {
        __ExceptionPtrCopy((void*)self, (void*)_Rhs);
        return self;
    }

    /// <summary>
    /// Placement form: it allocates nothing, ignores the size and returns _Where unchanged.
    /// </summary>
    internal static unsafe void* @new(uint __unnamed000, void* _Where) {
        return _Where;
    }

    /// <summary>
    /// The matching placement delete does nothing. The construct helpers below call it from their
    /// finally blocks when construction did not complete.
    /// </summary>
    internal static unsafe void delete(void* pointer, void* place) {}

    /// <summary>
    /// Counts are in 2-byte characters, so memmove receives _N &lt;&lt; 1 bytes; 5 characters move
    /// 10 bytes. memmove handles overlapping ranges.
    /// </summary>
    internal static unsafe char* wmemmove(char* _S1, char* _S2, uint _N) {
        return (char*)memmove((void*)_S1, (void*)_S2, _N << 1);
    }

    internal static unsafe char* WideCharMove(char* _First1, char* _First2, uint _Count) {
        return (char*)memmove((void*)_First1, (void*)_First2, _Count << 1);
    }

    internal static unsafe void WideCharAssign(char* _Left, char* _Right) {
        *(ushort*)_Left = *(ushort*)_Right;
    }

    /// <summary>
    /// Byte version: _Count bytes are moved as given.
    /// </summary>
    internal static unsafe sbyte* CharMove(sbyte* _First1, sbyte* _First2, uint _Count) {
        return (sbyte*)memmove((void*)_First1, (void*)_First2, _Count);
    }

    internal static unsafe void CharAssign(sbyte* _Left, sbyte* _Right) {
        *_Left = *_Right;
    }

    internal static unsafe void IteratorBase0Adopt(std._Iterator_base0* self, void* parent) {}

    /// <summary>
    /// Copies the parent's first word into self when a parent is given; with a null parent, self is
    /// left unchanged.
    /// </summary>
    internal static unsafe void IteratorBase12Adopt(std._Iterator_base12* self, std._Container_base12* _Parent) {
        if (_Parent != null) {
            *(int*)self = *(int*)_Parent;
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.gm* EmptyAssign(std.gm* self, std.gm* other) {
        return self;
    }

    /// <summary>
    /// These destructors pass the same pointer to ExceptionDestruct, treating each object as its
    /// exception part at the same address.
    /// </summary>
    internal static unsafe void RuntimeErrorDestruct(std.runtime_error* self) {
        ExceptionDestruct((std.exception*)self);
    }

    /// <summary>
    /// Copies the facet pointer from _Right into self and raises that facet's reference count with
    /// FacetIncref, so both objects share one facet.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.locale* LocaleCopy(std.locale* self, std.locale* _Right) {
        std.locale.facet* facet = *(std.locale.facet**)_Right;
        *(std.locale.facet**)self = facet;
        FacetIncref(facet);
        return self;
    }

    internal static unsafe void SystemErrorDestruct(std.system_error* self) {
        ExceptionDestruct((std.exception*)self);
    }

    internal static unsafe void FailureDestruct(std.ios_base.failure* self) {
        ExceptionDestruct((std.exception*)self);
    }

    /// <summary>
    /// Empty state of the 28-byte string record used throughout this class. The word at +16 is the
    /// length. The word at +20 decides where the text lives: below 16, offset 0 holds the bytes
    /// inline; at 16 or more, offset 0 points to a separate block. Construction sets +20 to 15, +16
    /// to 0 and the first byte to 0.
    /// </summary>
    internal static unsafe std.gn* StringConstruct(std.gn* self) {
        *(int*)((nint)self + 20) = 15;
        *(int*)((nint)self + 16) = 0;
        *(sbyte*)self = 0;
        return self;
    }

    /// <summary>
    /// Starts from the empty state, so StringMoveAssign's release step has nothing to free, then
    /// takes over _Right's contents.
    /// </summary>
    internal static unsafe std.gn* StringMoveConstruct(std.gn* self, std.gn* _Right) {
        *(int*)((nint)self + 20) = 15;
        *(int*)((nint)self + 16) = 0;
        *(sbyte*)self = 0;
        StringMoveAssign(self, _Right);
        return self;
    }

    /// <summary>
    /// A block is freed only when +20 is 16 or more, because smaller values mean offset 0 holds
    /// inline bytes rather than a pointer. Afterwards the record is the empty inline value again.
    /// </summary>
    internal static unsafe void StringTidy(std.gn* self) {
        if (16u <= *(uint*)((nint)self + 20)) {
            delete(*(void**)self);
        }

        *(int*)((nint)self + 20) = 15;
        *(int*)((nint)self + 16) = 0;
        *(sbyte*)self = 0;
    }

    internal static unsafe uint StringSize(std.gn* self) {
        return *(uint*)((nint)self + 16);
    }

    /// <summary>
    /// Shrinking, or keeping the same size, calls bpq with the new size and uint.MaxValue; growing
    /// passes the difference to bpp with fill 0. Example: length 10 to 4 calls bpq(4, max), and 10
    /// to 15 calls bpp(5, 0).
    /// </summary>
    internal static unsafe void StringResize(std.gn* self, uint _Newsize) {
        uint size = *(uint*)((nint)self + 16);
        if (_Newsize <= size) {
            bpq(self, _Newsize, uint.MaxValue);
        }
        else {
            bpp(self, _Newsize - size, 0);
        }
    }

    /// <summary>
    /// Wide-character form of the record: 2-byte characters, 7 at +20 for the empty inline state,
    /// and a separate block from 8 upward. It then copies all of _Right through boz, starting at
    /// position 0.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.gy* WStringCopyConstruct(std.gy* self, std.gy* _Right) {
        *(int*)((nint)self + 20) = 7;
        *(int*)((nint)self + 16) = 0;
        *(short*)self = 0;
        boz(self, _Right, 0u, uint.MaxValue);
        return self;
    }

    /// <summary>
    /// Frees the block only when +20 is 8 or more, then resets to the empty inline wide value.
    /// </summary>
    internal static unsafe void WStringTidy(std.gy* self) {
        if (8u <= *(uint*)((nint)self + 20)) {
            delete(*(void**)self);
        }

        *(int*)((nint)self + 20) = 7;
        *(int*)((nint)self + 16) = 0;
        *(short*)self = 0;
    }

    internal static unsafe uint WStringSize(std.gy* self) {
        return *(uint*)((nint)self + 16);
    }

    /// <summary>
    /// Allocates _size bytes with NewArray and stores the pointer in the first word;
    /// CharBufferDestruct later frees it with DeleteArray.
    /// </summary>
    internal static unsafe msclr.interop.details.hv* CharBufferConstruct(msclr.interop.details.hv* self, uint _size) {
        *(void**)self = NewArray(_size);
        return self;
    }

    internal static unsafe void CharBufferDestruct(msclr.interop.details.hv* self) {
        DeleteArray(*(void**)self);
    }

    internal static unsafe sbyte* CharBufferGet(msclr.interop.details.hv* self) {
        return *(sbyte**)self;
    }

    /// <summary>
    /// Hands the buffer to the caller and sets the stored pointer to null, so a later
    /// CharBufferDestruct passes null to DeleteArray instead of the returned buffer.
    /// </summary>
    internal static unsafe sbyte* CharBufferRelease(msclr.interop.details.hv* self) {
        sbyte* buffer = *(sbyte**)self;
        *(void**)self = null;
        return buffer;
    }

    /// <summary>
    /// The vector record holds three pointer words: begin at +0, end at +4 and the end of capacity
    /// at +8; all three zero means no storage. Elements are 28-byte string records, so size is (end
    /// - begin) / 28.
    /// </summary>
    internal static unsafe std.hw* VectorConstruct(std.hw* self) {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        return self;
    }

    internal static unsafe void VectorDestruct(std.hw* self) {
        VectorTidy(self);
    }

    /// <summary>
    /// The begin iterator is just the begin word.
    /// </summary>
    internal static unsafe std.hx* VectorBegin(std.hw* self, std.hx* result) {
        *(int*)result = *(int*)self;
        return result;
    }

    /// <summary>
    /// Appends a copy of _Val. If _Val points into this vector's own elements, its index is taken
    /// first and the address is rebuilt from the begin word after bpg runs (bpg is called when end
    /// equals the capacity end). The source is therefore still found even if the storage moved.
    /// </summary>
    internal static unsafe void VectorPushBack(std.hw* self, std.gn* _Val) {
        std.gn* oldLast = *(std.gn**)((nint)self + 4);
        bool isInside = (nuint)_Val < (nuint)oldLast && *(uint*)self <= (nuint)_Val;

        std.gn* source;
        if (isInside) {
            nint index = ((nint)_Val - *(int*)self) / 28;
            if ((nint)oldLast == *(int*)((nint)self + 8)) {
                bpg(self, 1u);
            }

            source = (std.gn*)(index * 28 + *(int*)self);
        }
        else {
            if ((nint)oldLast == *(int*)((nint)self + 8)) {
                bpg(self, 1u);
            }

            source = _Val;
        }

        // The new element is built in place at end, which is read again after bpg: it is set to
        // empty inline, then filled from the source by bot. end advances by 28 bytes only after
        // that finishes.
        std.gn* destination = *(std.gn**)((nint)self + 4);
        bool constructed = false;
        // If bot throws, the finally runs the no-op placement delete and the exception leaves with
        // end unchanged.
        try {
            if (destination != null) {
                *(int*)((nint)destination + 20) = 15;
                *(int*)((nint)destination + 16) = 0;
                *(sbyte*)destination = 0;
                bot(destination, source, 0u, uint.MaxValue);
            }

            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)destination, (void*)destination);
            }
        }

        *(int*)((nint)self + 4) = *(int*)((nint)self + 4) + 28;
    }

    /// <summary>
    /// Dereferencing returns the element pointer the iterator holds.
    /// </summary>
    internal static unsafe std.gn* IteratorDeref(std.hx* self) {
        return *(std.gn**)self;
    }

    /// <summary>
    /// Move assignment; assigning a record to itself does nothing. Otherwise self's own block is
    /// freed first. An inline source (+20 below 16) is copied as length + 1 bytes, terminator
    /// included. A block source has its pointer taken and its first word set to null. Length and
    /// the +20 word are then copied, and _Right is left with 0 in both.
    /// </summary>
    internal static unsafe std.gn* StringMoveAssign(std.gn* self, std.gn* _Right) {
        if ((nint)self != (nint)_Right) {
            if (16u <= *(uint*)((nint)self + 20)) {
                delete(*(void**)self);
            }

            *(int*)((nint)self + 20) = 15;
            *(int*)((nint)self + 16) = 0;
            *(sbyte*)self = 0;
            if (*(uint*)((nint)_Right + 20) < 16u) {
                memmove((void*)self, (void*)_Right, *(uint*)((nint)_Right + 16) + 1u);
            }
            else {
                *(void**)self = *(void**)_Right;
                *(void**)_Right = null;
            }

            *(int*)((nint)self + 16) = *(int*)((nint)_Right + 16);
            *(int*)((nint)self + 20) = *(int*)((nint)_Right + 20);
            *(int*)((nint)_Right + 16) = 0;
            *(int*)((nint)_Right + 20) = 0;
        }

        return self;
    }

    /// <summary>
    /// Same as the one-argument StringResize, except that growth fills with _Ch.
    /// </summary>
    internal static unsafe void StringResize(std.gn* self, uint _Newsize, sbyte _Ch) {
        uint size = *(uint*)((nint)self + 16);
        if (_Newsize <= size) {
            bpq(self, _Newsize, uint.MaxValue);
        }
        else {
            bpp(self, _Newsize - size, _Ch);
        }
    }

    /// <summary>
    /// These allocator and value-holder constructors and destructors hold no state; they return
    /// self or do nothing.
    /// </summary>
    internal static unsafe std.ih* StringValConstruct(std.ih* self, std.hy* _Al) {
        return self;
    }

    internal static unsafe void StringValDestruct(std.ih* self) {}

    internal static unsafe std.hy* CharAllocatorConstruct(std.hy* self) {
        return self;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.hy* CharAllocatorConstruct(std.hy* self, std.hy* other) {
        return self;
    }

    internal static unsafe std.ii* WStringValConstruct(std.ii* self, std.ia* _Al) {
        return self;
    }

    internal static unsafe void WStringValDestruct(std.ii* self) {}

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.ia* WCharAllocatorAssign(std.ia* self, std.ia* other) {
        return self;
    }

    /// <summary>
    /// True when _Ptr lies in [begin, end). Example: with begin 1000 and end 1084, the addresses
    /// 1000, 1028 and 1056 pass and 1084 fails.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool VectorInside(std.hw* self, std.gn* _Ptr) {
        return (nuint)_Ptr < *(uint*)((nint)self + 4) && *(uint*)self <= (nuint)_Ptr;
    }

    /// <summary>
    /// Releases all elements and the storage. OrphanAll runs first. Then each 28-byte element from
    /// begin to end has its block freed if +20 is 16 or more and is reset, and the storage at begin
    /// is deleted. All three words end as 0; an empty vector (begin 0) is only zeroed.
    /// </summary>
    internal static unsafe void VectorTidy(std.hw* self) {
        if (*(int*)self != 0) {
            OrphanAll((std._Container_base0*)self);
            std.gn* last = *(std.gn**)((nint)self + 4);
            std.gn* current = *(std.gn**)self;
            while ((nint)current != (nint)last) {
                if (16u <= *(uint*)((nint)current + 20)) {
                    delete(*(void**)current);
                }

                *(int*)((nint)current + 20) = 15;
                *(int*)((nint)current + 16) = 0;
                *(sbyte*)current = 0;
                current = (std.gn*)((nint)current + 28);
            }

            delete(*(void**)self);
        }

        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
    }

    internal static unsafe void VectorOrphanRange(std.hw* self, std.gn* first, std.gn* last) {}

    internal static unsafe std.il* VectorValConstruct(std.il* self, std.ic* _Al) {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        return self;
    }

    internal static unsafe void VectorValDestruct(std.il* self) {}

    internal static unsafe std.ic* StringAllocatorConstruct(std.ic* self) {
        return self;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.ic* StringAllocatorConstruct(std.ic* self, std.ic* other) {
        return self;
    }

    /// <summary>
    /// The iterator is a single pointer to the current element; the vector argument is not stored.
    /// Incrementing adds 28 bytes, one element.
    /// </summary>
    internal static unsafe std.hx* IteratorConstruct(std.hx* self, std.gn* _Parg, std._Container_base0* _Pvector) {
        *(std.gn**)self = _Parg;
        return self;
    }

    internal static unsafe std.hx* IteratorIncrement(std.hx* self) {
        *(int*)self = *(int*)self + 28;
        return self;
    }

    internal static unsafe std.gn* ConstIteratorDeref(std.im* self) {
        return *(std.gn**)self;
    }

    /// <summary>
    /// Both assignment helpers copy all of _Right from position 0 through bot.
    /// </summary>
    internal static unsafe std.gn* StringAssign(std.gn* self, std.gn* _Right) {
        return bot(self, _Right, 0u, uint.MaxValue);
    }

    internal static unsafe std.hy* StringGetAllocator(std.gn* self, std.hy* result) {
        return result;
    }

    internal static unsafe void CharDeallocate(std.hy* self, sbyte* _Ptr, uint __unnamed001) {
        delete((void*)_Ptr);
    }

    /// <summary>
    /// Sets the length word and writes a 0 character at that index: in the separate block when +20
    /// is 8 or more, inline otherwise. Example: _Newsize 3 puts the terminator in the fourth
    /// character.
    /// </summary>
    internal static unsafe void WStringEos(std.gy* self, uint _Newsize) {
        *(int*)((nint)self + 16) = (int)_Newsize;
        char* buffer;
        if (8u <= *(uint*)((nint)self + 20)) {
            buffer = *(char**)self;
        }
        else {
            buffer = (char*)self;
        }

        buffer[_Newsize] = '\0';
    }

    internal static unsafe void WCharDeallocate(std.ia* self, char* _Ptr, uint __unnamed001) {
        delete((void*)_Ptr);
    }

    /// <summary>
    /// Capacity and size use the same 28-byte stride; for example, 140 bytes between begin and the
    /// capacity end is 5 elements.
    /// </summary>
    internal static unsafe uint VectorCapacity(std.hw* self) {
        return (uint)((*(int*)((nint)self + 8) - *(int*)self) / 28);
    }

    internal static unsafe uint VectorSize(std.hw* self) {
        return (uint)((*(int*)((nint)self + 4) - *(int*)self) / 28);
    }

    /// <summary>
    /// The same limit bounds the growth proposal in VectorGrowTo and is returned by
    /// StringAllocatorMaxSize.
    /// </summary>
    internal static unsafe uint VectorMaxSize(std.hw* self) {
        return 153391689u;
    }

    /// <summary>
    /// Resets each element in [_First, _Last), freeing blocks where +20 is 16 or more. It neither
    /// releases the vector's storage nor moves end.
    /// </summary>
    internal static unsafe void VectorDestroy(std.hw* self, std.gn* _First, std.gn* _Last) {
        std.gn* current = _First;
        while ((nint)current != (nint)_Last) {
            if (16u <= *(uint*)((nint)current + 20)) {
                delete(*(void**)current);
            }

            *(int*)((nint)current + 20) = 15;
            *(int*)((nint)current + 16) = 0;
            *(sbyte*)current = 0;
            current = (std.gn*)((nint)current + 28);
        }
    }

    /// <summary>
    /// Proposes a new capacity: grow by half (10 becomes 15), or jump straight to _Count when that
    /// is larger (10 with _Count 20 gives 20). When adding half would exceed 153391689, the
    /// proposal becomes 0 and _Count is returned. From capacity 0 or 1, half is 0, so _Count
    /// decides.
    /// </summary>
    internal static unsafe uint VectorGrowTo(std.hw* self, uint _Count) {
        uint capacity = (uint)((*(int*)((nint)self + 8) - *(int*)self) / 28);
        uint half = capacity >> 1;
        uint grown;
        if (153391689u - half < capacity) {
            grown = 0u;
        }
        else {
            grown = half + capacity;
        }

        uint result = grown;
        if (grown < _Count) {
            result = _Count;
        }

        return result;
    }

    internal static unsafe void StringDeallocate(std.ic* self, std.gn* _Ptr, uint __unnamed001) {
        delete((void*)_Ptr);
    }

    internal static unsafe std.im* ConstIteratorConstruct(std.im* self, std.gn* _Parg, std._Container_base0* _Pvector) {
        *(std.gn**)self = _Parg;
        return self;
    }

    internal static unsafe std.im* ConstIteratorIncrement(std.im* self) {
        *(int*)self = *(int*)self + 28;
        return self;
    }

    internal static unsafe std.gn* StringAssignOperator(std.gn* self, std.gn* _Right) {
        return bot(self, _Right, 0u, uint.MaxValue);
    }

    /// <summary>
    /// Fixed maximum sizes: 2147483646 for the wide record and 4294967294 for the narrow record.
    /// The allocator limits further down are fixed values as well.
    /// </summary>
    internal static unsafe uint WStringMaxSize(std.gy* self) {
        return 2147483646u;
    }

    internal static unsafe std.gn* StringAllocate(std.ic* self, uint _Count) {
        return brg(_Count, 0);
    }

    internal static unsafe uint StringAllocatorMaxSize(std.ic* self) {
        return 153391689u;
    }

    internal static unsafe uint StringMaxSize(std.gn* self) {
        return 4294967294u;
    }

    internal static unsafe char* WCharAllocate(std.ia* self, uint _Count) {
        return brh(_Count, 0);
    }

    internal static unsafe uint WCharAllocatorMaxSize(std.ia* self) {
        return 2147483647u;
    }

    internal static unsafe uint CharAllocatorMaxSize(std.hy* self) {
        return uint.MaxValue;
    }

    internal static unsafe std.hy* ForwardAllocator(std.hy* _Arg) {
        return _Arg;
    }

    internal static unsafe std.gn* ForwardString(std.gn* _Arg) {
        return _Arg;
    }

    internal static unsafe std.gn* MoveString(std.gn* _Val) {
        return _Val;
    }

    /// <summary>
    /// The copy-construct helpers here all follow this shape. A null destination is skipped.
    /// Otherwise it is reset to empty inline and filled from the source through bot. On an
    /// exception, the finally runs the no-op placement delete and the exception propagates.
    /// </summary>
    internal static unsafe void ConstructString(std.ic* _Alval, std.gn* _Pdest, std.gn* _Src) {
        bool constructed = false;
        try {
            if (_Pdest != null) {
                *(int*)((nint)_Pdest + 20) = 15;
                *(int*)((nint)_Pdest + 16) = 0;
                *(sbyte*)_Pdest = 0;
                bot(_Pdest, _Src, 0u, uint.MaxValue);
            }

            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)_Pdest, (void*)_Pdest);
            }
        }
    }

    internal static unsafe void ConstructStringAt(std.ic* _Alval, std.gn* _Pdest, std.gn* _Src) {
        bool constructed = false;
        try {
            if (_Pdest != null) {
                *(int*)((nint)_Pdest + 20) = 15;
                *(int*)((nint)_Pdest + 16) = 0;
                *(sbyte*)_Pdest = 0;
                bot(_Pdest, _Src, 0u, uint.MaxValue);
            }

            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)_Pdest, (void*)_Pdest);
            }
        }
    }

    /// <summary>
    /// AllocatorsDiffer always answers false and AllocatorsEqual always answers true.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool AllocatorsDiffer(std.hy* _Left, std.hy* _Right) {
        return false;
    }

    /// <summary>
    /// Passes the allocator record at self+12, just after the three pointer words, on to brs.
    /// </summary>
    internal static unsafe std.gn* VectorUmove(std.hw* self, std.gn* _First, std.gn* _Last, std.gn* _Ptr) {
        return brs(_First, _Last, _Ptr, (std.ic*)((nint)self + 12), 0, default(std._Nonscalar_ptr_iterator_tag));
    }

    /// <summary>
    /// Same element reset loop as VectorDestroy; the allocator argument is ignored.
    /// </summary>
    internal static unsafe void DestroyRange(std.gn* _First, std.gn* _Last, std.ic* _Al) {
        std.gn* current = _First;
        while ((nint)current != (nint)_Last) {
            if (16u <= *(uint*)((nint)current + 20)) {
                delete(*(void**)current);
            }

            *(int*)((nint)current + 20) = 15;
            *(int*)((nint)current + 16) = 0;
            *(sbyte*)current = 0;
            current = (std.gn*)((nint)current + 28);
        }
    }

    internal static unsafe void AllocatorConstructCopy(std.ic* self, std.gn* _Ptr, std.gn* _Val) {
        bool constructed = false;
        try {
            if (_Ptr != null) {
                *(int*)((nint)_Ptr + 20) = 15;
                *(int*)((nint)_Ptr + 16) = 0;
                *(sbyte*)_Ptr = 0;
                bot(_Ptr, _Val, 0u, uint.MaxValue);
            }

            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)_Ptr, (void*)_Ptr);
            }
        }
    }

    internal static unsafe std.gn* ForwardStringRef(std.gn* _Arg) {
        return _Arg;
    }

    internal static unsafe void AllocatorConstructAt(std.ic* self, std.gn* _Ptr, std.gn* _Val) {
        bool constructed = false;
        try {
            if (_Ptr != null) {
                *(int*)((nint)_Ptr + 20) = 15;
                *(int*)((nint)_Ptr + 16) = 0;
                *(sbyte*)_Ptr = 0;
                bot(_Ptr, _Val, 0u, uint.MaxValue);
            }

            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)_Ptr, (void*)_Ptr);
            }
        }
    }

    internal static unsafe std.gn* ForwardStringArg(std.gn* _Arg) {
        return _Arg;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool AllocatorsEqual(std.hy* self, std.hy* other) {
        return true;
    }

    internal static unsafe std.gn* UninitializedMove(std.gn* _First, std.gn* _Last, std.gn* _Dest, std.ic* _Al) {
        return brs(_First, _Last, _Dest, _Al, 0, default(std._Nonscalar_ptr_iterator_tag));
    }

    /// <summary>
    /// Always returns the default non-scalar tag, whatever the pointers are.
    /// </summary>
    internal static unsafe std._Nonscalar_ptr_iterator_tag PtrCategory(std.gn* first, std.gn* second) {
        return default(std._Nonscalar_ptr_iterator_tag);
    }

    internal static unsafe void DestroyRange(std.gn* _First, std.gn* _Last, std.ic* _Al,
                                             std._Nonscalar_ptr_iterator_tag __unnamed003) {
        while ((nint)_First != (nint)_Last) {
            if (16u <= *(uint*)((nint)_First + 20)) {
                delete(*(void**)_First);
            }

            *(int*)((nint)_First + 20) = 15;
            *(int*)((nint)_First + 16) = 0;
            *(sbyte*)_First = 0;
            _First = (std.gn*)((nint)_First + 28);
        }
    }

    internal static unsafe void ConstructInPlace(std.gn* _Ptr, std.gn* _Val) {
        bool constructed = false;
        try {
            if (_Ptr != null) {
                *(int*)((nint)_Ptr + 20) = 15;
                *(int*)((nint)_Ptr + 16) = 0;
                *(sbyte*)_Ptr = 0;
                bot(_Ptr, _Val, 0u, uint.MaxValue);
            }

            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)_Ptr, (void*)_Ptr);
            }
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.gn* StringConstruct(std.gn* self, std.gn* _Right) {
        *(int*)((nint)self + 20) = 15;
        *(int*)((nint)self + 16) = 0;
        *(sbyte*)self = 0;
        bot(self, _Right, 0u, uint.MaxValue);
        return self;
    }

    /// <summary>
    /// Returns null whatever self is.
    /// </summary>
    internal static unsafe std.gn* NullString(std.gn* self) {
        return null;
    }

    /// <summary>
    /// DestroyString, AllocatorDestroy and DestroyAt each perform the StringTidy reset on a single
    /// element.
    /// </summary>
    internal static unsafe void DestroyString(std.ic* _Alval, std.gn* _Pdest) {
        if (16u <= *(uint*)((nint)_Pdest + 20)) {
            delete(*(void**)_Pdest);
        }

        *(int*)((nint)_Pdest + 20) = 15;
        *(int*)((nint)_Pdest + 16) = 0;
        *(sbyte*)_Pdest = 0;
    }

    internal static unsafe void AllocatorDestroy(std.ic* self, std.gn* _Ptr) {
        if (16u <= *(uint*)((nint)_Ptr + 20)) {
            delete(*(void**)_Ptr);
        }

        *(int*)((nint)_Ptr + 20) = 15;
        *(int*)((nint)_Ptr + 16) = 0;
        *(sbyte*)_Ptr = 0;
    }

    /// <summary>
    /// Moving variant: the destination is reset and then takes over _Src through StringMoveAssign,
    /// which leaves _Src empty.
    /// </summary>
    internal static unsafe void ConstructStringMove(std.ic* _Alval, std.gn* _Pdest, std.gn* _Src) {
        bool constructed = false;
        try {
            if (_Pdest != null) {
                *(int*)((nint)_Pdest + 20) = 15;
                *(int*)((nint)_Pdest + 16) = 0;
                *(sbyte*)_Pdest = 0;
                StringMoveAssign(_Pdest, _Src);
            }

            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)_Pdest, (void*)_Pdest);
            }
        }
    }

    internal static unsafe void DestroyAt(std.gn* _Ptr) {
        if (16u <= *(uint*)((nint)_Ptr + 20)) {
            delete(*(void**)_Ptr);
        }

        *(int*)((nint)_Ptr + 20) = 15;
        *(int*)((nint)_Ptr + 16) = 0;
        *(sbyte*)_Ptr = 0;
    }

    /// <summary>
    /// Resets self the same way StringTidy does. When bit 0 of flags is set, the record's own
    /// memory is freed too; the pointer is returned either way.
    /// </summary>
    internal static unsafe void* StringDeletingDestruct(std.gn* self, uint flags) {
        if (16u <= *(uint*)((nint)self + 20)) {
            delete(*(void**)self);
        }

        *(int*)((nint)self + 20) = 15;
        *(int*)((nint)self + 16) = 0;
        *(sbyte*)self = 0;
        if ((flags & 1u) != 0u) {
            delete((void*)self);
        }

        return (void*)self;
    }

    /// <summary>
    /// Moving form of AllocatorConstructCopy: the element takes over _Val through StringMoveAssign.
    /// </summary>
    internal static unsafe void AllocatorConstructMove(std.ic* self, std.gn* _Ptr, std.gn* _Val) {
        bool constructed = false;
        try {
            if (_Ptr != null) {
                *(int*)((nint)_Ptr + 20) = 15;
                *(int*)((nint)_Ptr + 16) = 0;
                *(sbyte*)_Ptr = 0;
                StringMoveAssign(_Ptr, _Val);
            }

            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)_Ptr, (void*)_Ptr);
            }
        }
    }

    /// <summary>
    /// Same as CopyString128, with a 64-byte limit.
    /// </summary>
    internal static unsafe int CopyString64(a.jr* _Dest, sbyte* _Source) {
        return strcpy_s((sbyte*)_Dest, 64u, _Source);
    }

    /// <summary>
    /// Fills regArray[0] through regArray[2047] with jade_regs_defaults for each address, so the
    /// buffer must hold 2048 bytes. Returns -1 for a null buffer, else 0.
    /// </summary>
    internal static unsafe int jadeRegDefaultsGet(byte* regArray) {
        int result = 0;

        if (regArray == null) {
            result = -1;
        }
        else {
            for (int address = 0; address < 2048; address++) {
                regArray[address] = jade_regs_defaults((uint)address);
            }
        }

        return result;
    }

    /// <summary>
    /// Maps between the two clock-mode enums, and the pairing is not by name: tcxoB goes with
    /// EXT_CLK, xo_lock with EXT_CLK_LOCK, tcxoA_lock with XO_LOCK and tcxoB_lock with INDPLL_LOCK.
    /// dev_MasterClockModeE_2_xa_mode_es is the exact inverse. Any unlisted value gives the target
    /// enum's zero value.
    /// </summary>
    internal static __dev_MasterClockModeE xa_mode_es_2_dev_MasterClockModeE(xa_mode_es xa_mode_e) {
        __dev_MasterClockModeE result = default;
        switch (xa_mode_e) {
        case xa_mode_es.xa_mode_e_unused:
            result = __dev_MasterClockModeE.XA_MODE_E_UNUSED;
            break;
        case xa_mode_es.xa_mode_e_xo:
            result = __dev_MasterClockModeE.XA_MODE_E_XO;
            break;
        case xa_mode_es.xa_mode_e_tcxoB:
            result = __dev_MasterClockModeE.XA_MODE_E_EXT_CLK;
            break;
        case xa_mode_es.xa_mode_e_dpll:
            result = __dev_MasterClockModeE.XA_MODE_E_INDPLL;
            break;
        case xa_mode_es.xa_mode_e_xo_lock:
            result = __dev_MasterClockModeE.XA_MODE_E_EXT_CLK_LOCK;
            break;
        case xa_mode_es.xa_mode_e_tcxoA_lock:
            result = __dev_MasterClockModeE.XA_MODE_E_XO_LOCK;
            break;
        case xa_mode_es.xa_mode_e_tcxoB_lock:
            result = __dev_MasterClockModeE.XA_MODE_E_INDPLL_LOCK;
            break;
        }

        return result;
    }

    internal static xa_mode_es dev_MasterClockModeE_2_xa_mode_es(__dev_MasterClockModeE xaMode) {
        xa_mode_es result = default;
        switch (xaMode) {
        case __dev_MasterClockModeE.XA_MODE_E_UNUSED:
            result = xa_mode_es.xa_mode_e_unused;
            break;
        case __dev_MasterClockModeE.XA_MODE_E_XO:
            result = xa_mode_es.xa_mode_e_xo;
            break;
        case __dev_MasterClockModeE.XA_MODE_E_EXT_CLK:
            result = xa_mode_es.xa_mode_e_tcxoB;
            break;
        case __dev_MasterClockModeE.XA_MODE_E_INDPLL:
            result = xa_mode_es.xa_mode_e_dpll;
            break;
        case __dev_MasterClockModeE.XA_MODE_E_INDPLL_LOCK:
            result = xa_mode_es.xa_mode_e_tcxoB_lock;
            break;
        case __dev_MasterClockModeE.XA_MODE_E_XO_LOCK:
            result = xa_mode_es.xa_mode_e_tcxoA_lock;
            break;
        case __dev_MasterClockModeE.XA_MODE_E_EXT_CLK_LOCK:
            result = xa_mode_es.xa_mode_e_xo_lock;
            break;
        }

        return result;
    }

    /// <summary>
    /// isInCustomerMode and SuperUserModeSet read and write the same flag with opposite meaning:
    /// after SuperUserModeSet(true), isInCustomerMode returns false.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool isInCustomerMode() {
        return JADE_CUSTOMER_VERSION;
    }

    internal static void SuperUserModeSet([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                                          bool isSuperuser) {
        JADE_CUSTOMER_VERSION = !isSuperuser;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool isAutoResetDutEnabled() {
        return JADE_AUTO_RESET_DUT;
    }

    internal static void AutoResetDutOnConnect([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                                               bool autoReset) {
        JADE_AUTO_RESET_DUT = autoReset;
    }

    /// <summary>
    /// The six listed parts are always valid. PART_83366 is valid only while the customer flag is
    /// false. Anything else is rejected.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool __dev_DevicePartNumberValid(__dev_DeviceIdE inPartNumber) {
        switch (inPartNumber) {
        case __dev_DeviceIdE.PART_83306:
        case __dev_DeviceIdE.PART_83326:
        case __dev_DeviceIdE.PART_83386:
        case __dev_DeviceIdE.PART_83396:
        case __dev_DeviceIdE.PART_83346:
        case __dev_DeviceIdE.PART_83356:
            break;
        default:
            if (inPartNumber != __dev_DeviceIdE.PART_83366 || JADE_CUSTOMER_VERSION) {
                return false;
            }

            break;
        }

        return true;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool __dev_DefaultsForDevMode(hal_api_s* inHalS) {
        int jadeMode = *(int*)((nint)inHalS + 20);
        bool isSet = __dev_DefaultsForDevType(inHalS);
        if (isSet) {
            *(int*)((nint)inHalS + 20) = jadeMode;
            if (jadeMode == 0) {
                *(int*)((nint)inHalS + 28) = 1;
            }
            else {
                *(int*)((nint)inHalS + 28) = 0;
            }
        }

        return isSet;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool __dev_DeviceConfigSettingsSet(hal_api_s* inHalS, DeviceKeyConfigS* config) {
        *(int*)((nint)inHalS + 12) = *(int*)((nint)config + 4);
        *(int*)((nint)inHalS + 16) = *(int*)((nint)config + 8);
        *(int*)((nint)inHalS + 20) = *(int*)((nint)config + 12);
        xa_mode_es xaMode = default;
        switch (*(int*)((nint)config + 16)) {
        case 0:
            xaMode = xa_mode_es.xa_mode_e_unused;
            break;
        case 1:
            xaMode = xa_mode_es.xa_mode_e_xo;
            break;
        case 2:
            xaMode = xa_mode_es.xa_mode_e_tcxoB;
            break;
        case 3:
            xaMode = xa_mode_es.xa_mode_e_dpll;
            break;
        case 4:
            xaMode = xa_mode_es.xa_mode_e_tcxoB_lock;
            break;
        case 5:
            xaMode = xa_mode_es.xa_mode_e_tcxoA_lock;
            break;
        case 6:
            xaMode = xa_mode_es.xa_mode_e_xo_lock;
            break;
        }

        *(int*)((nint)inHalS + 24) = (int)xaMode;
        *(int*)((nint)inHalS + 28) = *(int*)((nint)config + 20);
        *(int*)((nint)inHalS + 32) = *(int*)((nint)config + 24);
        return true;
    }

    /// <summary>
    /// Copies three words from the structure (offsets 312, 156 and 452) into the configuration at
    /// offsets 0, 8 and 12; offset 4 is left untouched.
    /// </summary>
    internal static unsafe void __dev_ConvertDpllFromHalToGui(hal_api_s* halApiS, __dev_DpllConfigS* dpllCfgS) {
        *(int*)dpllCfgS = *(int*)((nint)halApiS + 312);
        *(int*)((nint)dpllCfgS + 8) = *(int*)((nint)halApiS + 156);
        *(int*)((nint)dpllCfgS + 12) = *(int*)((nint)halApiS + 452);
    }

    /// <summary>
    /// Forwards to the six-argument overload with true as the last argument; __dev_GuiWriteReg
    /// below passes false.
    /// </summary>
    internal static unsafe void __dev_GuiReadReg(__dev_GuiParamS* __dev_GuiP, hal_api_s* halApiS, ushort regAddr, ushort numBytes, byte* regValue) {
        __dev_GuiReadReg(__dev_GuiP, halApiS, regAddr, numBytes, regValue, true);
    }

    internal static unsafe void __dev_GuiWriteReg(__dev_GuiParamS* __dev_GuiP, hal_api_s* halApiS, ushort regAddr, ushort numBytes, byte* regValue) {
        __dev_GuiWriteReg(__dev_GuiP, halApiS, regAddr, numBytes, regValue, false);
    }

    /// <summary>
    /// Selects the first item whose ComboBoxPair value equals inValue and returns its index. With
    /// no match, the selection is left alone and -1 is returned. Every item must be a ComboBoxPair,
    /// or the cast throws.
    /// </summary>
    internal static int ComboBoxUtil_SelectByValue(ComboBox inCmbBx, int inValue) {
        int result = -1;
        for (int index = 0; index < inCmbBx.Items.Count; index++) {
            if (((ComboBoxPair)inCmbBx.Items[index]).Value == inValue) {
                result = index;
                inCmbBx.SelectedIndex = index;
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// Same as ComboBoxUtil_SelectByValue, but compares the pair's Text using ordinal string
    /// equality.
    /// </summary>
    internal static int ComboBoxUtil_SelectByText(ComboBox inCmbBx, string inText) {
        int result = -1;
        for (int index = 0; index < inCmbBx.Items.Count; index++) {
            if (((ComboBoxPair)inCmbBx.Items[index]).Text == inText) {
                result = index;
                inCmbBx.SelectedIndex = index;
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// Returns null when nothing is selected.
    /// </summary>
    internal static string ComboBoxUtil_GetSelectedText(ComboBox inCmbBx) {
        if (inCmbBx.SelectedIndex == -1) {
            return null;
        }

        return ((ComboBoxPair)inCmbBx.SelectedItem).Text;
    }

    /// <summary>
    /// Returns -1 when nothing is selected, which looks the same as a selected item whose value is
    /// -1.
    /// </summary>
    internal static int ComboBoxUtil_GetSelectedValue(ComboBox inCmbBx) {
        if (inCmbBx.SelectedIndex == -1) {
            return -1;
        }

        return ((ComboBoxPair)inCmbBx.SelectedItem).Value;
    }

    /// <summary>
    /// Appends strMax strings from the native array. Each new item's value is the item count at the
    /// moment it is added, so values continue from any items already in the list. Returns strMax.
    /// </summary>
    internal static unsafe int ComboBoxUtil_AppendCharArray(ComboBox inCmbBx, sbyte** strArray, int strMax) {
        int index = 0;
        for (; index < strMax; index++) {
            inCmbBx.Items.Add(new ComboBoxPair(new string(strArray[index]), inCmbBx.Items.Count));
        }

        return index;
    }

    /// <summary>
    /// The list is cleared first, so the values become 0 through strMax - 1.
    /// </summary>
    internal static unsafe int ComboBoxUtil_LoadCharArray(ComboBox inCmbBx, sbyte** strArray, int strMax) {
        inCmbBx.Items.Clear();

        int index = 0;
        for (; index < strMax; index++) {
            inCmbBx.Items.Add(new ComboBoxPair(new string(strArray[index]), inCmbBx.Items.Count));
        }

        return index;
    }

    /// <summary>
    /// Adds only the strings whose bit is set in strMask, using the array index as the value.
    /// Example: mask 0b101 over three strings adds items 0 and 2, with values 0 and 2. More than 20
    /// strings are refused with a message box and 0 is returned; otherwise strMax is returned,
    /// whatever number was added.
    /// </summary>
    internal static unsafe int ComboBoxUtil_LoadCharArrayByMask(ComboBox inCmbBx, sbyte** strArray, int strMax, int strMask) {
        if (strMax > 20) {
            MessageBox.Show("Array too long " + strMax);
            return 0;
        }

        inCmbBx.Items.Clear();

        int index = 0;
        for (; index < strMax; index++) {
            if ((1 << index & strMask) != 0) {
                inCmbBx.Items.Add(new ComboBoxPair(new string(strArray[index]), index));
            }
        }

        return index;
    }

    /// <summary>
    /// Asks for a file name and writes a text dump: a title line, the current date and time, two
    /// separator lines, then one line for each named register among addresses 0 to 2047. With
    /// saveOnlyDiff, registers whose value equals jade_regs_defaults are left out. Returns true
    /// even when the dialog is cancelled.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool RegisterConfig_Save(hal_api_s* inHalS, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                                                    bool saveOnlyDiff) {
        SaveFileDialog saveFileDialog = new SaveFileDialog();
        saveFileDialog.Filter = "Text File (*.cfg)|*.cfg|Show All Files (*.*)|*.*";
        saveFileDialog.FileName = "Config";
        saveFileDialog.Title = "Save Configuration";
        if (saveFileDialog.ShowDialog() == DialogResult.OK && saveFileDialog.FileName != "") {
            StreamWriter streamWriter = new StreamWriter(saveFileDialog.FileName);
            streamWriter.WriteLine("Jade Register Configuration");
            DateTime now = DateTime.Now;
            streamWriter.WriteLine(now);
            streamWriter.WriteLine("+++++++++++++++++++++++");
            streamWriter.WriteLine("+++++++++++++++++++++++");
            for (int address = 0; address < 2048; address++) {
                if (jade_reg_name((uint)address) != null) {
                    uint value = get_reg(inHalS, (uint)address);
                    if (!saveOnlyDiff || value != jade_regs_defaults((uint)address)) {
                        // Line format example: address 10 with value 5 becomes "0x00A    0x05    "
                        // followed by the register name.
                        streamWriter.WriteLine("0x" + address.ToString("X3") + "    0x" + value.ToString("X2") + "    "
                                               + new string(jade_reg_name((uint)address)));
                    }
                }
            }

            streamWriter.Close();
        }

        return true;
    }

    internal static void SaveFrequencyStructures(StreamWriter pFile) {}

    /// <summary>
    /// Index 0 disables both the button and the timer, and index 1 enables only the manual button.
    /// An index n of 2 or more runs the timer every 500 * 2^(n - 2) ms: 500 ms for 2, 1000 ms for 3
    /// and 2000 ms for 4.
    /// </summary>
    internal static void FormUtil_RefreshControlsUpdate(ComboBox refreshCmbBx, Button refreshBtn, System.Windows.Forms.Timer refreshTimer) {
        int selectedIndex = refreshCmbBx.SelectedIndex;
        bool enabled = selectedIndex == 1;
        refreshBtn.Enabled = enabled;
        if (selectedIndex > 1) {
            refreshTimer.Interval = (1 << selectedIndex - 2) * 500;
            refreshTimer.Enabled = true;
            return;
        }

        refreshTimer.Enabled = false;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool FormUtil_IsOpen(Form targetForm) {
        bool isOpen = false;
        for (int index = 0; index < Application.OpenForms.Count && !isOpen; index++) {
            if (Application.OpenForms[index] == targetForm) {
                isOpen = true;
            }
        }

        return isOpen;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool FormUtil_TryActivate(Form targetForm) {
        // Activates the form only when it is open and returns whether it was; FormUtil_TryRefresh
        // does the same with Refresh.
        bool isOpen = FormUtil_IsOpen(targetForm);
        if (isOpen) {
            targetForm.Activate();
        }

        return isOpen;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool FormUtil_TryRefresh(Form targetForm) {
        bool isOpen = FormUtil_IsOpen(targetForm);
        if (isOpen) {
            targetForm.Refresh();
        }

        return isOpen;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool FormUtil_TryClose(Form targetForm) {
        if (FormUtil_IsOpen(targetForm)) {
            targetForm.Close();
        }

        return true;
    }

    /// <summary>
    /// Shows the text in a MessageForm sized to an estimated line count. A single line over 60
    /// characters counts as length / 60 + 1 lines; otherwise the count is the number of lines plus
    /// one. Each line takes font size + 6 pixels. Example: a 130-character single line at size 8.25
    /// gives 3 lines, a 48-pixel text box, the grey box at y 88 and a form 174 pixels high. Returns
    /// OK after the modal dialog closes.
    /// </summary>
    internal static DialogResult MessageError(string error, string caption) {
        Jade_C.MessageForm messageForm = new Jade_C.MessageForm();
        messageForm.txtMessage.Text = error;
        int lineCount;
        if (1 == messageForm.txtMessage.Lines.Length && messageForm.txtMessage.TextLength > 60) {
            lineCount = messageForm.txtMessage.TextLength / 60 + 1;
        }
        else {
            lineCount = messageForm.txtMessage.Lines.Length + 1;
        }

        messageForm.Text = caption;
        float lines = lineCount;
        Size size = new Size(424, (int)((messageForm.txtMessage.Font.Size + 6.0) * lines) + 6);
        messageForm.txtMessage.Size = size;
        Point location = new Point(0, (int)((messageForm.txtMessage.Font.Size + 6.0) * lines) + 46);
        messageForm.txtGreyBox.Location = location;
        Point greyBoxLocation = messageForm.txtGreyBox.Location;
        Point okayLocation = new Point(348, greyBoxLocation.Y + 18);
        messageForm.btnOkay.Location = okayLocation;
        Size formSize = new Size(454, (int)((messageForm.txtMessage.Font.Size + 6.0) * lines) + 132);
        messageForm.Size = formSize;
        messageForm.ShowDialog();
        return DialogResult.OK;
    }

    /// <summary>
    /// Both query helpers show the same ownerless Yes/No box and return the button pressed.
    /// </summary>
    internal static DialogResult MessageQuery(string question, string caption) {
        return MessageBox.Show(null, question, caption, MessageBoxButtons.YesNo);
    }

    internal static DialogResult MessageQueryYesNo(string question, string caption) {
        return MessageBox.Show(null, question, caption, MessageBoxButtons.YesNo);
    }

    /// <summary>
    /// Fills every slot of the array the caller sized with a new LineShape attached to the
    /// container.
    /// </summary>
    internal static void LineUtil_CreateConnector(LineShape[] connPath, ShapeContainer container) {
        for (int index = 0; index < connPath.Length; index++) {
            connPath[index] = new LineShape();
            connPath[index].Parent = container;
        }
    }

    /// <summary>
    /// Active lines get width 2 and are brought to the front; inactive lines get width 1 and are
    /// sent to the back. Both take the given color. Properties are only assigned when they differ,
    /// and the z-order call is only made once something has changed.
    /// </summary>
    internal static void LineUtil_ActivateConnector(LineShape[] connPath, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                                                    bool bActive, Color color) {
        bool changed = false;
        for (int index = 0; index < connPath.Length; index++) {
            if (bActive) {
                if (connPath[index].BorderWidth != 2) {
                    connPath[index].BorderWidth = 2;
                    changed = true;
                }

                if (connPath[index].BorderColor != color) {
                    connPath[index].BorderColor = color;
                    changed = true;
                }

                if (changed) {
                    connPath[index].BringToFront();
                }
            }
            else {
                if (connPath[index].BorderWidth != 1) {
                    connPath[index].BorderWidth = 1;
                    changed = true;
                }

                if (connPath[index].BorderColor != color) {
                    connPath[index].BorderColor = color;
                    changed = true;
                }

                if (changed) {
                    connPath[index].SendToBack();
                }
            }
        }
    }

    /// <summary>
    /// A null array is ignored; only lines whose visibility differs from bShow are changed.
    /// </summary>
    internal static void LineUtil_ShowConnector(LineShape[] connPath, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                                                bool bShow) {
        if (null != connPath) {
            for (int index = 0; index < connPath.Length; index++) {
                if (connPath[index].Visible != bShow) {
                    connPath[index].Visible = bShow;
                }
            }
        }
    }

    internal static void LineUtil_ColorConnector(LineShape[] connPath, Color color) {
        for (int index = 0; index < connPath.Length; index++) {
            if (connPath[index].BorderColor != color) {
                connPath[index].BorderColor = color;
            }
        }
    }

    internal static void LineUtil_ConnectorStyle(LineShape[] connPath, DashStyle lineStyle) {
        for (int index = 0; index < connPath.Length; index++) {
            if (connPath[index].BorderStyle != lineStyle) {
                connPath[index].BorderStyle = lineStyle;
            }
        }
    }

    /// <summary>
    /// True only when every line is visible, 2 pixels wide and black; an empty array gives true.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool LineUtil_IsActiveConnector(LineShape[] connPath) {
        bool isActive = true;
        for (int index = 0; index < connPath.Length; index++) {
            if (!connPath[index].Visible || connPath[index].BorderWidth != 2 ||
                connPath[index].BorderColor != Color.Black) {
                isActive = false;
                break;
            }
        }

        return isActive;
    }

    /// <summary>
    /// Returns 1 when all lines are visible, 0 when some but not all are (~(-1) is 0), and -1 when
    /// none are. An empty array returns 1.
    /// </summary>
    internal static int LineUtil_IsVisibleConnector(LineShape[] connPath) {
        int visibleCount = 0;
        for (int index = 0; index < connPath.Length; index++) {
            if (connPath[index].Visible) {
                visibleCount++;
            }
        }

        if (visibleCount == connPath.Length) {
            return 1;
        }

        int result = -1;
        if (visibleCount != 0) {
            result = ~result;
        }

        return result;
    }

    /// <summary>
    /// Both log helpers pass through to GuiLog_Main and differ only in the entry type.
    /// </summary>
    internal static unsafe void GuiLogMessage(__dev_GuiParamS* pGuiS, string msgStr, uint moduleId, ushort category) {
        GuiLog_Main(pGuiS, EventLogEntryType.Information, msgStr, moduleId, category);
    }

    internal static unsafe void GuiLogError(__dev_GuiParamS* pGuiS, string errStr, uint moduleId, ushort category) {
        GuiLog_Main(pGuiS, EventLogEntryType.Error, errStr, moduleId, category);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool DoubleTextBox_KeyPress(TextBox freqTxt, KeyPressEventArgs e) {
        bool isValid = IsDoubleChar((sbyte)e.KeyChar);
        if (isValid && e.KeyChar == '.' && freqTxt.Text.IndexOf(e.KeyChar) > -1 && freqTxt.Text != freqTxt.SelectedText) {
            isValid = false;
        }

        if (isValid) {
            freqTxt.BackColor = Color.LemonChiffon;
        }
        else {
            e.Handled = true;
        }

        return isValid;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool DoubleString_KeyPressValid(string doubleStr, KeyPressEventArgs e) {
        bool isValid = IsDoubleChar((sbyte)e.KeyChar);
        if (isValid && e.KeyChar == '.' && doubleStr.Contains(".")) {
            isValid = false;
        }

        if (!isValid) {
            e.Handled = true;
        }

        return isValid;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool DoubleObject_KeyPressValid(object sender, KeyPressEventArgs e) {
        Control control = (Control)sender;
        bool isValid = DoubleString_KeyPressValid(control.Text, e);
        if (isValid) {
            control.BackColor = Color.LemonChiffon;
        }

        if (e.KeyChar == '\r') {
            control.BackColor = SystemColors.Window;
            if (control.Text == "") {
                control.Text = ((NumericUpDown)control).Value.ToString();
            }
        }

        return isValid;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool HexTextBox_KeyPress(TextBox hexTxt, KeyPressEventArgs e) {
        bool isValid = IsHexidecimalChar((sbyte)e.KeyChar);
        if (!isValid) {
            e.Handled = true;
        }

        return isValid;
    }

    /// <summary>
    /// Parses text such as "2*3 * 5", multiplies the parts, returns the product (30) and rewrites
    /// the text in the form "2 * 3 * 5". Empty parts are skipped. A part that is not an integer, a
    /// zero product, or a product smaller than the latest part stops with a message box and returns
    /// 0. Text with no parts also returns 0, and the text is left unchanged whenever the result is
    /// not positive.
    /// </summary>
    internal static int FreqMultDivText_Scrub(TextBox freqMDTxt) {
        int product = 1;
        int component = 0;
        string text = freqMDTxt.Text;
        string scrubbed = "";
        char[] separator = "*".ToCharArray();
        string[] parts = text.Split(separator);
        for (int index = 0; index < parts.Length; index++) {
            string part = parts[index].Trim();
            if (part.Length == 0) {
                continue;
            }

            if (!int.TryParse(part, out component)) {
                MessageBox.Show("Unknown Component value");
                product = 0;
                break;
            }

            product = component * product;
            if (product < component) {
                MessageBox.Show("Multiple Overflow");
                product = 0;
                break;
            }

            if (product == 0) {
                MessageBox.Show("Component multiple == 0");
                product = 0;
                break;
            }

            if (scrubbed.Length > 0) {
                scrubbed += " * ";
            }

            scrubbed += component.ToString("D");
        }

        if (scrubbed.Length == 0) {
            product = 0;
        }
        else if (product > 0) {
            freqMDTxt.Text = scrubbed;
        }

        return product;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool integerTextBox_KeyPress(object sender, KeyPressEventArgs e) {
        TextBox textBox = (TextBox)sender;
        bool isValid = IsIntegerChar((sbyte)e.KeyChar);
        if (isValid) {
            if (e.KeyChar == '-') {
                if (textBox.SelectionStart != 0) {
                    e.Handled = true;
                }

                if (textBox.Text.IndexOf(e.KeyChar) > -1) {
                    e.Handled = true;
                }
            }
            else if (textBox.Text.IndexOf("-") > -1 && textBox.SelectionStart == 0) {
                e.Handled = true;
            }
        }
        else {
            e.Handled = true;
        }

        return isValid;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool integerTextBox_Validate(object sender, int rangeMin, int rangeMax) {
        TextBox textBox = (TextBox)sender;
        int value = -255;
        bool isValid = false;
        if (int.TryParse(textBox.Text, out value)) {
            if (value >= rangeMin && value <= rangeMax) {
                isValid = true;
                textBox.Tag = value;
            }
            else {
                MessageBox.Show("Value Out of Range ()");
            }
        }
        else {
            MessageBox.Show("Unknown Frequency value");
        }

        int tagValue = (int)textBox.Tag;
        textBox.Text = tagValue.ToString("D");

        textBox.BackColor = SystemColors.Window;
        return isValid;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool wholeNumTextBox_KeyPress(object sender, KeyPressEventArgs e) {
        _ = (TextBox)sender;
        bool isValid = IsWholeNumberChar((sbyte)e.KeyChar);
        if (!isValid) {
            e.Handled = true;
        }

        return isValid;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool wholeNumTextBox_Validate(object sender, int rangeMin, int rangeMax) {
        _ = (TextBox)sender;
        bool isValid = false;
        if (rangeMin < 0) {
            MessageBox.Show("Negative Range for Whole Number Control ()");
        }
        else {
            isValid = integerTextBox_Validate(sender, rangeMin, rangeMax);
        }

        return isValid;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool TextConvertCharToString(sbyte* inChar, string outString) {
        new string(inChar);
        return true;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool TextConvertStringToChar(string inString, sbyte* outChar) {
        System.IntPtr ansiString = Marshal.StringToHGlobalAnsi(inString);
        sbyte* source = (sbyte*)ansiString.ToPointer();
        sbyte current;
        do {
            current = *source;
            *outChar = current;
            source++;
            outChar++;
        } while (current != 0);

        Marshal.FreeHGlobal(ansiString);

        return true;
    }

    /// <summary>
    /// Shows or hides the first child control of the NumericUpDown.
    /// </summary>
    internal static void NumUtil_HideArrows(NumericUpDown numCtrl, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
                                            bool bHide) {
        byte visible = (byte)(!bHide ? 1 : 0);
        numCtrl.Controls[0].Visible = (visible != 0);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool NumUtil_ValueSet(NumericUpDown numCtrl, decimal newVal, System.ValueType failVal) {
        bool isSet = false;

        if (newVal < numCtrl.Minimum) {
            if (failVal != null && (decimal)failVal >= numCtrl.Minimum && (decimal)failVal <= numCtrl.Maximum) {
                numCtrl.Value = (decimal)failVal;
            }
            else {
                numCtrl.Value = numCtrl.Minimum;
            }
        }
        else if (newVal > numCtrl.Maximum) {
            if (failVal != null && (decimal)failVal >= numCtrl.Minimum && (decimal)failVal <= numCtrl.Maximum) {
                numCtrl.Value = (decimal)failVal;
            }
            else {
                numCtrl.Value = numCtrl.Maximum;
            }
        }
        else {
            numCtrl.Value = newVal;
            isSet = true;
        }

        return isSet;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsMultiBitField(string bfString) {
        // True when the name contains '['.
        return bfString.Contains("[");
    }

    /// <summary>
    /// Reports success without running or logging anything when SUDisableCalcChkBxIsChecked is set.
    /// Otherwise it logs the step start and its result under module id 205 and returns
    /// HalUtil_GetMessage's verdict. Null arguments count as failure.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool HalUtil_CalcExpert(__dev_GuiParamS* pGuiS, hal_api_s* initHalS) {
        string step = "CALC EXPERT";
        if (SUDisableCalcChkBxIsChecked) {
            return true;
        }

        GuiLogMessage(pGuiS, ">>> " + step, 205u, 0);

        bool isOk;
        if (pGuiS != null && initHalS != null) {
            calc_expert(initHalS);
            isOk = HalUtil_GetMessage(pGuiS, initHalS, GuiLogCategoryE.CLAC_EXPERT_CATEGORY);
        }
        else {
            isOk = false;
        }

        string outcome = isOk ? ": SUCCESS" : ": FAILED";
        GuiLogMessage(pGuiS, ">>> " + step + outcome, 205u, 0);

        return isOk;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool HalUtil_CalcHal(__dev_GuiParamS* pGuiS, hal_api_s* initHalS) {
        // Same flow as HalUtil_CalcExpert, using id 206 around calc_hal.
        string step = "CALC HAL";
        if (SUDisableCalcChkBxIsChecked) {
            return true;
        }

        GuiLogMessage(pGuiS, ">>> " + step, 206u, 0);

        bool isOk;
        if (pGuiS != null && initHalS != null) {
            calc_hal(initHalS);
            isOk = HalUtil_GetMessage(pGuiS, initHalS, GuiLogCategoryE.CLAC_HAL_CATEGORY);
        }
        else {
            isOk = false;
        }

        string outcome = isOk ? ": SUCCESS" : ": FAILED";
        GuiLogMessage(pGuiS, ">>> " + step + outcome, 206u, 0);

        return isOk;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool HalUtil_BuildReg(__dev_GuiParamS* pGuiS, hal_api_s* initHalS) {
        if (SUDisableCalcChkBxIsChecked) {
            return true;
        }

        bool isOk;
        if (pGuiS != null && initHalS != null) {
            build_regs(initHalS);
            isOk = HalUtil_GetMessage(pGuiS, initHalS, GuiLogCategoryE.BUILD_REG_CATEGORY);
        }
        else {
            isOk = false;
        }

        return isOk;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool HalUtil_GetMessage(__dev_GuiParamS* pGuiS, hal_api_s* initHalS, GuiLogCategoryE categoryId) {
        bool isOk = true;
        if (pGuiS == null || initHalS == null) {
            isOk = false;
        }
        else {
            sbyte* message;
            while ((message = get_msg(initHalS)) != null) {
                string text = new string(message);
                if (text.Contains("ERROR")) {
                    MessageError(text, "Configuration Error");
                    GuiLogError(pGuiS, text, (uint)categoryId, 0);
                    isOk = false;
                    break;
                }

                GuiLogMessage(pGuiS, text, (uint)categoryId, 0);
            }
        }

        return isOk;
    }

    /// <summary>
    /// Reads a 40-bit value from registers 1056 to 1060, least significant byte first. It reports
    /// the offset in ppm from the 64-bit nominal at offset 832 as value * 10^6 / nominal - 10^6.
    /// Example: a value 1.00001 times the nominal gives +10 ppm. A zero nominal gives 0 ppm. Null
    /// arguments return uint.MaxValue, with the output zeroed if it exists; otherwise 0 is
    /// returned.
    /// </summary>
    internal static unsafe uint __dev_NcoOffsetGet(__dev_GuiParamS* __dev_GuiP, hal_api_s* halApiS, double* ncoOffsetPpm) {
        ulong ncoValue = 0UL;
        uint result = 0U;
        if (halApiS != null && ncoOffsetPpm != null) {
            uint byteIndex = 0u;
            uint shift = 0u;
            do {
                ncoValue |= (ulong)get_reg(halApiS, byteIndex + 1056u) << (int)shift;
                byteIndex += 1u;
                shift += 8u;
            } while (shift < 40u);

            ulong nominal = (ulong)(*(long*)((nint)halApiS + 832));
            if (nominal != 0UL) {
                *ncoOffsetPpm = (double)(ncoValue * 1000000UL) / (double)nominal - 1000000.0;
            }
            else {
                *ncoOffsetPpm = 0.0;
            }
        }
        else {
            result = uint.MaxValue;
            if (ncoOffsetPpm != null) {
                *ncoOffsetPpm = 0.0;
            }
        }

        return result;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsDllMainReasonSet() {
        return __native_dllmain_reason != uint.MaxValue;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsProcessAttach() {
        // Reason codes 1 and 0 are the Windows process attach and detach notifications.
        return __native_dllmain_reason == 1u;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsProcessDetach() {
        return __native_dllmain_reason == 0u;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsVcclritReasonSet() {
        return __native_vcclrit_reason != uint.MaxValue;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsSafeToInitialize() {
        if (__native_dllmain_reason == uint.MaxValue) {
            return true;
        }

        if (__native_vcclrit_reason != uint.MaxValue) {
            return true;
        }

        return __native_dllmain_reason != 1u && __native_dllmain_reason != 0u;
    }

    /// <summary>
    /// Throws a ModuleLoadExceptionHandlerException that carries both the primary and the nested
    /// exception; Cleanup calls it when its own teardown throws.
    /// </summary>
    internal static void ThrowNestedModuleLoadException(System.Exception innerException, System.Exception nestedException) {
        throw new b.ModuleLoadExceptionHandlerException(
            "A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n",
            innerException, nestedException);
    }

    internal static void ThrowModuleLoadException(string errorMessage) {
        throw new b.ModuleLoadException(errorMessage);
    }

    internal static void ThrowModuleLoadException(string errorMessage, System.Exception innerException) {
        throw new b.ModuleLoadException(errorMessage, innerException);
    }

    internal static void RegisterModuleUninitializer(EventHandler handler) {
        b.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
    }

    /// <summary>
    /// Builds a Guid from the native 16-byte layout, read in order: a 32-bit field, two 16-bit
    /// fields and eight single bytes.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe System.Guid FromGUID(_GUID* guid) {
        return new System.Guid((uint)(*(int*)guid), *(ushort*)((nint)guid + 4), *(ushort*)((nint)guid + 6),
                               *(byte*)((nint)guid + 8), *(byte*)((nint)guid + 9), *(byte*)((nint)guid + 10),
                               *(byte*)((nint)guid + 11), *(byte*)((nint)guid + 12), *(byte*)((nint)guid + 13),
                               *(byte*)((nint)guid + 14), *(byte*)((nint)guid + 15));
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe int DoNothing(void* cookie) {
        GC.KeepAlive(int.MaxValue);
        return 0;
    }

    [System.Security.SecuritySafeCritical]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool NeedsInitialization() {
        return (bsm() && !bma) ||
               (bsn() && !bmc && __native_startup_state == __enative_startup_state.__uninitialized);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool HasInitializedNative() {
        return bmb;
    }

    /// <summary>
    /// Each Reset method puts one flag back to its starting value: 0, false or Uninitialized.
    /// </summary>
    internal static void ResetInitialized() {
        Initialized = 0;
    }

    internal static void ResetUninitialized() {
        Uninitialized = 0;
    }

    internal static void ResetIsDefaultDomain() {
        IsDefaultDomain = false;
    }

    internal static void ResetInitializedPerProcess() {
        InitializedPerProcess = b.Progress.State.Uninitialized;
    }

    internal static void ResetInitializedNative() {
        InitializedNative = b.Progress.State.Uninitialized;
    }

    internal static void ResetInitializedPerAppDomain() {
        InitializedPerAppDomain = b.Progress.State.Uninitialized;
    }

    internal static void ResetInitializedVtables() {
        InitializedVtables = b.Progress.State.Uninitialized;
    }

    [System.Security.SecurityCritical]
    internal static unsafe void InitializeDefaultAppDomain(b.LanguageSupport* self) {
        GcRootAssign((rc*)self, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        bsq();
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void InitializeUninitializer(b.LanguageSupport* self) {
        GcRootAssign((rc*)self, "The C++ module failed to load during registration for the unload events.\n");
        EventHandler handler = new EventHandler(DomainUnload);
        b.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
    }

    [System.Security.SecurityCritical]
    internal static void CallAppExitCallback() {
        _app_exit_callback();
    }

    [System.Security.SecurityCritical]
    internal static unsafe int NativeExitCallback(void* cookie) {
        _exit_callback();
        bma = false;
        if (bml) {
            _cexit();
            __native_startup_state = __enative_startup_state.__uninitialized;
            bml = false;
        }

        bmc = false;
        return 0;
    }

    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Runtime.ConstrainedExecution.PrePrepareMethod]
    [System.Security.SecurityCritical]
    internal static void DomainUnload(object source, System.EventArgs arguments) {
        if (Initialized != 0 && System.Threading.Interlocked.Exchange(ref Uninitialized, 1) == 0) {
            bool isLast = System.Threading.Interlocked.Decrement(ref bmd) == 0;
            _app_exit_callback();
            if (isLast) {
                bth();
            }
        }
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    internal static unsafe void Cleanup(b.LanguageSupport* self, System.Exception innerException) {
        try {
            bool isLast = System.Threading.Interlocked.Decrement(ref bmd) == 0;
            CallAppExitCallback();
            if (isLast) {
                bth();
            }
        }
        catch (System.Exception nestedException) {
            ThrowNestedModuleLoadException(innerException, nestedException);
        }
    }

    [System.Security.SecurityCritical]
    internal static unsafe b.LanguageSupport* LanguageSupportConstruct(b.LanguageSupport* self) {
        GcRootConstruct((rc*)self);
        return self;
    }

    [System.Security.SecurityCritical]
    internal static unsafe void LanguageSupportDestruct(b.LanguageSupport* self) {
        GcRootDestruct((rc*)self);
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Security.SecurityCritical]
    internal static unsafe void Initialize(b.LanguageSupport* self) {
        bool countIncremented = false;
        System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
        try {
            GcRootAssign((rc*)self, "The C++ module failed to load.\n");
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try {
            }
            finally {
                System.Threading.Interlocked.Increment(ref bmd);
                countIncremented = true;
            }

            bte(self);
        }
        catch (System.Exception exception) {
            if (countIncremented) {
                Cleanup(self, exception);
            }

            throw new b.ModuleLoadException(GcRootGet((rc*)self), exception);
        }
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static unsafe rc* GcRootConstruct(rc* self) {
        *(void**)self = ((System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null)).ToPointer();
        return self;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void GcRootDestruct(rc* self) {
        // Frees the handle and sets the word to null; the record cannot be assigned or read again
        // until it is constructed anew.
        var handle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(void**)self);
        handle.Free();
        *(void**)self = null;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe rc* GcRootAssign(rc* self, string t) {
        var handle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(void**)self);
        handle.Target = t;
        return self;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe string GcRootGet(rc* self) {
        var handle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(void**)self);
        return (string)handle.Target;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe System.ValueType GetLockHandle() {
        // Returns the GCHandle rebuilt from _lock as a boxed value, or null when _lock is null.
        if (_lock != null) {
            System.IntPtr handlePointer = new System.IntPtr(_lock);
            return System.Runtime.InteropServices.GCHandle.FromIntPtr(handlePointer);
        }

        return null;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void SetLockObject(object value) {
        _lock = null;
        btu(value);
    }

    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsLockInitialized() {
        return btv() != null;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void AddLockRef() {
        // The first reference creates the lock object through btu and resets the count to 0; each
        // call then adds one. Example: two InitializeLock calls leave _ref_count at 2, and btw
        // runs on the second release.
        if (!IsLockInitialized()) {
            _lock = null;
            btu(new object());
            _ref_count = 0;
        }

        _ref_count++;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static void RemoveLockRef() {
        // Drops one reference and calls btw when the count reaches 0; ReleaseLockRef below does
        // the same.
        _ref_count--;
        if (_ref_count == 0) {
            btw();
        }
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static void AcquireLock() {
        // Acquire and release use Monitor on the object btv returns, so every acquire must be
        // paired with a release.
        System.Threading.Monitor.Enter(btv());
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static void ReleaseLock() {
        System.Threading.Monitor.Exit(btv());
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool TryAcquireLock() {
        // Enters the monitor only when the lock exists and reports whether it did; TryReleaseLock
        // likewise exits only in that case.
        bool result = false;
        if (IsLockInitialized()) {
            System.Threading.Monitor.Enter(btv());
            result = true;
        }

        return result;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool TryReleaseLock() {
        bool result = false;
        if (IsLockInitialized()) {
            System.Threading.Monitor.Exit(btv());
            result = true;
        }

        return result;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool InitializeLock() {
        // Adds a reference, which creates the lock on first use, then reports whether btv now
        // returns an object.
        AddLockRef();
        return IsLockInitialized();
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static void ReleaseLockRef() {
        _ref_count--;
        if (_ref_count == 0) {
            btw();
        }
    }

    [System.Security.SecurityCritical]
    internal static unsafe int _atexit_helper(delegate*<void> func, uint* __pexit_list_size, delegate*<void>** __ponexitend_e, delegate*<void>** __ponexitbegin_e) {
        // Appends func to an encoded exit list and returns 0. It returns -1 for a null func, when
        // no lock exists, or when memory runs out. Entries are 4 bytes, so the list is full when
        // size - 1 < used bytes / 4.
        if (func == null) {
            return -1;
        }

        delegate*<void> registered = null;
        if (TryAcquireLock()) {
            try {
                try {
                    delegate*<void>* begin = (delegate*<void>*)DecodePointer(*__ponexitbegin_e);
                    delegate*<void>* end = (delegate*<void>*)DecodePointer(*__ponexitend_e);
                    int usedBytes = (int)((nint)end - (nint)begin);
                    // Growth adds min(size * 4, 2048) bytes and min(size, 512) slots. Example: 32
                    // slots (128 bytes) grow to 64 slots (256 bytes), and 600 slots (2400 bytes)
                    // grow by 2048 bytes to 1112 slots.
                    if (*__pexit_list_size - 1u < (uint)usedBytes >> 2) {
                        try {
                            uint sizeBytes = *__pexit_list_size * 4u;
                            uint growBytes;
                            if (sizeBytes < 2048u) {
                                growBytes = sizeBytes;
                            }
                            else {
                                growBytes = 2048u;
                            }

                            System.IntPtr newBlock = Marshal.ReAllocHGlobal(new System.IntPtr(begin), new System.IntPtr((int)(sizeBytes + growBytes)));
                            // end is rebuilt from the new base plus the used byte count, because
                            // the reallocated block may have moved.
                            end = (delegate*<void>*)((nint)newBlock.ToPointer() + usedBytes);
                            begin = (delegate*<void>*)newBlock.ToPointer();
                            uint count = *__pexit_list_size;
                            uint growCount;
                            if (512u < count) {
                                growCount = 512u;
                            }
                            else {
                                growCount = count;
                            }

                            *__pexit_list_size = count + growCount;
                        }
                        catch (System.OutOfMemoryException) {
                            // If the large growth fails, the block grows by only 4 slots (16
                            // bytes). If that also fails, the outer catch leaves the stored list
                            // unchanged and -1 is returned.
                            System.IntPtr newBlock = Marshal.ReAllocHGlobal(new System.IntPtr(begin), new System.IntPtr((int)(*__pexit_list_size * 4u + 16u)));
                            end = (delegate*<void>*)((nint)newBlock.ToPointer() - (nint)begin + (nint)end);
                            begin = (delegate*<void>*)newBlock.ToPointer();
                            *__pexit_list_size = *__pexit_list_size + 4u;
                        }
                    }

                    *end = func;
                    // func is stored at end, end advances 4 bytes, and both ends are re-encoded
                    // before being written back. The finally releases the lock in every case.
                    end = (delegate*<void>*)((nint)end + 4);
                    registered = func;
                    *__ponexitbegin_e = (delegate*<void>*)EncodePointer(begin);
                    *__ponexitend_e = (delegate*<void>*)EncodePointer(end);
                }
                catch (System.OutOfMemoryException) {
                }
            }
            finally {
                TryReleaseLock();
            }

            if (registered != null) {
                return 0;
            }
        }

        return -1;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe int _initatexit_m() {
        // Creates the list as a 128-byte block of 32 four-byte slots. The same encoded start goes
        // into both bmq and bmr, and 32 into bmp. Returns 1 on success, or 0 when the lock cannot
        // be set up.
        int result = 0;
        if (InitializeLock()) {
            System.IntPtr block = Marshal.AllocHGlobal(128);
            bmq = (delegate*<void>*)EncodePointer(block.ToPointer());
            bmr = bmq;
            bmp = 32u;
            result = 1;
        }

        return result;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe int _initatexit_app_domain() {
        // Same setup for the domain list fields. It returns 1 even when the lock could not be
        // initialised, and in that case the fields are left unchanged.
        if (InitializeLock()) {
            System.IntPtr block = Marshal.AllocHGlobal(128);
            __onexitbegin_app_domain = (delegate*<void>*)EncodePointer(block.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32u;
        }

        return 1;
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static System.ModuleHandle ThisModuleHandle() {
        return typeof(b.ThisModule).Module.ModuleHandle;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe delegate*<void*> ResolveMethod(delegate*<void*> methodToken) {
        System.ModuleHandle moduleHandle = ThisModuleHandle();
        System.RuntimeMethodHandle handle = moduleHandle.ResolveMethodHandle((int)(nint)methodToken);
        System.IntPtr functionPointer = handle.GetFunctionPointer();
        return (delegate*<void*>)functionPointer.ToPointer();
    }
}
