// The C++ runtime pieces that Module1.cs declares or touches: the smallest types, fields and
// extern functions that let it compile. None of them serves a job, and none of it is run.

internal partial class Module1 {
    /// <summary>
    /// None of the six has an initializer, so each starts at its type's default: false for the bool
    /// fields and 0 for bmd and bmp.
    /// </summary>
    internal static bool bma;
    internal static bool bmb;
    internal static bool bmc;
    internal static int bmd;
    internal static bool bml;
    internal static uint bmp;
    /// <summary>
    /// Each of bmq and bmr points to a slot that holds a function pointer taking no argument and
    /// returning nothing; as static fields with no initializer they start null.
    /// </summary>
    internal static unsafe delegate*<void>* bmq;
    internal static unsafe delegate*<void>* bmr;
    /// <summary>
    /// This field and the next start at uint.MaxValue, 4294967295, instead of the zero default, so
    /// any value stored later, zero included, differs from the starting one.
    /// </summary>
    internal static uint __native_dllmain_reason = uint.MaxValue;
    internal static uint __native_vcclrit_reason = uint.MaxValue;
    /// <summary>
    /// There is no initializer, so this starts at the enum's default value.
    /// </summary>
    internal static __enative_startup_state __native_startup_state;

    /// <summary>
    /// MethodImplOptions.Unmanaged marks the body as native code rather than IL. PreserveSig keeps
    /// the return value as declared instead of turning a failing HRESULT into an exception. Every
    /// extern method of Module1 here carries both attributes and has no managed body.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.gn* bot(std.gn* p0, std.gn* p1, uint p2, uint p3);

    /// <summary>
    /// This has the same shape as bot, with std.gy in place of std.gn for both pointer parameters
    /// and the result.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.gy* boz(std.gy* p0, std.gy* p1, uint p2, uint p3);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void bpg(std.hw* p0, uint p1);

    /// <summary>
    /// Like bot, bpq and brs, this takes a std.gn* as its first parameter and returns a std.gn*.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.gn* bpp(std.gn* p0, uint p1, sbyte p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.gn* bpq(std.gn* p0, uint p1, uint p2);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.gn* brg(uint p0, int p1);

    /// <summary>
    /// This takes the same parameters as brg but returns char*, which in C# points to 16-bit UTF-16
    /// code units rather than bytes.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe char* brh(uint p0, int p1);

    /// <summary>
    /// The last parameter is an empty struct passed by value, so it carries no data and adds only
    /// its type to the signature.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.gn* brs(std.gn* p0, std.gn* p1, std.gn* p2, std.ic* p3, int p4, std._Nonscalar_ptr_iterator_tag p5);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe bool bsm();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe bool bsn();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void bsq();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void bte(b.LanguageSupport* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void bth();

    /// <summary>
    /// btu takes any managed object and btv returns one, so these two pass object references rather
    /// than pointers.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void btu(object p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe object btv();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void btw();

    /// <summary>
    /// This and _exit_callback take no argument and return nothing, so any effect they have comes
    /// only from the native code behind them.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void _app_exit_callback();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void _exit_callback();
}

namespace std {
    /// <summary>
    /// Every empty struct in this namespace is an unmanaged type of size 1 byte in C#. Pointers to
    /// it, such as std.gn*, therefore compile, but there are no fields to reach through them.
    /// </summary>
    internal struct _Container_base0 {}
    internal struct _Container_base12 {}
    internal struct _Iterator_base0 {}
    internal struct _Iterator_base12 {}
    internal struct _Exception_ptr {}
    internal struct _Nonscalar_ptr_iterator_tag {}
    internal struct exception {}
    internal struct runtime_error {}
    internal struct system_error {}
    internal struct gm {}
    internal struct gn {}
    internal struct gy {}
    internal struct hw {}
    internal struct hx {}
    internal struct hy {}
    internal struct ia {}
    internal struct ic {}
    internal struct ih {}
    internal struct ii {}
    internal struct il {}
    internal struct im {}
    /// <summary>
    /// facet is nested, so code names it std.locale.facet, and ios_base.failure below is nested the
    /// same way.
    /// </summary>
    internal struct locale {
        internal struct facet {}
    }
    internal struct ios_base {
        internal struct failure {}
    }
}

namespace a {
    /// <summary>
    /// These are empty like the std structs, so each is 1 byte and can serve only as a pointer or
    /// parameter type.
    /// </summary>
    internal struct aw {}
    internal struct er {}
    internal struct jr {}
}

namespace b {
    internal struct LanguageSupport {}
    internal class ThisModule {}
    /// <summary>
    /// The members of State take 0, 1 and 2 in order, so a State that was never set reads as
    /// Uninitialized.
    /// </summary>
    internal static class Progress {
        internal enum State { Uninitialized, Started, Completed }
    }
    /// <summary>
    /// Both constructors hand their arguments straight to System.Exception, so Message and
    /// InnerException hold them.
    /// </summary>
    internal class ModuleLoadException : System.Exception {
        internal ModuleLoadException(string message) : base(message) {}
        internal ModuleLoadException(string message, System.Exception inner) : base(message, inner) {}
    }
    /// <summary>
    /// This derives from ModuleLoadException, so a catch of ModuleLoadException also catches it.
    /// </summary>
    internal class ModuleLoadExceptionHandlerException : ModuleLoadException {
        internal ModuleLoadExceptionHandlerException(string message, System.Exception inner, System.Exception nested)
            : base(message, inner) {}
    }
    internal static class ModuleUninitializer {
        internal static class _ModuleUninitializer {
            /// <summary>
            /// This takes a System.EventHandler, so any method of the shape (object sender,
            /// EventArgs e) can be passed as the handler.
            /// </summary>
            internal static extern void AddHandler(System.EventHandler handler);
        }
    }
}

namespace msclr.interop.details {
    /// <summary>
    /// This is an empty struct of 1 byte, like those in std.
    /// </summary>
    internal struct hv {}
}

/// <summary>
/// As in std, these structs are empty, 1 byte each, and can serve only as types for pointers and
/// parameters.
/// </summary>
internal struct rc {}
internal struct tm {}
internal struct _iobuf {}
internal struct _s__ThrowInfo {}
internal struct _EXCEPTION_POINTERS {}
internal struct _GUID {}
internal struct get_seq_s {}
/// <summary>
/// This declares no members, so its default 0 has no name, though any int value can still be cast
/// to it; oc_solver_param_sel_es below is the same.
/// </summary>
internal enum get_seq_mode_es {}
/// <summary>
/// The members take 0, 1 and 2 in declaration order, so the default 0 is __uninitialized, which is
/// where __native_startup_state starts.
/// </summary>
internal enum __enative_startup_state { __uninitialized, __initializing, __initialized }
internal enum oc_solver_param_sel_es {}
