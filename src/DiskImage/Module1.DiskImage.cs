/*
 * Runs the load and unload bookkeeping for a module that mixes managed code with native entry
 * points, and adds a few small helpers for disk image objects. Initialize stores a failure message
 * in a GCHandle slot inside the LanguageSupport object and counts the module in the shared counter
 * ba. If anything throws, it undoes that count through CleanupAfterFailure and rethrows as a
 * module load exception. DomainUnload later runs the exit callback at most once per initialized
 * module. A reference-counted lock from AddLockRef must be obtained before _initatexit_m or
 * _initatexit_app_domain allocates an exit list. The other members import C runtime and Win32
 * functions, write to the Windows event log, and read or update disk counter and shared-utility
 * objects at fixed byte offsets.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Security;
using System.Threading;
using System.Runtime.ConstrainedExecution;
using b;

using System.Runtime.CompilerServices;


internal partial class Module1
{
    /// <summary>
    /// Set to 1 by the first DomainUnload call through Interlocked.Exchange, so any later unload
    /// event sees 1 and does nothing; ResetDomainUnloadStarted puts it back to 0.
    /// FixedAddressValueType keeps each of these static value-type fields at one fixed address for
    /// its lifetime, so native code can hold pointers to them.
    /// </summary>
    [FixedAddressValueType]
    internal static int domainUnloadStarted;

    /// <summary>
    /// Progress marker that only ResetVtableInitState touches here, returning it to Uninitialized.
    /// </summary>
    [FixedAddressValueType]
    internal static Progress.State vtableInitState;

    /// <summary>
    /// Cleared by ResetModuleEntered; no other member shown here reads or sets it.
    /// </summary>
    [FixedAddressValueType]
    internal static bool moduleEntered;

    [FixedAddressValueType]
    internal static Progress.State nativeInitState;

    /// <summary>
    /// Nonzero is the precondition DomainUnload checks before it does any exit work, so a module
    /// that never set it skips unload cleanup entirely.
    /// </summary>
    [FixedAddressValueType]
    internal static int initialized;

    [FixedAddressValueType]
    internal static Progress.State perProcessInitState;

    [FixedAddressValueType]
    internal static Progress.State perAppDomainInitState;

    /// <summary>
    /// Capacity of the app-domain exit list; _initatexit_app_domain sets it to 32 for a 128-byte
    /// buffer, which is four bytes per slot.
    /// </summary>
    [FixedAddressValueType]
    internal static uint __exit_list_size_app_domain;

    /// <summary>
    /// Both pointers hold the value returned by _encode_pointer, not the raw buffer address, and
    /// begin equals end right after allocation, which marks an empty list.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitbegin_app_domain;

    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitend_app_domain;

    /// <summary>
    /// Either null, meaning no lock exists yet, or the value of a GCHandle; GetLockHandle converts
    /// it back with GCHandle.FromIntPtr.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe void* lockHandle;

    /// <summary>
    /// Number of outstanding AddLockRef calls. When ReleaseLockRef brings it to 0, fe is called.
    /// </summary>
    [FixedAddressValueType]
    internal static int lockCount;

    /// <summary>
    /// Methods marked Unmanaged with no DllImport have no managed body and are bound to native code
    /// at load time.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* _getFiberPtrId();

    [DllImport("msvcrt.dll", SetLastError=true, CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void _amsg_exit(int code);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void __security_init_cookie();

    [DllImport("KERNEL32.dll", SetLastError=true, CallingConvention=global::System.Runtime.InteropServices.CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void Sleep(uint milliseconds);

    [DllImport("", SetLastError=true, CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void ThrowModuleLoadException(string message, Exception innerException);

    [DllImport("", SetLastError=true, CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void ThrowModuleLoadException(string message);

    [DllImport("", SetLastError=true, CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void gl();

    [DllImport("", SetLastError=true, CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void ThrowNestedModuleLoadException(Exception previousException, Exception nestedException);

    [DllImport("", SetLastError=true, CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void RegisterModuleUninitializer(EventHandler handler);

    [DllImport("", SetLastError=true, CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void _cexit();

    [DllImport("msvcrt.dll", SetLastError=true, CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void terminate();

    [DllImport("", SetLastError=true, CallingConvention=global::System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void gp(std.k* pThis);

    [DllImport("", SetLastError=true, CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* @new(uint size);

    [DllImport("", SetLastError=true, CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void delete(void* pointer);

    [DllImport("", SetLastError=true, CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void gq(void* pointer);

    [DllImport("", SetLastError=true, CallingConvention=global::System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe std.exception* gr(std.exception* pThis, std.exception* other);

    [DllImport("", SetLastError=true, CallingConvention=global::System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void gs(std.exception* pThis);

    [DllImport("", SetLastError=true, CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* _encode_pointer(void* ptr);

    [DllImport("", SetLastError=true, CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* _decode_pointer(void* ptr);

    [DllImport("", SetLastError=true, CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* _encoded_null();

    [DllImport("", SetLastError=true, CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* exceptionPointers);

    [DllImport("", SetLastError=true, CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int _purecall();

    [DllImport("KERNEL32.dll", SetLastError=true, CallingConvention=global::System.Runtime.InteropServices.CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void LeaveCriticalSection(_RTL_CRITICAL_SECTION* lpCriticalSection);

    [DllImport("KERNEL32.dll", SetLastError=true, CallingConvention=global::System.Runtime.InteropServices.CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void EnterCriticalSection(_RTL_CRITICAL_SECTION* lpCriticalSection);

    [DllImport("KERNEL32.dll", SetLastError=true, CallingConvention=global::System.Runtime.InteropServices.CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void DeleteCriticalSection(_RTL_CRITICAL_SECTION* lpCriticalSection);

    [DllImport("KERNEL32.dll", SetLastError=true, CallingConvention=global::System.Runtime.InteropServices.CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void InitializeCriticalSection(_RTL_CRITICAL_SECTION* lpCriticalSection);

    /// <summary>
    /// Takes a handle, a byte buffer and a size, and returns an int status; writeall_win32 and
    /// readline share this shape.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int readall_win32(void* handle, sbyte* buffer, uint size);

    [DllImport("msvcrt.dll", SetLastError=true, CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe uint strtoul(sbyte* _Str, sbyte** _EndPtr, int _Radix);

    [DllImport("", SetLastError=true, CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe ulong _strtoui64(sbyte* nptr, sbyte** endptr, int @base);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void gt(Usdi.DiskImageList* image_list, Usdi.DiskImage* img);

    [DllImport("msvcrt.dll", SetLastError=true, CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int strtol(sbyte* _Str, sbyte** _EndPtr, int _Radix);

    [DllImport("msvcrt.dll", SetLastError=true, CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int strncmp(sbyte* _Str1, sbyte* _Str2, uint _MaxCount);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int readline(void* handle, sbyte* buffer, uint size);

    [DllImport("KERNEL32.dll", SetLastError=true, CallingConvention=global::System.Runtime.InteropServices.CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* CreateFileA(sbyte* lpFileName, uint dwDesiredAccess, uint dwShareMode, _SECURITY_ATTRIBUTES* lpSecurityAttributes, uint dwCreationDisposition, uint dwFlagsAndAttributes, void* hTemplateFile);

    [DllImport("msvcrt.dll", SetLastError=true, CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe sbyte* gu(sbyte* _Str, int _Ch);

    [DllImport("KERNEL32.dll", SetLastError=true, CallingConvention=global::System.Runtime.InteropServices.CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int WideCharToMultiByte(uint CodePage, uint dwFlags, char* lpWideCharStr, int cchWideChar, sbyte* lpMultiByteStr, int cbMultiByte, sbyte* lpDefaultChar, int* lpUsedDefaultChar);

    [DllImport("msvcrt.dll", SetLastError=true, CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* malloc(uint _Size);

    [DllImport("KERNEL32.dll", SetLastError=true, CallingConvention=global::System.Runtime.InteropServices.CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int CloseHandle(void* hObject);

    [DllImport("KERNEL32.dll", SetLastError=true, CallingConvention=global::System.Runtime.InteropServices.CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int DisconnectNamedPipe(void* hNamedPipe);

    [DllImport("KERNEL32.dll", SetLastError=true, CallingConvention=global::System.Runtime.InteropServices.CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int FlushFileBuffers(void* hFile);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int writeall_win32(void* handle, sbyte* buffer, uint size);

    [DllImport("msvcrt.dll", SetLastError=true, CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* memset(void* _Dst, int _Val, uint _Size);

    [DllImport("msvcrt.dll", SetLastError=true, CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe uint strlen(sbyte* _Str);

    [DllImport("msvcrt.dll", SetLastError=true, CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe uint wcslen(char* _Str);

    [DllImport("msvcrt.dll", SetLastError=true, CallingConvention=global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void free(void* _Memory);

    /// <summary>
    /// Decides whether managed code may run at this moment, judged from the native DllMain and
    /// vcclrit reason codes, where 0xffffffff means "not inside that call".
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsSafeForManagedCode()
    {
        bool inDllMain;
        // Outside DllMain entirely, managed code is allowed right away.
        if (Module1.__native_dllmain_reason == 0xffffffff)
        {
            inDllMain = false;
        }
        else
        {
            inDllMain = true;
        }
        if (inDllMain == false)
        {
            return true;
        }
        bool inVcclrit;
        // Inside DllMain, being inside the vcclrit path as well is still treated as allowed.
        if (Module1.__native_vcclrit_reason == 0xffffffff)
        {
            inVcclrit = false;
        }
        else
        {
            inVcclrit = true;
        }
        if (inVcclrit != false)
        {
            return true;
        }
        bool notAttachOrDetach;
        // Otherwise the answer depends on the DllMain reason: reason 1 or 0 gives false, and any
        // other reason, such as 2, gives true.
        if (!((Module1.__native_dllmain_reason == 1u) == true) && !((Module1.__native_dllmain_reason == 0u) == true))
        {
            notAttachOrDetach = true;
        }
        else
        {
            notAttachOrDetach = false;
        }
        return notAttachOrDetach != false;
    }

    /// <summary>
    /// Ignores the cookie and always returns 0; the KeepAlive call on a boxed constant does not
    /// affect the result.
    /// </summary>
    internal static unsafe int DoNothing(void* cookie)
    {
        GC.KeepAlive(int.MaxValue);
        return 0;
    }

    /// <summary>
    /// &amp;&amp; binds tighter than ||, so this is true either when du() holds and ax is false, or
    /// when dv() holds, az is false and the native startup state is still 0.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsInitializationNeeded()
    {
        return Module1.du() && !Module1.ax || Module1.dv() && !Module1.az && Module1.__native_startup_state == 0;
    }

    /// <summary>
    /// These Reset methods each return one piece of state to its starting value. Callers can use
    /// them to let a later initialization run again from scratch.
    /// </summary>
    internal static void ResetInitialized()
    {
        Module1.initialized = 0;
    }

    internal static void ResetDomainUnloadStarted()
    {
        Module1.domainUnloadStarted = 0;
    }

    internal static void ResetModuleEntered()
    {
        Module1.moduleEntered = false;
    }

    internal static void ResetPerProcessInitState()
    {
        Module1.perProcessInitState = Progress.State.Uninitialized;
    }

    internal static void ResetNativeInitState()
    {
        Module1.nativeInitState = Progress.State.Uninitialized;
    }

    internal static void ResetPerAppDomainInitState()
    {
        Module1.perAppDomainInitState = Progress.State.Uninitialized;
    }

    internal static void ResetVtableInitState()
    {
        Module1.vtableInitState = Progress.State.Uninitialized;
    }

    /// <summary>
    /// Stores the failure message first, so that if dx throws, Initialize's handler reports this
    /// specific text.
    /// </summary>
    internal static unsafe void InitializeDefaultAppDomain(LanguageSupport* pThis)
    {
        Module1.SetHandleTarget((c*)pThis, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        Module1.dx();
    }

    /// <summary>
    /// Sets the message before registering, so a failure while hooking DomainUnload is reported
    /// with the registration text.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe void RegisterUnloadEvents(LanguageSupport* pThis)
    {
        Module1.SetHandleTarget((c*)pThis, "The C++ module failed to load during registration for the unload events.\n");
        Module1.RegisterModuleUninitializer(new EventHandler(Module1.DomainUnload));
    }

    internal static void AppExit()
    {
        _app_exit_callback();
    }

    /// <summary>
    /// Runs the exit callback and clears ax and az. Only when bd was set does it also call _cexit,
    /// reset the native startup state to 0 and clear bd, so a second call skips _cexit. Always
    /// returns 0, and the cookie is unused.
    /// </summary>
    internal static unsafe int ExitNative(void* cookie)
    {
        Module1._exit_callback();
        Module1.ax = false;
        if (Module1.bd)
        {
            Module1._cexit();
            Module1.__native_startup_state = 0;
            Module1.bd = false;
        }
        Module1.az = false;
        return 0;
    }

    /// <summary>
    /// Handler registered by RegisterUnloadEvents. The ReliabilityContract and PrePrepareMethod
    /// attributes let it run inside a constrained region during unload.
    /// </summary>
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [PrePrepareMethod]
    internal static void DomainUnload(object source, EventArgs arguments)
    {
        // The Exchange returns the old value, so only the first caller after initialization gets 0
        // and proceeds; every later call sees 1 and returns.
        if (Module1.initialized != 0 && Interlocked.Exchange(ref Module1.domainUnloadStarted, 1) == 0)
        {
            // Decrements the shared module count before the exit callback. If it reaches 0, for
            // example 1 → 0, this module was the last counted one and eo runs afterwards.
            bool lastModule = Interlocked.Decrement(ref Module1.ba) == 0;
            _app_exit_callback();
            if (lastModule)
            {
                Module1.eo();
            }
        }
    }

    /// <summary>
    /// Undoes the increment made by Initialize when loading fails after counting. It mirrors
    /// DomainUnload but calls AppExit, and it does not check or set domainUnloadStarted.
    /// </summary>
    [DebuggerStepThrough]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static unsafe void CleanupAfterFailure(LanguageSupport* pThis, Exception innerException)
    {
        try
        {
            bool lastModule = Interlocked.Decrement(ref Module1.ba) == 0;
            Module1.AppExit();
            if (lastModule)
            {
                Module1.eo();
            }
        }
        catch (Exception ex)
        {
            // If cleanup itself throws, the original load failure and the cleanup exception are
            // reported together instead of one hiding the other.
            Module1.ThrowNestedModuleLoadException(innerException, ex);
        }
    }

    [DebuggerStepThrough]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static unsafe void Initialize(LanguageSupport* pThis)
    {
        // Records whether the count was actually raised, so the catch block only undoes an
        // increment that happened.
        bool countIncremented = false;
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            Module1.SetHandleTarget((c*)pThis, "The C++ module failed to load.\n");
            // The empty try with work in finally keeps the increment and the flag update together,
            // so an asynchronous abort cannot raise the count without also setting
            // countIncremented.
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                Interlocked.Increment(ref Module1.ba);
                countIncremented = true;
            }
            Module1.el(pThis);
        }
        catch (Exception innerException)
        {
            if (countIncremented)
            {
                Module1.CleanupAfterFailure(pThis, innerException);
            }
            // The message comes from the GCHandle slot, so it is the most recent text stored by
            // SetHandleTarget before the failure. That is the generic text set above unless
            // something called during el replaced it.
            Module1.ThrowModuleLoadException(Module1.GetHandleTarget((c*)pThis), innerException);
        }
    }

    /// <summary>
    /// Must run before any SetHandleTarget or GetHandleTarget call on the same object, because
    /// those read the handle from its first four bytes.
    /// </summary>
    internal static unsafe LanguageSupport* CreateLanguageSupport(LanguageSupport* pThis)
    {
        Module1.AllocateHandle((c*)pThis);
        return pThis;
    }

    /// <summary>
    /// After this the first four bytes are 0, so the object's handle must not be used again.
    /// </summary>
    internal static unsafe void DestroyLanguageSupport(LanguageSupport* pThis)
    {
        Module1.FreeHandle((c*)pThis);
    }

    /// <summary>
    /// Allocates a GCHandle with no target and writes its value as a 4-byte int into the start of
    /// root, which the other handle helpers read back.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe c* AllocateHandle(c* root)
    {
        IntPtr value = (IntPtr)GCHandle.Alloc((object)null);
        *(int*)root = (int)value;
        return root;
    }

    /// <summary>
    /// Frees the handle stored in root and zeroes the slot. A second call would try to free a
    /// handle built from 0.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe void FreeHandle(c* root)
    {
        GCHandle gchandle = (GCHandle)new IntPtr(*(int*)root);
        gchandle.Free();
        *(int*)root = 0;
    }

    /// <summary>
    /// Replaces the object the stored handle points to, here always a message string, and returns
    /// root so calls can be chained.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe c* SetHandleTarget(c* root, string value)
    {
        GCHandle gchandle = (GCHandle)new IntPtr(*(int*)root);
        gchandle.Target = value;
        return root;
    }

    /// <summary>
    /// Returns null when no message has been set since AllocateHandle, because the handle was
    /// created with a null target.
    /// </summary>
    internal static unsafe string GetHandleTarget(c* root)
    {
        GCHandle gchandle = (GCHandle)new IntPtr(*(int*)root);
        return (string)gchandle.Target;
    }

    /// <summary>
    /// Returns the boxed GCHandle rebuilt from lockHandle, or null when lockHandle is null.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe ValueType GetLockHandle()
    {
        void* ptr = Module1.lockHandle;
        ValueType result;
        if (ptr != null)
        {
            IntPtr handle = new IntPtr(ptr);
            result = (ValueType)GCHandle.FromIntPtr(handle);
        }
        else
        {
            result = null;
        }
        return result;
    }

    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasLock()
    {
        return Module1.fd() != null;
    }

    /// <summary>
    /// On first use (no lock), clears lockHandle, passes a new object to fc and restarts the count
    /// at 0. The increment below then makes it 1, and later calls only increment.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe void AddLockRef()
    {
        if (!Module1.HasLock())
        {
            object value = new object();
            Module1.lockHandle = (void*)0;
            Module1.fc(value);
            Module1.lockCount = 0;
        }
        Module1.lockCount++;
    }

    /// <summary>
    /// Adds a reference and reports whether a lock exists afterwards. Both exit-list initializers
    /// use this result to decide whether to allocate.
    /// </summary>
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool EnsureLock()
    {
        Module1.AddLockRef();
        return Module1.HasLock();
    }

    /// <summary>
    /// Must be paired with an earlier AddLockRef. Going from 1 to 0 calls fe. Nothing stops the
    /// count going below 0 when calls are unbalanced.
    /// </summary>
    [DebuggerStepThrough]
    internal static void ReleaseLockRef()
    {
        Module1.lockCount--;
        if (Module1.lockCount == 0)
        {
            Module1.fe();
        }
    }

    /// <summary>
    /// Allocates the 128-byte exit list only when the lock is available and returns 1 on success.
    /// Otherwise it leaves the list pointers unchanged and returns 0.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe int _initatexit_m()
    {
        bool expected = true;
        int result = 0;
        if (Module1.EnsureLock() == expected)
        {
            IntPtr buffer = Marshal.AllocHGlobal(128);
            Module1.__onexitbegin_m = (delegate*<void>*)Module1._encode_pointer(buffer.ToPointer());
            Module1.__onexitend_m = Module1.__onexitbegin_m;
            Module1.__exit_list_size = 32u;
            result = 1;
        }
        return result;
    }

    /// <summary>
    /// Same setup for the app-domain exit list. It returns 1 whether or not the lock was obtained,
    /// so callers cannot tell from the result if the buffer exists.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe int _initatexit_app_domain()
    {
        bool expected = true;
        if (Module1.EnsureLock() == expected)
        {
            IntPtr buffer = Marshal.AllocHGlobal(128);
            Module1.__onexitbegin_app_domain = (delegate*<void>*)Module1._encode_pointer(buffer.ToPointer());
            Module1.__onexitend_app_domain = Module1.__onexitbegin_app_domain;
            Module1.__exit_list_size_app_domain = 32u;
        }
        return 1;
    }

    [DebuggerStepThrough]
    internal static unsafe ModuleHandle GetThisModuleHandle()
    {
        return typeof(ThisModule).Module.ModuleHandle;
    }

    /// <summary>
    /// Treats the pointer's numeric value as a metadata method token, resolves it in this
    /// assembly's module and returns the method's native entry point.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe delegate*<void*> ResolveFunctionPointer(delegate*<void*> methodToken)
    {
        return (delegate*<void*>)Module1.GetThisModuleHandle().ResolveMethodHandle((int)methodToken).GetFunctionPointer().ToPointer();
    }

    /// <summary>
    /// Creates the event source under the Application log on first use, then writes msg, read as a
    /// null-terminated ANSI string, with the given entry type. A new EventLog object is built on
    /// every call.
    /// </summary>
    internal static unsafe void WriteEventLog(sbyte* msg, EventLogEntryType entry_type)
    {
        EventLog eventLog = null;
        string message = null;
        if (!EventLog.SourceExists("Zalvitec FLR"))
        {
            EventLog.CreateEventSource("Zalvitec FLR", "Application");
        }
        eventLog = new EventLog();
        eventLog.BeginInit();
        eventLog.Log = "Application";
        eventLog.Source = "Zalvitec FLR";
        eventLog.EndInit();
        message = Marshal.PtrToStringAnsi((IntPtr)(void*)msg);
        eventLog.WriteEntry(message, entry_type);
    }

    /// <summary>
    /// Thin pass-through: the result and any changes to imgs come entirely from fu.
    /// </summary>
    internal static unsafe uint OpenDiskImages(char* image_path, [MarshalAs(UnmanagedType.U1)] bool @readonly, Usdi.DiskImageList* imgs)
    {
        uint result = Module1.fu(image_path, @readonly, imgs);
        return result;
    }

    /// <summary>
    /// Returns a copy of the stored module GUID, so callers cannot change the static value.
    /// </summary>
    internal static _GUID GetModuleId()
    {
        _GUID result = Module1.MODID_VAR_DISK_IMAGE_MODULE;
        return result;
    }

    /// <summary>
    /// Runs the counter's release step, then frees the memory only when bit 0 of flags is set. For
    /// example, flags 1 deletes and flags 0 does not. It returns the original pointer either way.
    /// </summary>
    internal static unsafe void* DestroyDiskCounter(diskCounter* _this, uint flags)
    {
        Module1.ReleaseDiskCounter(_this);
        if ((flags & 1u) != 0u)
        {
            Module1.delete((void*)_this);
        }
        void* result = (void*)_this;
        return result;
    }

    /// <summary>
    /// Ignores the buffer, size, offset and result pointer, and returns a fixed status value
    /// without reading anything.
    /// </summary>
    internal static unsafe uint Read(VarImage* _this, void* buf, uint sz, ulong off, uint* result)
    {
        uint status = 3232760064u;
        return status;
    }

    /// <summary>
    /// Reports every image as available regardless of its state.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsAvailable(VarImage* _this)
    {
        bool result = true;
        return result;
    }

    /// <summary>
    /// The critical section sits 8 bytes into the object, and Unlock uses the same offset. Each
    /// Lock must be matched by an Unlock on the same thread.
    /// </summary>
    internal static unsafe void Lock(VarSharedUtils* _this)
    {
        Module1.EnterCriticalSection((_RTL_CRITICAL_SECTION*)((nint)_this + 8));
    }

    internal static unsafe void Unlock(VarSharedUtils* _this)
    {
        Module1.LeaveCriticalSection((_RTL_CRITICAL_SECTION*)((nint)_this + 8));
    }

    /// <summary>
    /// Reads a 4-byte value at offset 4 and widens it to a pointer; the object's layout sets these
    /// offsets.
    /// </summary>
    internal static unsafe void* GetHandle(VarSharedUtils* _this)
    {
        void* result = (void*)*(int*)((nint)_this + 4);
        return result;
    }

    /// <summary>
    /// Leaves the counter memory exactly as it was, so the count is whatever the memory already
    /// held.
    /// </summary>
    internal static unsafe diskCounter* CreateDiskCounter(diskCounter* counter)
    {
        return counter;
    }

    /// <summary>
    /// The count is the first int in the object. GetDiskCount and DecrementDiskCount read and
    /// change that same slot.
    /// </summary>
    internal static unsafe diskCounter* CreateDiskCounter(diskCounter* counter, int totDisks)
    {
        *(int*)counter = totDisks;
        return counter;
    }
    /// <summary>
    /// Has an empty body, so DestroyDiskCounter's release step changes nothing before the optional
    /// delete.
    /// </summary>
    internal static unsafe void ReleaseDiskCounter(diskCounter* _this)
    {
    }

    internal static unsafe int GetDiskCount(diskCounter* _this)
    {
        int result = *(int*)_this;
        return result;
    }

    /// <summary>
    /// Subtracts one with no lower bound, so a count of 0 becomes -1.
    /// </summary>
    internal static unsafe void DecrementDiskCount(diskCounter* _this)
    {
        *(int*)_this -= 1;
    }

    /// <summary>
    /// Forwards both arguments to gu and returns its result unchanged.
    /// </summary>
    internal static unsafe sbyte* strchr(sbyte* _Str, int _Ch)
    {
        sbyte* result = Module1.gu(_Str, _Ch);
        return result;
    }
}
