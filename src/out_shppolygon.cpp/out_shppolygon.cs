/*
 * Managed startup, shutdown and helper code for a module that mixes native and managed code,
 * working on native memory through 32-bit pointers and fixed byte offsets. Module load stores a
 * failure message in a GC handle slot, counts itself in the shared uninitializerCount inside a
 * constrained region, and then runs InitializeModuleCore. If that fails, or when the app domain
 * unloads, the count is decremented and the exit callback runs, and whichever caller brings the
 * count to 0 also runs the uninitializers. A lock object with a nesting depth guards the encoded
 * exit lists. The remaining helpers mirror C++ standard-library vector, map and set operations,
 * convert between packed-bit, byte and three-byte image planes, fill a multithreaded filter block
 * and fill a polygon file header.
 */
#pragma warning disable 0182
#pragma warning disable 0618
#pragma warning disable 0628
#pragma warning disable 1699

using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Threading;
using Microsoft.VisualC;
using CrtImplementationDetails;

internal partial class Module1
{
    /// <summary>
    /// Set to 1 by the first OnAppDomainUnload call that passes its check, through
    /// Interlocked.Exchange, so the unload exit work runs at most once until ResetExitGuard puts it
    /// back to 0.
    /// </summary>
    [FixedAddressValueType]
    internal static int exitGuard;

    /// <summary>
    /// Progress marker that ResetAppDomainState sets back to state 0.
    /// </summary>
    [FixedAddressValueType]
    internal static Progress.State appDomainState;

    /// <summary>
    /// Cleared by ClearExitPending.
    /// </summary>
    [FixedAddressValueType]
    internal static bool exitPending;

    [FixedAddressValueType]
    internal static Progress.State pendingState;

    /// <summary>
    /// Must be nonzero for OnAppDomainUnload to do anything; after ResetExitCounter sets it to 0
    /// the unload handler returns at once and leaves exitGuard untouched.
    /// </summary>
    [FixedAddressValueType]
    internal static int hasExitHandler;

    [FixedAddressValueType]
    internal static Progress.State progressState;

    [FixedAddressValueType]
    internal static Progress.State secondaryState;

    /// <summary>
    /// Capacity of the per-domain exit list in entries; _initatexit_app_domain sets it to 32, which
    /// matches its 128-byte block of 4-byte function pointers.
    /// </summary>
    [FixedAddressValueType]
    internal static uint __exit_list_size_app_domain;

    /// <summary>
    /// Start of the per-domain exit list, stored in the form produced by _encode_pointer, so it has
    /// to pass through _decode_pointer before it can be dereferenced.
    /// </summary>
    [FixedAddressValueType]
    internal unsafe static delegate*<void>* __onexitbegin_app_domain;

    /// <summary>
    /// Encoded end of the used part of the list; equal to the start right after
    /// _initatexit_app_domain, which means the list holds no entries yet.
    /// </summary>
    [FixedAddressValueType]
    internal unsafe static delegate*<void>* __onexitend_app_domain;

    /// <summary>
    /// Raw GCHandle value read by GetHandleValue; null means no handle. SetHandleValue and
    /// EnsureHandleValue set it to null before they store a new lock object.
    /// </summary>
    [FixedAddressValueType]
    internal unsafe static void* handleSlot;

    /// <summary>
    /// Nesting count for the lock object: EnsureHandleValue adds one, and DecrementLockDepth and
    /// DecrementLockDepthChecked subtract one, releasing the lock object when the count reaches 0.
    /// </summary>
    [FixedAddressValueType]
    internal static int lockDepth;

    /// <summary>
    /// Entry points bound to the native C runtime DLL with the cdecl convention; the ThisCall
    /// bindings further down take the object being worked on as their first argument.
    /// </summary>
    [DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_encode_pointer"), ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* _encode_pointer(void* p0);

    [DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_decode_pointer"), ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* _decode_pointer(void* p0);

    [DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_encoded_null"), ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* _encoded_null();

    /// <summary>
    /// Bound with MethodImplOptions.Unmanaged, so the body is native code inside this module rather
    /// than a DllImport target.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* _getFiberPtrId();

    [DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern void _amsg_exit(int p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern void __security_init_cookie();

    [DllImport("MSVCR80.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern void Sleep(uint p0);

    [DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern void ThrowModuleLoadException(string p0, Exception p1);

    [DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern void ThrowModuleLoadException(string p0);

    [DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern void AbortModuleLoad();

    [DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern void ThrowNestedModuleLoadException(Exception p0, Exception p1);

    /// <summary>
    /// RegisterForUnload passes OnAppDomainUnload here wrapped in an EventHandler.
    /// </summary>
    [DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern void RegisterModuleUninitializer(EventHandler p0);

    [DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern void _cexit();

    [DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern void terminate();

    [DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public unsafe static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

    /// <summary>
    /// ThisCall binding: p0 is the object the call constructs or works on.
    /// </summary>
    [DllImport("MSVCR80.dll", CallingConvention = CallingConvention.ThisCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public unsafe static extern NativeInterop.NativeBuffer* ConstructNativeBuffer(NativeInterop.NativeBuffer* p0, sbyte* p1);

    [DllImport("MSVCR80.dll", CallingConvention = CallingConvention.ThisCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public unsafe static extern NativeInterop.NativeBuffer* ConstructNativeBuffer(NativeInterop.NativeBuffer* p0, NativeInterop.NativeBuffer* p1);

    [DllImport("MSVCR80.dll", CallingConvention = CallingConvention.ThisCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public unsafe static extern void DestroyNativeBuffer(NativeInterop.NativeBuffer* p0);

    [DllImport("MSVCR80.dll", CallingConvention = CallingConvention.ThisCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public unsafe static extern sbyte* GetNativeBufferChars(NativeInterop.NativeBuffer* p0);

    [DllImport("MSVCR80.dll", CallingConvention = CallingConvention.ThisCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public unsafe static extern NativeInterop.NativeSequence* CopyNativeSequence(NativeInterop.NativeSequence* p0, NativeInterop.NativeSequence* p1);

    [DllImport("MSVCR80.dll", CallingConvention = CallingConvention.ThisCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public unsafe static extern NativeInterop.NativeHandle* CopyNativeHandle(NativeInterop.NativeHandle* p0, NativeInterop.NativeHandle* p1);

    [DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public unsafe static extern void* @new(uint p0);

    [DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern int __CxxQueryExceptionSize();

    [DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public unsafe static extern int __CxxDetectRethrow(void* p0);

    [DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public unsafe static extern int fclose(_iobuf* p0);

    [DllImport("MSVCR80.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public unsafe static extern void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

    [DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public unsafe static extern int ftell(_iobuf* p0);

    [DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public unsafe static extern uint fwrite(void* p0, uint p1, uint p2, _iobuf* p3);

    [DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public unsafe static extern void __CxxUnregisterExceptionObject(void* p0, int p1);

    [DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public unsafe static extern void delete(void* p0);

    [DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public unsafe static extern int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

    [DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public unsafe static extern void FreeMemory(void* p0);

    [DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public unsafe static extern _iobuf* fopen(sbyte* p0, sbyte* p1);

    [DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern void _invalid_parameter_noinfo();

    [DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public unsafe static extern int __CxxRegisterExceptionObject(void* p0, void* p1);

    [DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public unsafe static extern void* AllocateMemory(uint p0);

    [DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public unsafe static extern NativeInterop.NativeBuffer* ConcatNativeBuffer(NativeInterop.NativeBuffer* p0, NativeInterop.NativeBuffer* p1, sbyte* p2);

    [DllImport("MSVCR80.dll", CallingConvention = CallingConvention.ThisCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public unsafe static extern NativeInterop.exception* ConstructException(NativeInterop.exception* p0, NativeInterop.exception* p1);

    [DllImport("MSVCR80.dll", CallingConvention = CallingConvention.ThisCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public unsafe static extern NativeInterop.exception* ConstructException(NativeInterop.exception* p0, sbyte** p1);

    [DllImport("MSVCR80.dll", CallingConvention = CallingConvention.ThisCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public unsafe static extern NativeInterop.exception* ConstructException(NativeInterop.exception* p0);

    [DllImport("MSVCR80.dll", CallingConvention = CallingConvention.ThisCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public unsafe static extern void DestroyException(NativeInterop.exception* p0);

    [DllImport("MSVCR80.dll", CallingConvention = CallingConvention.ThisCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public unsafe static extern sbyte* GetExceptionMessage(NativeInterop.exception* p0);

    /// <summary>
    /// Every range move below calls this with the destination size equal to the byte count; memmove
    /// semantics keep the copy correct when the source and destination overlap.
    /// </summary>
    [DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public unsafe static extern int memmove_s(void* p0, uint p1, void* p2, uint p3);

    /// <summary>
    /// CPU feature probes in native code of this module; the U1 return marshaling reads a one-byte
    /// native bool.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    public static extern bool Is_Supported_MMX();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    public static extern bool Is_Supported_SSE();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    public static extern bool Is_Supported_SSE2();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    public static extern bool Is_Supported_SSE3();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public unsafe static extern NativeInterop.NativeBuffer* Get_Processor_Name_Helper(NativeInterop.NativeBuffer* p0);

    [DllImport("MSVCR80.dll", CallingConvention = CallingConvention.ThisCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public unsafe static extern NativeInterop.NativeBuffer* AppendNativeBufferChar(NativeInterop.NativeBuffer* p0, sbyte p1);

    [DllImport("MSVCR80.dll", CallingConvention = CallingConvention.ThisCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public unsafe static extern sbyte* GetNativeBufferCharAt(NativeInterop.NativeBuffer* p0, uint p1);

    [DllImport("MSVCR80.dll", CallingConvention = CallingConvention.ThisCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public unsafe static extern uint GetNativeBufferLength(NativeInterop.NativeBuffer* p0);

    /// <summary>
    /// uint.MaxValue in __native_dllmain_reason is the sentinel for no DllMain reason recorded yet.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsDllMainInitialized()
    {
        return __native_dllmain_reason != uint.MaxValue;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsDllMainProcessAttach()
    {
        // 1 and 0 are the Windows DllMain process-attach and process-detach reason codes.
        return __native_dllmain_reason == 1;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsDllMainProcessDetach()
    {
        return __native_dllmain_reason == 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsVcclrtInitialized()
    {
        // Same uint.MaxValue sentinel, applied to the vcclrit reason.
        return __native_vcclrit_reason != uint.MaxValue;
    }

    /// <summary>
    /// True when no DllMain reason is recorded, when a vcclrit reason is recorded, or when the
    /// recorded DllMain reason is neither attach (1) nor detach (0). Example: reason 2 gives true,
    /// while reason 1 with vcclrit unset gives false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ShouldSkipNativeInit()
    {
        if (__native_dllmain_reason == uint.MaxValue)
        {
            return true;
        }
        if (__native_vcclrit_reason != uint.MaxValue)
        {
            return true;
        }
        return __native_dllmain_reason != 1 && __native_dllmain_reason != 0;
    }

    /// <summary>
    /// Returns 0 whatever cookie is passed.
    /// </summary>
    internal unsafe static int KeepCookieAlive(void* cookie)
    {
        GC.KeepAlive(int.MaxValue);
        return 0;
    }

    /// <summary>
    /// True while a DLL or vcclrit initialization has started but is not yet marked done.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsNativeStartupRunning()
    {
        // && binds tighter than ||, so the __native_startup_state == 0 test belongs only to the
        // vcclrit branch.
        return IsNativeDllInitializing() && !nativeDllInitialized || IsNativeVcclrtInitializing() && !nativeVcclrtInitialized && (int)__native_startup_state == 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsExitRegistered()
    {
        return exitRegistered;
    }

    internal static void ResetExitCounter()
    {
        hasExitHandler = 0;
    }

    internal static void ResetExitGuard()
    {
        exitGuard = 0;
    }

    internal static void ClearExitPending()
    {
        exitPending = false;
    }

    internal static void ResetProgressState()
    {
        progressState = (Progress.State)0;
    }

    internal static void ResetPendingState()
    {
        pendingState = (Progress.State)0;
    }

    internal static void ResetSecondaryState()
    {
        secondaryState = (Progress.State)0;
    }

    internal static void ResetAppDomainState()
    {
        appDomainState = (Progress.State)0;
    }

    /// <summary>
    /// The stage message is stored before InitializeDefaultDomain runs, so any handler that reads
    /// the slot with GetGcHandleMessage after a throw reports this stage.
    /// </summary>
    internal unsafe static void InitializeDefaultAppDomain(LanguageSupport* a)
    {
        SetGcHandleMessage((GcHandleSlot*)a, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        InitializeDefaultDomain();
    }

    /// <summary>
    /// Same pattern: set the stage message first, then subscribe OnAppDomainUnload through
    /// RegisterModuleUninitializer.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static void RegisterForUnload(LanguageSupport* a)
    {
        SetGcHandleMessage((GcHandleSlot*)a, "The C++ module failed to load during registration for the unload events.\n");
        RegisterModuleUninitializer(new EventHandler(OnAppDomainUnload));
    }

    internal static void RunAppExitCallback()
    {
        _app_exit_callback();
    }

    /// <summary>
    /// Runs the exit callback and clears the initialized flags. _cexit and the startup-state reset
    /// happen only while crtInitialized is set, and that flag is cleared afterwards, so a repeated
    /// call does not run _cexit again. The cookie is not read, and the result is always 0.
    /// </summary>
    internal unsafe static int ShutdownNativeRuntime(void* cookie)
    {
        _exit_callback();
        nativeDllInitialized = false;
        if (crtInitialized)
        {
            // If _cexit throws, crtInitialized stays true, because the flag is cleared only after
            // the call returns.
            _cexit();
            __native_startup_state = (__enative_startup_state)0;
            crtInitialized = false;
        }
        nativeVcclrtInitialized = false;
        return 0;
    }

    /// <summary>
    /// Unload handler registered by RegisterForUnload; PrePrepareMethod and the reliability
    /// contract let the runtime prepare it in advance, as constrained execution regions need.
    /// </summary>
    [PrePrepareMethod, ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static void OnAppDomainUnload(object source, EventArgs arguments)
    {
        // Interlocked.Exchange returns the previous value, so only the first caller that finds 0
        // goes on, and later or concurrent calls do nothing. A zero hasExitHandler skips
        // everything and leaves exitGuard unchanged.
        if (hasExitHandler != 0 && Interlocked.Exchange(ref exitGuard, 1) == 0)
        {
            // The decrement comes before the callback, and only the caller that brings the shared
            // count to 0 runs RunUninitializers. Example: with the count at 2 this call makes it 1
            // and skips them; the call that later reaches 0 runs them.
            bool flag = Interlocked.Decrement(ref uninitializerCount) == 0;
            _app_exit_callback();
            if (flag)
            {
                RunUninitializers();
            }
        }
    }

    /// <summary>
    /// Rollback used by InitializeNativeModule after it has already raised uninitializerCount: it
    /// undoes that increment and runs the exit callback. Any failure here is rethrown as a nested
    /// module-load exception that carries both innerException and the new error, so the first cause
    /// is kept.
    /// </summary>
    [DebuggerStepThrough, ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal unsafe static void ExitNativeDomain(LanguageSupport* a, Exception innerException)
    {
        try
        {
            bool flag = Interlocked.Decrement(ref uninitializerCount) == 0;
            RunAppExitCallback();
            if (flag)
            {
                RunUninitializers();
            }
        }
        catch (Exception value)
        {
            ThrowNestedModuleLoadException(innerException, value);
        }
        catch
        {
            // A thrown object that is not an Exception lands here; the secondary cause is then
            // passed as null.
            ThrowNestedModuleLoadException(innerException, null);
        }
    }

    /// <summary>
    /// Loads the module: it stores a generic failure message, records itself in uninitializerCount
    /// and then calls InitializeModuleCore. On any failure it rolls back through ExitNativeDomain,
    /// but only when the count was raised, and then throws a module-load exception whose text is
    /// whatever message the slot holds at that moment.
    /// </summary>
    [DebuggerStepThrough, ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal unsafe static void InitializeNativeModule(LanguageSupport* a)
    {
        // Records whether the increment happened, so the rollback never decrements a count this
        // call did not add.
        bool flag = false;
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            SetGcHandleMessage((GcHandleSlot*)a, "The C++ module failed to load.\n");
            RuntimeHelpers.PrepareConstrainedRegions();
            // An empty try with the work in finally: within a constrained region a finally block
            // cannot be cut short by a thread abort, so the increment and setting the flag happen
            // together or not at all.
            try
            {
            }
            finally
            {
                Interlocked.Increment(ref uninitializerCount);
                flag = true;
            }
            InitializeModuleCore(a);
        }
        catch (Exception innerException)
        {
            if (flag)
            {
                ExitNativeDomain(a, innerException);
            }
            // GetGcHandleMessage returns the most recent message in the slot, which a later stage
            // may have replaced with its own text.
            ThrowModuleLoadException(GetGcHandleMessage((GcHandleSlot*)a), innerException);
        }
        catch
        {
            if (flag)
            {
                ExitNativeDomain(a, null);
            }
            ThrowModuleLoadException(GetGcHandleMessage((GcHandleSlot*)a), null);
        }
    }

    /// <summary>
    /// Has to run before SetGcHandleMessage or GetGcHandleMessage on the same block, because both
    /// rebuild the handle from the block's first 4 bytes.
    /// </summary>
    internal unsafe static LanguageSupport* BeginNativeHandle(LanguageSupport* a)
    {
        AllocGcHandleSlot((GcHandleSlot*)a);
        return a;
    }

    /// <summary>
    /// Frees the handle and zeroes the slot; the stored message is no longer reachable through it.
    /// </summary>
    internal unsafe static void FreeNativeHandleSlot(LanguageSupport* a)
    {
        FreeGcHandleSlot((GcHandleSlot*)a);
    }

    /// <summary>
    /// Allocates a normal GCHandle with a null target and writes its value, cast to a 32-bit int,
    /// into the first 4 bytes of the block.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static GcHandleSlot* AllocGcHandleSlot(GcHandleSlot* a)
    {
        IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
        *(int*)a = (int)intPtr.ToPointer();
        return a;
    }

    [DebuggerStepThrough]
    internal unsafe static void FreeGcHandleSlot(GcHandleSlot* a)
    {
        // The handle is rebuilt from the stored int; after Free the slot is set to 0, so a zero
        // value means no handle.
        GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)a);
        gCHandle.Free();
        *(int*)a = 0;
    }

    [DebuggerStepThrough]
    internal unsafe static GcHandleSlot* SetGcHandleMessage(GcHandleSlot* a, string t)
    {
        // Replacing the target keeps only the latest message; earlier text becomes unreachable.
        GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)a);
        gCHandle.Target = t;
        return a;
    }

    internal unsafe static string GetGcHandleMessage(GcHandleSlot* a)
    {
        GCHandle gCHandle = (GCHandle)new IntPtr(*(int*)a);
        // The cast throws InvalidCastException if the target is a non-string object; a null target
        // returns null.
        return (string)gCHandle.Target;
    }

    /// <summary>
    /// Returns the GCHandle rebuilt from handleSlot, boxed, or null when handleSlot is null.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static ValueType GetHandleValue()
    {
        if (handleSlot != null)
        {
            IntPtr value = new IntPtr(handleSlot);
            return (ValueType)GCHandle.FromIntPtr(value);
        }
        return null;
    }

    /// <summary>
    /// handleSlot is set to null before the object goes to SetLockHandle, so GetHandleValue, which
    /// reads handleSlot, returns null afterwards unless something sets the slot again.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static void SetHandleValue(object value)
    {
        handleSlot = null;
        SetLockHandle(value);
    }

    /// <summary>
    /// Tests GetLockHandle, not handleSlot, so the result can differ from whether GetHandleValue
    /// returns null.
    /// </summary>
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasHandleValue()
    {
        return GetLockHandle() != null;
    }

    /// <summary>
    /// On first use it creates a fresh lock object and resets lockDepth to 0, then counts this
    /// caller as one more user. Example: two calls in a row share one object and leave lockDepth at
    /// 2.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static void EnsureHandleValue()
    {
        if (!HasHandleValue())
        {
            object value = new object();
            handleSlot = null;
            SetLockHandle(value);
            lockDepth = 0;
        }
        lockDepth = lockDepth + 1;
    }

    /// <summary>
    /// Undoes one EnsureHandleValue; the call that brings lockDepth to 0 releases the lock object
    /// through ReleaseLockHandle, so each Ensure needs exactly one matching decrement.
    /// </summary>
    [DebuggerStepThrough]
    internal static void DecrementLockDepth()
    {
        lockDepth = lockDepth - 1;
        if (lockDepth == 0)
        {
            ReleaseLockHandle();
        }
    }

    /// <summary>
    /// Needs a lock object to exist; Monitor.Enter throws ArgumentNullException if GetLockHandle
    /// returns null.
    /// </summary>
    [DebuggerStepThrough]
    internal static void EnterHandleLock()
    {
        Monitor.Enter(GetLockHandle());
    }

    [DebuggerStepThrough]
    internal static void ExitHandleLock()
    {
        Monitor.Exit(GetLockHandle());
    }

    /// <summary>
    /// Returns false and takes no lock when no lock object exists; a true result must be paired
    /// with an exit on the same thread.
    /// </summary>
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryEnterHandleLock()
    {
        bool result = false;
        if (HasHandleValue())
        {
            Monitor.Enter(GetLockHandle());
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Exits only when a lock object exists; Monitor.Exit still throws if the current thread does
    /// not hold the lock.
    /// </summary>
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryExitHandleLock()
    {
        bool result = false;
        if (HasHandleValue())
        {
            Monitor.Exit(GetLockHandle());
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Adds one to lockDepth even when it then returns false, so callers that call this hold a
    /// depth count either way.
    /// </summary>
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool EnsureAndCheckHandle()
    {
        EnsureHandleValue();
        return HasHandleValue();
    }

    /// <summary>
    /// Same steps as DecrementLockDepth.
    /// </summary>
    [DebuggerStepThrough]
    internal static void DecrementLockDepthChecked()
    {
        lockDepth = lockDepth - 1;
        if (lockDepth == 0)
        {
            ReleaseLockHandle();
        }
    }

    /// <summary>
    /// Sets up the process-wide exit list: 128 bytes from AllocHGlobal hold 32 four-byte function
    /// pointers, and begin and end both start at the encoded block address, which means an empty
    /// list. Returns 1 on success and 0 when no lock object is available, in which case the list
    /// fields are left unchanged.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static int _initatexit_m()
    {
        int result = 0;
        // EnsureAndCheckHandle also raises lockDepth, and that count stays held after this method
        // returns.
        if (EnsureAndCheckHandle())
        {
            IntPtr intPtr = Marshal.AllocHGlobal(128);
            // The block address is stored encoded with _encode_pointer, so readers must decode it
            // before they use it.
            onExitBegin = (delegate*<void>*)_encode_pointer(intPtr.ToPointer());
            onExitEnd = onExitBegin;
            exitListSize = 32u;
            result = 1;
        }
        return result;
    }

    /// <summary>
    /// Same setup for the per-domain list fields; unlike _initatexit_m it returns 1 even when no
    /// lock object exists and the list stays unset.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static int _initatexit_app_domain()
    {
        if (EnsureAndCheckHandle())
        {
            IntPtr intPtr = Marshal.AllocHGlobal(128);
            __onexitbegin_app_domain = (delegate*<void>*)_encode_pointer(intPtr.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32u;
        }
        return 1;
    }

    [DebuggerStepThrough]
    internal static ModuleHandle GetThisModuleHandle()
    {
        // Handle of the module that holds the ThisModule type.
        return typeof(ThisModule).Module.ModuleHandle;
    }

    /// <summary>
    /// Treats the pointer's value as a metadata method token, resolves it in this module and
    /// returns the method's native entry point; only the low 32 bits of the value serve as the
    /// token.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
    {
        return (delegate*<void*>)GetThisModuleHandle().ResolveMethodHandle((int)methodToken).GetFunctionPointer().ToPointer();
    }

    /// <summary>
    /// Placement form: returns _Where without allocating, so the object is built in memory the
    /// caller already owns.
    /// </summary>
    internal unsafe static void* @new(uint __unnamed000, void* _Where)
    {
        return _Where;
    }

    /// <summary>
    /// Matching placement delete; there is nothing to free.
    /// </summary>
    internal unsafe static void delete(void* a, void* b)
    {
    }

    internal unsafe static NativeInterop._Iterator_base* ResetIteratorBase(NativeInterop._Iterator_base* a)
    {
        *(int*)a = 0;
        return a;
    }

    /// <summary>
    /// The message buffer sits 12 bytes into the error object, and the returned chars point into
    /// that buffer, so they are valid only while the object lives.
    /// </summary>
    internal unsafe static sbyte* GetLogicErrorMessage(NativeInterop.logic_error* a)
    {
        return GetNativeBufferChars((NativeInterop.NativeBuffer*)((int)a + 12));
    }

    /// <summary>
    /// Same 12-byte offset as GetLogicErrorMessage.
    /// </summary>
    internal unsafe static sbyte* GetRuntimeErrorMessage(NativeInterop.runtime_error* a)
    {
        return GetNativeBufferChars((NativeInterop.NativeBuffer*)((int)a + 12));
    }

    /// <summary>
    /// Fills a multithreaded task block from filter settings. The settings pointer goes to offset
    /// 120, box_filtering to 124 and the thread count to 116. Four settings ints are copied: +0 to
    /// 8, +4 to 12, +12 to 16 and +36 to 36.
    /// </summary>
    internal unsafe static FilterSpace.MultiThreadTaskVariables* InitializeMultiThreadTaskVariables(FilterSpace.MultiThreadTaskVariables* a, filtersettings* f, [MarshalAs(UnmanagedType.U1)] bool box_filtering)
    {
        *(int*)((int)a + 120) = (int)f;
        *(bool*)((int)a + 124) = box_filtering;
        int b;
        // Thread count is the product of the first two settings ints divided by 10000, capped at
        // Environment.ProcessorCount. Example: 200 and 300 give 60000 / 10000 = 6, so 8 processors
        // give 6 and 4 processors give 4. A product under 10000 gives 0, and a product above
        // int.MaxValue wraps, because the multiply is unchecked.
        int num = *(int*)f * *(int*)((int)f + 4) / 10000;
        if (Environment.ProcessorCount < num)
        {
            b = Environment.ProcessorCount;
        }
        else
        {
            b = num;
        }
        *(int*)((int)a + 116) = b;
        *(int*)((int)a + 8) = *(int*)f;
        *(int*)((int)a + 12) = *(int*)((int)f + 4);
        *(int*)((int)a + 16) = *(int*)((int)f + 12);
        *(int*)((int)a + 36) = *(int*)((int)f + 36);
        // Called after all the fields above are filled in.
        InitializeThreadBuffers(a);
        return a;
    }

    /// <summary>
    /// Passes the block's buffers to FreeMemory. The eight at offsets 72, 76, 80, 84, 96, 100, 104
    /// and 108 are freed only when box_filtering (offset 124) is set; the three at 88, 92 and 112
    /// are always freed.
    /// </summary>
    internal unsafe static void ReleaseMultiThreadTaskVariables(FilterSpace.MultiThreadTaskVariables* a)
    {
        if (*(bool*)((int)a + 124))
        {
            FreeMemory((void*)*(int*)((int)a + 104));
            FreeMemory((void*)*(int*)((int)a + 108));
            FreeMemory((void*)*(int*)((int)a + 100));
            FreeMemory((void*)*(int*)((int)a + 96));
            FreeMemory((void*)*(int*)((int)a + 84));
            FreeMemory((void*)*(int*)((int)a + 76));
            FreeMemory((void*)*(int*)((int)a + 80));
            FreeMemory((void*)*(int*)((int)a + 72));
        }
        FreeMemory((void*)*(int*)((int)a + 112));
        FreeMemory((void*)*(int*)((int)a + 92));
        FreeMemory((void*)*(int*)((int)a + 88));
    }

    /// <summary>
    /// Finds the least common multiple by adding the matching step to whichever running multiple is
    /// smaller until the two meet. Example: a = 4, b = 6 steps 4,6 → 8,6 → 8,12 → 12,12 and returns
    /// 12. Both values need to be positive; if exactly one is 0, the sums never meet.
    /// </summary>
    internal unsafe static int ComputeLeastCommonMultiple(FilterSpace.MultiThreadTaskVariables* f, int a, int b)
    {
        int num = a;
        int num2 = b;
        // Equal inputs return at once; for example a = b = 5 returns 5.
        if (a != b)
        {
            do
            {
                if (num < num2)
                {
                    num = a + num;
                }
                else
                {
                    num2 = b + num2;
                }
            }
            while (num != num2);
        }
        return num;
    }

    /// <summary>
    /// Writes a fixed header in place: a constant in the first int, 1000 at offset 28 and 5 at
    /// offset 32, zeros in the ints at offsets 4 to 20 and in the doubles at 68 to 92. The bounds
    /// go in as doubles: x_min at 36, y_min at 44, x_max at 52 and y_max at 60.
    /// </summary>
    internal unsafe static shp_polygon_fileheader* InitializePolygonFileHeader(shp_polygon_fileheader* a, double x_min, double y_min, double x_max, double y_max)
    {
        *(int*)a = 170328064;
        *(int*)((byte*)a + 28) = 1000;
        *(int*)((byte*)a + 32) = 5;
        *(int*)((byte*)a + 20) = 0;
        *(int*)((byte*)a + 16) = 0;
        *(int*)((byte*)a + 12) = 0;
        *(int*)((byte*)a + 8) = 0;
        *(int*)((byte*)a + 4) = 0;
        *(double*)((byte*)a + 92) = 0.0;
        *(double*)((byte*)a + 84) = 0.0;
        *(double*)((byte*)a + 76) = 0.0;
        *(double*)((byte*)a + 68) = 0.0;
        *(double*)((byte*)a + 36) = x_min;
        *(double*)((byte*)a + 52) = x_max;
        *(double*)((byte*)a + 44) = y_min;
        *(double*)((byte*)a + 60) = y_max;
        return a;
    }

    /// <summary>
    /// Destroys a polygon with a delete flag: its contents are released first, and bit 0 of b
    /// decides whether the object's memory then goes to delete. b = 1 frees the object, while b = 0
    /// only releases the contents and leaves the memory with its owner. Returns a in both cases.
    /// </summary>
    internal unsafe static void* DestroyPolygon(SHP_Polygon* a, uint b)
    {
        ReleasePolygonContents(a);
        if ((b & 1) != 0)
        {
            delete((void*)a);
        }
        return (void*)a;
    }

    /// <summary>
    /// Zeroes the first, last and end-of-storage words at offsets 4, 8 and 12, giving an empty
    /// vector with no storage; the word at offset 0 is left alone.
    /// </summary>
    internal unsafe static NativeInterop.StdIntVector* ResetIntVector(NativeInterop.StdIntVector* a)
    {
        *(int*)((int)a + 4) = 0;
        *(int*)((int)a + 8) = 0;
        *(int*)((int)a + 12) = 0;
        return a;
    }

    /// <summary>
    /// Hands the storage block to delete when there is one, then clears all three pointers so the
    /// vector reads as empty; the elements are plain ints and need no cleanup of their own.
    /// </summary>
    internal unsafe static void FreeIntVector(NativeInterop.StdIntVector* a)
    {
        uint num = (uint)(*(int*)((int)a + 4));
        if (num != 0)
        {
            delete((void*)num);
        }
        *(int*)((int)a + 4) = 0;
        *(int*)((int)a + 8) = 0;
        *(int*)((int)a + 12) = 0;
    }

    /// <summary>
    /// Builds a two-word iterator: the owning vector at offset 0 and the element pointer at offset
    /// 4. A first pointer past last is reported through _invalid_parameter_noinfo.
    /// </summary>
    internal unsafe static NativeInterop.StdIntVectorIterator* IntVectorBegin(NativeInterop.StdIntVector* a, NativeInterop.StdIntVectorIterator* b)
    {
        int* num = (int*)*(int*)((int)a + 4);
        *(int*)b = 0;
        if ((uint)num > (uint)(*(int*)((int)a + 8)))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)b = (int)a;
        *(int*)((int)b + 4) = (int)num;
        return b;
    }

    /// <summary>
    /// Size is (last − first) / 4, because each element is a 4-byte int. Example: first 0x1000 and
    /// last 0x1010 give 16 bytes, so 4 elements. A vector with no storage (first 0) has size 0.
    /// </summary>
    internal unsafe static uint IntVectorSize(NativeInterop.StdIntVector* a)
    {
        uint num = (uint)(*(int*)((int)a + 4));
        int num2;
        if (num == 0)
        {
            num2 = 0;
        }
        else
        {
            num2 = *(int*)((int)a + 8) - (int)num >> 2;
        }
        return (uint)num2;
    }

    /// <summary>
    /// Returns the address of element _Pos. An index at or past the size, or a vector with no
    /// storage, is reported through _invalid_parameter_noinfo before the same address is computed
    /// and returned.
    /// </summary>
    internal unsafe static int* IntVectorAt(NativeInterop.StdIntVector* a, uint _Pos)
    {
        uint num = (uint)(*(int*)((int)a + 4));
        if (num != 0 && _Pos < (uint)(*(int*)((int)a + 8) - (int)num >> 2))
        {
            return (int*)((int)(_Pos * 4) + *(int*)((int)a + 4));
        }
        _invalid_parameter_noinfo();
        return (int*)((int)(_Pos * 4) + *(int*)((int)a + 4));
    }

    /// <summary>
    /// The end iterator points at the head sentinel stored at offset 4 of the map, not at an
    /// element.
    /// </summary>
    internal unsafe static NativeInterop.StdIntMap.iterator* IntMapEndIterator(NativeInterop.StdIntMap* a, NativeInterop.StdIntMap.iterator* b)
    {
        *(int*)((int)b + 4) = *(int*)((int)a + 4);
        *(int*)(b) = (int)a;
        return b;
    }

    /// <summary>
    /// Element count read from offset 8; InitializeIntMap sets it to 0.
    /// </summary>
    internal unsafe static uint IntMapSize(NativeInterop.StdIntMap* a)
    {
        return (uint)(*(int*)((int)a + 8));
    }

    /// <summary>
    /// Element count read from offset 8; InitializeUIntSet sets it to 0.
    /// </summary>
    internal unsafe static uint UIntSetSize(NativeInterop.StdUIntSet* a)
    {
        return (uint)(*(int*)((int)a + 8));
    }

    /// <summary>
    /// Same three-pointer reset as ResetIntVector, applied to a vector of polygon pointers.
    /// </summary>
    internal unsafe static NativeInterop.StdPolygonVector* ResetPolygonVector(NativeInterop.StdPolygonVector* a)
    {
        *(int*)((int)a + 4) = 0;
        *(int*)((int)a + 8) = 0;
        *(int*)((int)a + 12) = 0;
        return a;
    }

    /// <summary>
    /// Frees only the pointer array; the polygons the pointers refer to are not destroyed here.
    /// </summary>
    internal unsafe static void FreePolygonVector(NativeInterop.StdPolygonVector* a)
    {
        uint num = (uint)(*(int*)((int)a + 4));
        if (num != 0)
        {
            delete((void*)num);
        }
        *(int*)((int)a + 4) = 0;
        *(int*)((int)a + 8) = 0;
        *(int*)((int)a + 12) = 0;
    }

    /// <summary>
    /// Entries are 4-byte pointers, so the same (last − first) / 4 count applies.
    /// </summary>
    internal unsafe static uint PolygonVectorSize(NativeInterop.StdPolygonVector* a)
    {
        uint num = (uint)(*(int*)((int)a + 4));
        int num2;
        if (num == 0)
        {
            num2 = 0;
        }
        else
        {
            num2 = *(int*)((int)a + 8) - (int)num >> 2;
        }
        return (uint)num2;
    }

    /// <summary>
    /// Returns the address of slot _Pos, with the same out-of-range reporting as IntVectorAt.
    /// </summary>
    internal unsafe static SHP_Polygon** PolygonVectorAt(NativeInterop.StdPolygonVector* a, uint _Pos)
    {
        uint num = (uint)(*(int*)((int)a + 4));
        if (num != 0 && _Pos < (uint)(*(int*)((int)a + 8) - (int)num >> 2))
        {
            return (SHP_Polygon**)((int)(_Pos * 4) + *(int*)((int)a + 4));
        }
        _invalid_parameter_noinfo();
        return (SHP_Polygon**)((int)(_Pos * 4) + *(int*)((int)a + 4));
    }

    /// <summary>
    /// A null container, or iterators from different containers, is reported; the result compares
    /// only the node pointers at offset 4.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IntMapConstIteratorNotEqual(NativeInterop.StdIntMap.const_iterator* a, NativeInterop.StdIntMap.const_iterator* _Right)
    {
        uint num = (uint)(*(int*)a);
        if (num == 0 || (int)num != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((int)a + 4) != *(int*)((int)_Right + 4);
    }

    /// <summary>
    /// Capacity uses the end-of-storage word at offset 12 instead of last. Example: first 0x1000
    /// and end 0x1020 give 8 slots, whatever the current size.
    /// </summary>
    internal unsafe static uint IntVectorCapacity(NativeInterop.StdIntVector* a)
    {
        uint num = (uint)(*(int*)((int)a + 4));
        int num2;
        if (num == 0)
        {
            num2 = 0;
        }
        else
        {
            num2 = *(int*)((int)a + 12) - (int)num >> 2;
        }
        return (uint)num2;
    }

    /// <summary>
    /// End iterator: the element pointer is last; a first pointer past last is reported.
    /// </summary>
    internal unsafe static NativeInterop.StdIntVectorIterator* IntVectorEnd(NativeInterop.StdIntVector* a, NativeInterop.StdIntVectorIterator* b)
    {
        int* num = (int*)*(int*)((int)a + 8);
        *(int*)b = 0;
        if ((uint)(*(int*)((int)a + 4)) > (uint)num)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)b = (int)a;
        *(int*)((int)b + 4) = (int)num;
        return b;
    }

    /// <summary>
    /// Empties the vector and allocates room for _Capacity ints with none stored: first and last
    /// both point at the new block, and end-of-storage is first + 4 × _Capacity. Example: 10 ints
    /// at 0x2000 give an end of 0x2028. For 0 it returns false and allocates nothing. Earlier
    /// storage pointers are overwritten, not freed, so the vector needs to hold no storage
    /// beforehand.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool ReserveIntVector(NativeInterop.StdIntVector* a, uint _Capacity)
    {
        *(int*)((int)a + 4) = 0;
        *(int*)((int)a + 8) = 0;
        *(int*)((int)a + 12) = 0;
        if (_Capacity == 0)
        {
            return false;
        }
        // 1073741823 is the largest count whose byte size, 4 × count = 4294967292, still fits in
        // 32 bits.
        if (_Capacity > 1073741823)
        {
            ThrowIntVectorLengthError();
        }
        int* num = AllocateInts((NativeInterop.StdIntAllocator*)a, _Capacity);
        *(int*)((int)a + 4) = (int)num;
        *(int*)((int)a + 8) = (int)num;
        *(int*)((int)a + 12) = (int)(_Capacity * 4 + (uint)num);
        return true;
    }

    /// <summary>
    /// Ints need no destruction, so the range is left as it is.
    /// </summary>
    internal unsafe static void ClearIntVectorRange(NativeInterop.StdIntVector* a, int* _First, int* _Last)
    {
    }

    /// <summary>
    /// Same release-and-clear steps as FreeIntVector.
    /// </summary>
    internal unsafe static void ReleaseIntVectorStorage(NativeInterop.StdIntVector* a)
    {
        uint num = (uint)(*(int*)((int)a + 4));
        if (num != 0)
        {
            delete((void*)num);
        }
        *(int*)((int)a + 4) = 0;
        *(int*)((int)a + 8) = 0;
        *(int*)((int)a + 12) = 0;
    }

    /// <summary>
    /// Writes *_Val into _Count consecutive ints from _Ptr and returns the address just past the
    /// last one. Example: _Count 3 from 0x1000 returns 0x100C; _Count 0 writes nothing and returns
    /// _Ptr.
    /// </summary>
    internal unsafe static int* FillInts(NativeInterop.StdIntVector* a, int* _Ptr, uint _Count, int* _Val)
    {
        int* num = _Ptr;
        uint num2 = _Count;
        if (_Count != 0)
        {
            do
            {
                *(int*)num = *(int*)_Val;
                num2--;
                num = (int*)(4 + (int)num);
            }
            while (num2 != 0);
        }
        return (int*)((int)(_Count * 4) + (int)_Ptr);
    }

    /// <summary>
    /// These allocator conversions return their first argument unchanged.
    /// </summary>
    internal unsafe static NativeInterop.IntVectorAllocatorBase* ForwardIntAllocator(NativeInterop.IntVectorAllocatorBase* a, NativeInterop.StdIntAllocator* _Al)
    {
        return a;
    }

    internal unsafe static NativeInterop.StdIntAllocator* CopyIntAllocator(NativeInterop.StdIntAllocator* a)
    {
        return a;
    }

    [SpecialName]
    internal unsafe static NativeInterop.StdIntAllocator* CopyIntAllocator(NativeInterop.StdIntAllocator* a, NativeInterop.StdIntAllocator* b)
    {
        return a;
    }

    /// <summary>
    /// Tree node layout shared by the map and the set: left child at 0, parent at 4, right child at
    /// 8, key at 12, color byte at 16 and the is-nil byte at 17. A nonzero is-nil marks the head
    /// sentinel.
    /// </summary>
    internal unsafe static sbyte* GetIntMapNodeIsNilPointer(NativeInterop.StdIntMapAllocator._Node* _Pnode)
    {
        return (sbyte*)((int)_Pnode + 17);
    }

    internal unsafe static int* GetIntMapNodeKeyPointer(NativeInterop.StdIntMapAllocator._Node* _Pnode)
    {
        return (int*)((int)_Pnode + 12);
    }

    internal unsafe static NativeInterop.StdIntMapAllocator._Node** GetIntMapNodeLeft(NativeInterop.StdIntMapAllocator._Node* _Pnode)
    {
        return (NativeInterop.StdIntMapAllocator._Node**)((int)_Pnode);
    }

    internal unsafe static NativeInterop.StdIntMapAllocator._Node** GetIntMapNodeRight(NativeInterop.StdIntMapAllocator._Node* _Pnode)
    {
        return (NativeInterop.StdIntMapAllocator._Node**)((int)_Pnode + 8);
    }

    /// <summary>
    /// Builds an empty tree: the head node's left, parent and right links all point to the head
    /// itself and it is marked nil, so begin, end and root all resolve to the head. The head
    /// pointer goes to offset 4, and the count at offset 8 starts at 0.
    /// </summary>
    internal unsafe static NativeInterop.StdIntMap* InitializeIntMap(NativeInterop.StdIntMap* a, NativeInterop.StdIntLess* _Parg, NativeInterop.StdIntAllocator* _Al)
    {
        NativeInterop.StdIntMapAllocator._Node* num = CreateIntMapHeadNode(a);
        *(int*)((int)a + 4) = (int)num;
        *(sbyte*)((int)num + 17) = 1;
        *(int*)((int)num + 4) = (int)num;
        *(int*)num = (int)num;
        *(int*)((int)num + 8) = (int)num;
        *(int*)((int)a + 8) = 0;
        return a;
    }

    /// <summary>
    /// Wraps the node returned by FindIntMapNode in an iterator; a null map is reported before the
    /// owner is recorded.
    /// </summary>
    internal unsafe static NativeInterop.StdIntMap.iterator* IntMapFind(NativeInterop.StdIntMap* a, NativeInterop.StdIntMap.iterator* b, int* _Keyval)
    {
        NativeInterop.StdIntMapAllocator._Node* num = FindIntMapNode(a, _Keyval);
        *(int*)b = 0;
        *(int*)((int)b + 4) = (int)num;
        if (a == null)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)b = (int)a;
        return b;
    }

    /// <summary>
    /// Frees a subtree without recursing on both sides: it frees the right subtree recursively,
    /// then moves to the left child and repeats, so the recursion depth follows right links only.
    /// It stops at the first nil node, so the head sentinel is never freed.
    /// </summary>
    internal unsafe static void DestroyIntMapTree(NativeInterop.StdIntMap* a, NativeInterop.StdIntMapAllocator._Node* _Rootnode)
    {
        NativeInterop.StdIntMapAllocator._Node* node = _Rootnode;
        if (*(sbyte*)((int)_Rootnode + 17) == 0)
        {
            do
            {
                DestroyIntMapTree(a, (NativeInterop.StdIntMapAllocator._Node*)*(int*)((int)node + 8));
                // The left link is read before delete, because the node's memory cannot be read
                // after it is freed.
                node = (NativeInterop.StdIntMapAllocator._Node*)*(int*)(node);
                delete((void*)_Rootnode);
                _Rootnode = node;
            }
            while (*(sbyte*)((int)node + 17) == 0);
        }
    }

    /// <summary>
    /// These three helpers return the head node's words at offsets 0, 4 and 8 as slots.
    /// </summary>
    internal unsafe static NativeInterop.StdIntMapAllocator._Node** GetIntMapHeadLeftSlot(NativeInterop.StdIntMap* a)
    {
        return (NativeInterop.StdIntMapAllocator._Node**)*(int*)((int)a + 4);
    }

    internal unsafe static NativeInterop.StdIntMapAllocator._Node** GetIntMapHeadRightSlot(NativeInterop.StdIntMap* a)
    {
        return (NativeInterop.StdIntMapAllocator._Node**)(*(int*)((int)a + 4) + 8);
    }

    internal unsafe static NativeInterop.StdIntMapAllocator._Node** GetIntMapRootSlot(NativeInterop.StdIntMap* a)
    {
        return (NativeInterop.StdIntMapAllocator._Node**)(*(int*)((int)a + 4) + 4);
    }

    internal unsafe static int* ForwardIntPointer(int* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Strict less-than on signed ints; equal keys compare false in both directions.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IntLessThan(NativeInterop.StdIntLess* a, int* _Left, int* _Right)
    {
        return *_Left < *_Right;
    }

    /// <summary>
    /// Accepts a pointer anywhere from first to last inclusive, so the end position can be
    /// represented. A pointer outside that range, or a null vector, is reported before the iterator
    /// is filled in.
    /// </summary>
    internal unsafe static NativeInterop.StdIntVectorIterator* MakeIntVectorIterator(NativeInterop.StdIntVectorIterator* a, int* _Ptr, NativeInterop._Container_base* _Pvector)
    {
        *(int*)a = 0;
        if (_Pvector == null || (uint)(*(int*)((int)_Pvector + 4)) > (uint)_Ptr || (uint)_Ptr > (uint)(*(int*)((int)_Pvector + 8)))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)a = (int)_Pvector;
        *(int*)((int)a + 4) = (int)_Ptr;
        return a;
    }

    /// <summary>
    /// Same node layout as the map, with an unsigned key.
    /// </summary>
    internal unsafe static sbyte* GetUIntSetNodeIsNilPointer(NativeInterop.StdUIntSetAllocator._Node* _Pnode)
    {
        return (sbyte*)((int)_Pnode + 17);
    }

    internal unsafe static uint* GetUIntSetNodeKeyPointer(NativeInterop.StdUIntSetAllocator._Node* _Pnode)
    {
        return (uint*)((int)_Pnode + 12);
    }

    internal unsafe static NativeInterop.StdUIntSetAllocator._Node** GetUIntSetNodeLeft(NativeInterop.StdUIntSetAllocator._Node* _Pnode)
    {
        return (NativeInterop.StdUIntSetAllocator._Node**)((int)_Pnode);
    }

    internal unsafe static NativeInterop.StdUIntSetAllocator._Node** GetUIntSetNodeRight(NativeInterop.StdUIntSetAllocator._Node* _Pnode)
    {
        return (NativeInterop.StdUIntSetAllocator._Node**)((int)_Pnode + 8);
    }

    /// <summary>
    /// Same empty-tree setup as InitializeIntMap.
    /// </summary>
    internal unsafe static NativeInterop.StdUIntSet* InitializeUIntSet(NativeInterop.StdUIntSet* a, NativeInterop.StdUIntLess* _Parg, NativeInterop.StdUIntAllocator* _Al)
    {
        NativeInterop.StdUIntSetAllocator._Node* num = CreateUIntSetHeadNode(a);
        *(int*)((int)a + 4) = (int)num;
        *(sbyte*)((int)num + 17) = 1;
        *(int*)((int)num + 4) = (int)num;
        *(int*)num = (int)num;
        *(int*)((int)num + 8) = (int)num;
        *(int*)((int)a + 8) = 0;
        return a;
    }

    internal unsafe static NativeInterop.StdUIntSetAllocator._Node** GetUIntSetHeadLeftSlot(NativeInterop.StdUIntSet* a)
    {
        return (NativeInterop.StdUIntSetAllocator._Node**)*(int*)((int)a + 4);
    }

    internal unsafe static NativeInterop.StdUIntSetAllocator._Node** GetUIntSetRootSlot(NativeInterop.StdUIntSet* a)
    {
        return (NativeInterop.StdUIntSetAllocator._Node**)(*(int*)((int)a + 4) + 4);
    }

    internal unsafe static uint* ForwardUIntPointer(uint* _Val)
    {
        return _Val;
    }

    internal unsafe static NativeInterop.StdUIntAllocator* CopyUIntAllocator(NativeInterop.StdUIntAllocator* a)
    {
        return a;
    }

    /// <summary>
    /// Unsigned comparison: 0xFFFFFFFF sorts after 1, while IntLessThan reads the same bits as −1
    /// and sorts them first.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool UIntLessThan(NativeInterop.StdUIntLess* a, uint* _Left, uint* _Right)
    {
        return *_Left < *_Right;
    }

    /// <summary>
    /// Capacity in pointer slots, from the end-of-storage word at offset 12.
    /// </summary>
    internal unsafe static uint PolygonVectorCapacity(NativeInterop.StdPolygonVector* a)
    {
        uint num = (uint)(*(int*)((int)a + 4));
        int num2;
        if (num == 0)
        {
            num2 = 0;
        }
        else
        {
            num2 = *(int*)((int)a + 12) - (int)num >> 2;
        }
        return (uint)num2;
    }

    /// <summary>
    /// End iterator over the pointer vector; a first pointer past last is reported.
    /// </summary>
    internal unsafe static NativeInterop.StdPolygonVectorIterator* PolygonVectorEnd(NativeInterop.StdPolygonVector* a, NativeInterop.StdPolygonVectorIterator* b)
    {
        SHP_Polygon** num = (SHP_Polygon**)*(int*)((int)a + 8);
        *(int*)b = 0;
        if ((uint)(*(int*)((int)a + 4)) > (uint)num)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)b = (int)a;
        *(int*)((int)b + 4) = (int)num;
        return b;
    }

    /// <summary>
    /// Same reserve steps and the same 1073741823 limit as ReserveIntVector, applied to 4-byte
    /// polygon pointers.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool ReservePolygonVector(NativeInterop.StdPolygonVector* a, uint _Capacity)
    {
        *(int*)((int)a + 4) = 0;
        *(int*)((int)a + 8) = 0;
        *(int*)((int)a + 12) = 0;
        if (_Capacity == 0)
        {
            return false;
        }
        if (_Capacity > 1073741823)
        {
            ThrowPolygonVectorLengthError();
        }
        SHP_Polygon** num = AllocatePolygons((NativeInterop.StdPolygonAllocator*)a, _Capacity);
        *(int*)((int)a + 4) = (int)num;
        *(int*)((int)a + 8) = (int)num;
        *(int*)((int)a + 12) = (int)(_Capacity * 4 + (uint)num);
        return true;
    }

    /// <summary>
    /// Frees only the pointer array, then clears the three words.
    /// </summary>
    internal unsafe static void FreePolygonVectorStorage(NativeInterop.StdPolygonVector* a)
    {
        uint num = (uint)(*(int*)((int)a + 4));
        if (num != 0)
        {
            delete((void*)num);
        }
        *(int*)((int)a + 4) = 0;
        *(int*)((int)a + 8) = 0;
        *(int*)((int)a + 12) = 0;
    }

    /// <summary>
    /// Copies the same polygon pointer into each slot; the polygon itself is shared, not copied.
    /// </summary>
    internal unsafe static SHP_Polygon** FillPolygons(NativeInterop.StdPolygonVector* a, SHP_Polygon** _Ptr, uint _Count, SHP_Polygon** _Val)
    {
        SHP_Polygon** num = _Ptr;
        uint num2 = _Count;
        if (_Count != 0)
        {
            do
            {
                *(int*)num = *(int*)_Val;
                num2--;
                num = (SHP_Polygon**)(4 + (int)num);
            }
            while (num2 != 0);
        }
        return (SHP_Polygon**)((int)(_Count * 4) + (int)_Ptr);
    }

    internal unsafe static NativeInterop.PolygonVectorAllocatorBase* BindPolygonAllocator(NativeInterop.PolygonVectorAllocatorBase* a, NativeInterop.StdPolygonAllocator* _Al)
    {
        return a;
    }

    internal unsafe static NativeInterop.StdPolygonAllocator* CopyPolygonAllocator(NativeInterop.StdPolygonAllocator* a)
    {
        return a;
    }

    [SpecialName]
    internal unsafe static NativeInterop.StdPolygonAllocator* CopyPolygonAllocator(NativeInterop.StdPolygonAllocator* a, NativeInterop.StdPolygonAllocator* b)
    {
        return a;
    }

    /// <summary>
    /// Stores the node first and records the owning set after the null check; a null set is
    /// reported.
    /// </summary>
    internal unsafe static NativeInterop.StdUIntSet.iterator* MakeUIntSetIterator(NativeInterop.StdUIntSet.iterator* a, NativeInterop.StdUIntSetAllocator._Node* _Pnode, NativeInterop.StdUIntSet* _Plist)
    {
        *(int*)a = 0;
        *(int*)((int)a + 4) = (int)_Pnode;
        if (_Plist == null)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)a = (int)_Plist;
        return a;
    }

    /// <summary>
    /// Advances through AdvanceUIntSetConstIterator; the iterator and the const iterator share one
    /// layout, so the pointer cast reads the same words.
    /// </summary>
    internal unsafe static NativeInterop.StdUIntSet.iterator* IncrementUIntSetIterator(NativeInterop.StdUIntSet.iterator* a)
    {
        AdvanceUIntSetConstIterator((NativeInterop.StdUIntSet.const_iterator*)a);
        return a;
    }

    /// <summary>
    /// A null or mismatched container is reported; equality compares only the node pointers.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool UIntSetConstIteratorsEqual(NativeInterop.StdUIntSet.const_iterator* a, NativeInterop.StdUIntSet.const_iterator* _Right)
    {
        uint num = (uint)(*(int*)a);
        if (num == 0 || (int)num != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((int)a + 4) == *(int*)((int)_Right + 4);
    }

    internal unsafe static NativeInterop.StdUIntSetAllocator._Node* GetUIntSetConstIteratorNode(NativeInterop.StdUIntSet.const_iterator* a)
    {
        return (NativeInterop.StdUIntSetAllocator._Node*)*(int*)((int)a + 4);
    }

    /// <summary>
    /// Same construction as MakeUIntSetIterator, for the int map.
    /// </summary>
    internal unsafe static NativeInterop.StdIntMap.iterator* MakeIntMapIterator(NativeInterop.StdIntMap.iterator* a, NativeInterop.StdIntMapAllocator._Node* _Pnode, NativeInterop.StdIntMap* _Plist)
    {
        *(int*)a = 0;
        *(int*)((int)a + 4) = (int)_Pnode;
        if (_Plist == null)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)a = (int)_Plist;
        return a;
    }

    internal unsafe static NativeInterop.StdIntMap.iterator* IncrementIntMapIterator(NativeInterop.StdIntMap.iterator* a)
    {
        AdvanceIntMapConstIterator((NativeInterop.StdIntMap.const_iterator*)a);
        return a;
    }

    /// <summary>
    /// Moves to the previous node through RetreatIntMapConstIterator.
    /// </summary>
    internal unsafe static NativeInterop.StdIntMap.iterator* DecrementIntMapIterator(NativeInterop.StdIntMap.iterator* a)
    {
        RetreatIntMapConstIterator((NativeInterop.StdIntMap.const_iterator*)a);
        return a;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IntMapConstIteratorsEqual(NativeInterop.StdIntMap.const_iterator* a, NativeInterop.StdIntMap.const_iterator* _Right)
    {
        uint num = (uint)(*(int*)a);
        if (num == 0 || (int)num != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((int)a + 4) == *(int*)((int)_Right + 4);
    }

    internal unsafe static NativeInterop.StdIntMapAllocator._Node* GetIntMapConstIteratorNode(NativeInterop.StdIntMap.const_iterator* a)
    {
        return (NativeInterop.StdIntMapAllocator._Node*)*(int*)((int)a + 4);
    }

    /// <summary>
    /// Maximum element count: 1073741823 is the largest count whose byte size fits in 32 bits.
    /// </summary>
    internal unsafe static uint GetIntVectorMaxSize(NativeInterop.StdIntVector* a)
    {
        return 1073741823u;
    }

    /// <summary>
    /// delete needs only the pointer; the count argument plays no part.
    /// </summary>
    internal unsafe static void FreeIntAllocatorStorage(NativeInterop.StdIntAllocator* a, int* _Ptr, uint __unnamed001)
    {
        delete((void*)_Ptr);
    }

    internal unsafe static sbyte* GetIntMapNodeColorPointer(NativeInterop.StdIntMapAllocator._Node* _Pnode)
    {
        return (sbyte*)((int)_Pnode + 16);
    }

    internal unsafe static NativeInterop.StdIntMapAllocator._Node** GetIntMapNodeParent(NativeInterop.StdIntMapAllocator._Node* _Pnode)
    {
        return (NativeInterop.StdIntMapAllocator._Node**)((int)_Pnode + 4);
    }

    internal unsafe static int* GetIntMapNodeKeyValuePointer(NativeInterop.StdIntMapAllocator._Node* _Pnode)
    {
        return (int*)((int)_Pnode + 12);
    }

    internal unsafe static uint GetIntMapMaxSize(NativeInterop.StdIntMap* a)
    {
        return 1073741823u;
    }

    internal unsafe static NativeInterop.IntMapTraits* InitializeIntMapTraits(NativeInterop.IntMapTraits* a, NativeInterop.StdIntLess* _Parg, NativeInterop.StdIntAllocator* _Al)
    {
        return a;
    }

    /// <summary>
    /// Each node is freed by itself; its int key needs no destruction.
    /// </summary>
    internal unsafe static void FreeIntMapNode(NativeInterop.IntMapNodeAllocator* a, NativeInterop.StdIntMapAllocator._Node* _Ptr, uint __unnamed001)
    {
        delete((void*)_Ptr);
    }

    internal unsafe static void DestroyIntMapNodeStorage(NativeInterop.IntMapNodeAllocator* a, NativeInterop.StdIntMapAllocator._Node* _Ptr)
    {
    }

    internal unsafe static void DestroyIntMapNodeSlot(NativeInterop.IntMapNodePointerAllocator* a, NativeInterop.StdIntMapAllocator._Node** _Ptr)
    {
    }

    /// <summary>
    /// Element distance: the byte difference shifted right by 2. Example: 0x1018 and 0x1008 give 16
    /// bytes, so 4. Iterators from different vectors are reported first.
    /// </summary>
    internal unsafe static int IntVectorIteratorDistance(NativeInterop.StdIntVectorIterator* a, NativeInterop.StdIntVectorConstIterator* _Right)
    {
        uint num = (uint)(*(int*)a);
        if (num == 0 || (int)num != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((int)a + 4) - *(int*)((int)_Right + 4) >> 2;
    }

    /// <summary>
    /// Same range check as MakeIntVectorIterator.
    /// </summary>
    internal unsafe static NativeInterop.StdIntVectorConstIterator* MakeIntVectorConstIterator(NativeInterop.StdIntVectorConstIterator* a, int* _Ptr, NativeInterop._Container_base* _Pvector)
    {
        *(int*)a = 0;
        if (_Pvector == null || (uint)(*(int*)((int)_Pvector + 4)) > (uint)_Ptr || (uint)_Ptr > (uint)(*(int*)((int)_Pvector + 8)))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)a = (int)_Pvector;
        *(int*)((int)a + 4) = (int)_Ptr;
        return a;
    }

    internal unsafe static sbyte* GetUIntSetNodeColorPointer(NativeInterop.StdUIntSetAllocator._Node* _Pnode)
    {
        return (sbyte*)((int)_Pnode + 16);
    }

    internal unsafe static NativeInterop.StdUIntSetAllocator._Node** GetUIntSetNodeParent(NativeInterop.StdUIntSetAllocator._Node* _Pnode)
    {
        return (NativeInterop.StdUIntSetAllocator._Node**)((int)_Pnode + 4);
    }

    internal unsafe static uint* GetUIntSetNodeKeyValuePointer(NativeInterop.StdUIntSetAllocator._Node* _Pnode)
    {
        return (uint*)((int)_Pnode + 12);
    }

    /// <summary>
    /// The end iterator points at the set's head sentinel at offset 4.
    /// </summary>
    internal unsafe static NativeInterop.StdUIntSet.iterator* UIntSetEndIterator(NativeInterop.StdUIntSet* a, NativeInterop.StdUIntSet.iterator* b)
    {
        *(int*)((int)b + 4) = *(int*)((int)a + 4);
        *(int*)(b) = (int)a;
        return b;
    }

    internal unsafe static uint GetUIntSetMaxSize(NativeInterop.StdUIntSet* a)
    {
        return 1073741823u;
    }

    /// <summary>
    /// Wraps the node returned by FindUIntSetNode; a null set is reported.
    /// </summary>
    internal unsafe static NativeInterop.StdUIntSet.iterator* FindUIntSet(NativeInterop.StdUIntSet* a, NativeInterop.StdUIntSet.iterator* b, uint* _Keyval)
    {
        NativeInterop.StdUIntSetAllocator._Node* num = FindUIntSetNode(a, _Keyval);
        *(int*)b = 0;
        *(int*)((int)b + 4) = (int)num;
        if (a == null)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)b = (int)a;
        return b;
    }

    /// <summary>
    /// Returns an iterator at the node InsertUIntSetNode gives back; that call decides what happens
    /// with a duplicate key.
    /// </summary>
    internal unsafe static NativeInterop.StdUIntSet.iterator* InsertUIntSet(NativeInterop.StdUIntSet* a, NativeInterop.StdUIntSet.iterator* b, uint* _Keyval)
    {
        NativeInterop.StdUIntSetAllocator._Node* num = InsertUIntSetNode(a, _Keyval);
        *(int*)b = 0;
        *(int*)((int)b + 4) = (int)num;
        if (a == null)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)b = (int)a;
        return b;
    }

    internal unsafe static NativeInterop.StdUIntSetAllocator._Node** GetUIntSetHeadRightSlot(NativeInterop.StdUIntSet* a)
    {
        return (NativeInterop.StdUIntSetAllocator._Node**)(*(int*)((int)a + 4) + 8);
    }

    internal unsafe static NativeInterop.UIntSetTraits* InitializeUIntSetTraits(NativeInterop.UIntSetTraits* a, NativeInterop.StdUIntLess* _Parg, NativeInterop.StdUIntAllocator* _Al)
    {
        return a;
    }

    [SpecialName]
    internal unsafe static NativeInterop.StdUIntAllocator* CopyUIntAllocator(NativeInterop.StdUIntAllocator* a, NativeInterop.StdUIntAllocator* b)
    {
        return a;
    }

    internal unsafe static void FreeUIntSetNode(NativeInterop.UIntSetNodeAllocator* a, NativeInterop.StdUIntSetAllocator._Node* _Ptr, uint __unnamed001)
    {
        delete((void*)_Ptr);
    }

    internal unsafe static void DestroyUIntSetNodeSlot(NativeInterop.UIntSetNodePointerAllocator* a, NativeInterop.StdUIntSetAllocator._Node** _Ptr)
    {
    }

    /// <summary>
    /// Begin iterator over the pointer vector; a first pointer past last is reported.
    /// </summary>
    internal unsafe static NativeInterop.StdPolygonVectorIterator* PolygonVectorBegin(NativeInterop.StdPolygonVector* a, NativeInterop.StdPolygonVectorIterator* b)
    {
        SHP_Polygon** num = (SHP_Polygon**)*(int*)((int)a + 4);
        *(int*)b = 0;
        if ((uint)num > (uint)(*(int*)((int)a + 8)))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)b = (int)a;
        *(int*)((int)b + 4) = (int)num;
        return b;
    }

    internal unsafe static uint GetPolygonVectorMaxSize(NativeInterop.StdPolygonVector* a)
    {
        return 1073741823u;
    }

    /// <summary>
    /// Slots hold raw pointers, so destroying them does nothing and the polygons stay alive.
    /// </summary>
    internal unsafe static void ClearPolygonVectorRange(NativeInterop.StdPolygonVector* a, SHP_Polygon** _First, SHP_Polygon** _Last)
    {
    }

    internal unsafe static void FreePolygonAllocatorStorage(NativeInterop.StdPolygonAllocator* a, SHP_Polygon** _Ptr, uint __unnamed001)
    {
        delete((void*)_Ptr);
    }

    /// <summary>
    /// Same construction as MakeUIntSetIterator, for a const iterator.
    /// </summary>
    internal unsafe static NativeInterop.StdUIntSet.const_iterator* MakeUIntSetConstIterator(NativeInterop.StdUIntSet.const_iterator* a, NativeInterop.StdUIntSetAllocator._Node* _Pnode, NativeInterop.StdUIntSet* _Plist)
    {
        *(int*)a = 0;
        *(int*)((int)a + 4) = (int)_Pnode;
        if (_Plist == null)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)a = (int)_Plist;
        return a;
    }

    internal unsafe static NativeInterop.StdUIntSet.const_iterator* NextUIntSetConstIterator(NativeInterop.StdUIntSet.const_iterator* a)
    {
        AdvanceUIntSetConstIterator(a);
        return a;
    }

    /// <summary>
    /// A null or mismatched container is reported; the result is true when the node pointers
    /// differ.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool UIntSetConstIteratorNotEqual(NativeInterop.StdUIntSet.const_iterator* a, NativeInterop.StdUIntSet.const_iterator* _Right)
    {
        uint num = (uint)(*(int*)a);
        if (num == 0 || (int)num != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((int)a + 4) != *(int*)((int)_Right + 4);
    }

    /// <summary>
    /// Same construction, for a const iterator over the int map.
    /// </summary>
    internal unsafe static NativeInterop.StdIntMap.const_iterator* MakeIntMapConstIterator(NativeInterop.StdIntMap.const_iterator* a, NativeInterop.StdIntMapAllocator._Node* _Pnode, NativeInterop.StdIntMap* _Plist)
    {
        *(int*)a = 0;
        *(int*)((int)a + 4) = (int)_Pnode;
        if (_Plist == null)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)a = (int)_Plist;
        return a;
    }

    internal unsafe static NativeInterop.StdIntMap.const_iterator* NextIntMapConstIterator(NativeInterop.StdIntMap.const_iterator* a)
    {
        AdvanceIntMapConstIterator(a);
        return a;
    }

    internal unsafe static NativeInterop.StdIntMap.const_iterator* PreviousIntMapConstIterator(NativeInterop.StdIntMap.const_iterator* a)
    {
        RetreatIntMapConstIterator(a);
        return a;
    }

    /// <summary>
    /// Accepts a pointer slot from first to last inclusive; anything else, or a null vector, is
    /// reported.
    /// </summary>
    internal unsafe static NativeInterop.StdPolygonVectorIterator* MakePolygonVectorIterator(NativeInterop.StdPolygonVectorIterator* a, SHP_Polygon** _Ptr, NativeInterop._Container_base* _Pvector)
    {
        *(int*)a = 0;
        if (_Pvector == null || (uint)(*(int*)((int)_Pvector + 4)) > (uint)_Ptr || (uint)_Ptr > (uint)(*(int*)((int)_Pvector + 8)))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)a = (int)_Pvector;
        *(int*)((int)a + 4) = (int)_Ptr;
        return a;
    }

    /// <summary>
    /// Slot distance: the byte difference / 4, after checking that both iterators share one vector.
    /// </summary>
    internal unsafe static int PolygonVectorIteratorDistance(NativeInterop.StdPolygonVectorIterator* a, NativeInterop.StdPolygonVectorConstIterator* _Right)
    {
        uint num = (uint)(*(int*)a);
        if (num == 0 || (int)num != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((int)a + 4) - *(int*)((int)_Right + 4) >> 2;
    }

    /// <summary>
    /// Each of these three resets clears only the first word.
    /// </summary>
    internal unsafe static NativeInterop.DequeMeta* ResetDequeMeta(NativeInterop.DequeMeta* a)
    {
        *(int*)a = 0;
        return a;
    }

    internal unsafe static NativeInterop.DequeNode* ResetDequeNode(NativeInterop.DequeNode* a)
    {
        *(int*)a = 0;
        return a;
    }

    internal unsafe static NativeInterop.DequeMap* ResetDequeMap(NativeInterop.DequeMap* a)
    {
        *(int*)a = 0;
        return a;
    }

    internal unsafe static uint GetAllocatorMaxSize(NativeInterop.StdIntAllocator* a)
    {
        return 1073741823u;
    }

    internal unsafe static NativeInterop.DequeAllocator* MakeDequeAllocator(NativeInterop.DequeAllocator* a, NativeInterop.StdIntLess* _Parg, NativeInterop.StdIntAllocator* _Al)
    {
        return a;
    }

    /// <summary>
    /// Same element distance for two const iterators.
    /// </summary>
    internal unsafe static int IntVectorConstIteratorDistance(NativeInterop.StdIntVectorConstIterator* a, NativeInterop.StdIntVectorConstIterator* _Right)
    {
        uint num = (uint)(*(int*)a);
        if (num == 0 || (int)num != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((int)a + 4) - *(int*)((int)_Right + 4) >> 2;
    }

    /// <summary>
    /// Same right-recursive, left-iterative teardown as DestroyIntMapTree; it stops at nil nodes.
    /// </summary>
    internal unsafe static void DestroyUIntSetTree(NativeInterop.StdUIntSet* a, NativeInterop.StdUIntSetAllocator._Node* _Rootnode)
    {
        NativeInterop.StdUIntSetAllocator._Node* node = _Rootnode;
        if (*(sbyte*)((int)_Rootnode + 17) == 0)
        {
            do
            {
                DestroyUIntSetTree(a, (NativeInterop.StdUIntSetAllocator._Node*)*(int*)((int)node + 8));
                node = (NativeInterop.StdUIntSetAllocator._Node*)*(int*)(node);
                delete((void*)_Rootnode);
                _Rootnode = node;
            }
            while (*(sbyte*)((int)node + 17) == 0);
        }
    }

    internal unsafe static NativeInterop.DequeIterator* InitializeDequeIterator(NativeInterop.DequeIterator* a, NativeInterop.StdUIntLess* _Parg, NativeInterop.StdUIntAllocator* _Al)
    {
        return a;
    }

    internal unsafe static uint GetUIntAllocatorMaxSize(NativeInterop.StdUIntAllocator* a)
    {
        return 1073741823u;
    }

    internal unsafe static void DestroyUIntSetNodeStorage(NativeInterop.UIntSetNodeAllocator* a, NativeInterop.StdUIntSetAllocator._Node* _Ptr)
    {
    }

    internal unsafe static uint GetPolygonAllocatorMaxSize(NativeInterop.StdPolygonAllocator* a)
    {
        return 1073741823u;
    }

    /// <summary>
    /// Steps through StepUIntSetConstIterator, a different routine from the one
    /// IncrementUIntSetIterator uses.
    /// </summary>
    internal unsafe static NativeInterop.StdUIntSet.iterator* IncrementUIntSetConstIterator(NativeInterop.StdUIntSet.iterator* a)
    {
        StepUIntSetConstIterator((NativeInterop.StdUIntSet.const_iterator*)a);
        return a;
    }

    /// <summary>
    /// Same inclusive range check as MakePolygonVectorIterator.
    /// </summary>
    internal unsafe static NativeInterop.StdPolygonVectorConstIterator* MakePolygonVectorConstIterator(NativeInterop.StdPolygonVectorConstIterator* a, SHP_Polygon** _Ptr, NativeInterop._Container_base* _Pvector)
    {
        *(int*)a = 0;
        if (_Pvector == null || (uint)(*(int*)((int)_Pvector + 4)) > (uint)_Ptr || (uint)_Ptr > (uint)(*(int*)((int)_Pvector + 8)))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)a = (int)_Pvector;
        *(int*)((int)a + 4) = (int)_Ptr;
        return a;
    }

    internal unsafe static int PolygonVectorConstIteratorDistance(NativeInterop.StdPolygonVectorConstIterator* a, NativeInterop.StdPolygonVectorConstIterator* _Right)
    {
        uint num = (uint)(*(int*)a);
        if (num == 0 || (int)num != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((int)a + 4) - *(int*)((int)_Right + 4) >> 2;
    }

    /// <summary>
    /// Fills a node in place: links, the key copied from *_Val, color _Carg, and is-nil 0, so the
    /// node counts as a real element rather than a head.
    /// </summary>
    internal unsafe static NativeInterop.StdIntMapAllocator._Node* CreateIntMapNode(NativeInterop.StdIntMapAllocator._Node* a, NativeInterop.StdIntMapAllocator._Node* _Larg, NativeInterop.StdIntMapAllocator._Node* _Parg, NativeInterop.StdIntMapAllocator._Node* _Rarg, int* _Val, sbyte _Carg)
    {
        *(int*)a = (int)_Larg;
        *(int*)((int)a + 4) = (int)_Parg;
        *(int*)((int)a + 8) = (int)_Rarg;
        *(int*)((int)a + 12) = *_Val;
        *(sbyte*)((int)a + 16) = _Carg;
        *(sbyte*)((int)a + 17) = 0;
        return a;
    }

    /// <summary>
    /// Same node fill for the unsigned set.
    /// </summary>
    internal unsafe static NativeInterop.StdUIntSetAllocator._Node* CreateUIntSetNode(NativeInterop.StdUIntSetAllocator._Node* a, NativeInterop.StdUIntSetAllocator._Node* _Larg, NativeInterop.StdUIntSetAllocator._Node* _Parg, NativeInterop.StdUIntSetAllocator._Node* _Rarg, uint* _Val, sbyte _Carg)
    {
        *(int*)a = (int)_Larg;
        *(int*)((int)a + 4) = (int)_Parg;
        *(int*)((int)a + 8) = (int)_Rarg;
        *(int*)((int)a + 12) = *(int*)_Val;
        *(sbyte*)((int)a + 16) = _Carg;
        *(sbyte*)((int)a + 17) = 0;
        return a;
    }

    internal unsafe static NativeInterop.DequeIndex* ResetDequeIndex(NativeInterop.DequeIndex* a)
    {
        *(int*)a = 0;
        return a;
    }

    internal unsafe static NativeInterop.StdIntMapAllocator* InitializeRawAllocator(NativeInterop.StdIntMapAllocator* a, NativeInterop.StdIntLess* _Parg, NativeInterop.StdIntAllocator* _Al)
    {
        return a;
    }

    /// <summary>
    /// Copies the node pointer into the slot unless the slot address is null.
    /// </summary>
    internal unsafe static void AssignIntMapValue(NativeInterop.IntMapNodePointerAllocator* a, NativeInterop.StdIntMapAllocator._Node** _Ptr, NativeInterop.StdIntMapAllocator._Node** _Val)
    {
        if (_Ptr != null)
        {
            *(int*)_Ptr = *(int*)_Val;
        }
    }

    internal unsafe static NativeInterop.StdUIntSetAllocator* InitializeSetAllocator(NativeInterop.StdUIntSetAllocator* a, NativeInterop.StdUIntLess* _Parg, NativeInterop.StdUIntAllocator* _Al)
    {
        return a;
    }

    internal unsafe static void AssignUIntSetValue(NativeInterop.UIntSetNodePointerAllocator* a, NativeInterop.StdUIntSetAllocator._Node** _Ptr, NativeInterop.StdUIntSetAllocator._Node** _Val)
    {
        if (_Ptr != null)
        {
            *(int*)_Ptr = *(int*)_Val;
        }
    }

    internal unsafe static NativeInterop.StdUIntSet.const_iterator* IncrementConstIterator(NativeInterop.StdUIntSet.const_iterator* a)
    {
        StepUIntSetConstIterator(a);
        return a;
    }

    internal unsafe static NativeInterop.IntMapCompareBase* InitializeIntMapCompareBase(NativeInterop.IntMapCompareBase* a, NativeInterop.StdIntLess _Parg)
    {
        return a;
    }

    internal unsafe static NativeInterop.UIntSetCompareBase* InitializeUIntSetCompareBase(NativeInterop.UIntSetCompareBase* a, NativeInterop.StdUIntLess _Parg)
    {
        return a;
    }

    /// <summary>
    /// Copies [_First, _Last) to _Dest and returns the end of the copy. Example: 3 ints from 0x1000
    /// to 0x100C copied to 0x2000 move 12 bytes and return 0x200C. An empty range copies nothing
    /// and returns _Dest.
    /// </summary>
    internal unsafe static int* CopyIntRange(int* _First, int* _Last, int* _Dest)
    {
        int num = (int)_Last - (int)_First >> 2;
        int num2 = num * 4;
        int num3 = num2 + (int)_Dest;
        if (num > 0)
        {
            memmove_s((void*)_Dest, (uint)num2, (void*)_First, (uint)num2);
        }
        return (int*)num3;
    }

    /// <summary>
    /// Counts the steps from _First to _Last through ComputeUIntSetRangeDistance, which walks the
    /// set in both directions as a bidirectional iterator; the count is passed back through _Off.
    /// </summary>
    internal unsafe static void CountUIntSetRange(NativeInterop.StdUIntSet.iterator _First, NativeInterop.StdUIntSet.iterator _Last, uint* _Off)
    {
        ComputeUIntSetRangeDistance(_First, _Last, _Off, default(NativeInterop.bidirectional_iterator_tag));
    }

    internal unsafe static void DestroyIntRange(int* _First, int* _Last, NativeInterop.StdIntAllocator* _Al)
    {
    }

    /// <summary>
    /// Same fill as FillInts, without a return value.
    /// </summary>
    internal unsafe static void FillIntRange(int* _First, uint _Count, int* _Val, NativeInterop.StdIntAllocator* _Al)
    {
        int* num = _First;
        uint num2 = _Count;
        if (_Count != 0)
        {
            do
            {
                *(int*)num = *(int*)_Val;
                num2--;
                num = (int*)(4 + (int)num);
            }
            while (num2 != 0);
        }
    }

    /// <summary>
    /// Writes the same polygon pointer into _Count slots.
    /// </summary>
    internal unsafe static void FillPolygonRange(SHP_Polygon** _First, uint _Count, SHP_Polygon** _Val, NativeInterop.StdPolygonAllocator* _Al)
    {
        SHP_Polygon** num = _First;
        uint num2 = _Count;
        if (_Count != 0)
        {
            do
            {
                *(int*)num = *(int*)_Val;
                num2--;
                num = (SHP_Polygon**)(4 + (int)num);
            }
            while (num2 != 0);
        }
    }

    /// <summary>
    /// Copies the range so that it starts at _Ptr and returns the end of the copy; memmove_s keeps
    /// overlapping moves inside one vector correct.
    /// </summary>
    internal unsafe static int* MoveIntRangeForward(NativeInterop.StdIntVector* a, int* _First, int* _Last, int* _Ptr)
    {
        int num = (int)_Last - (int)_First >> 2;
        int num2 = num * 4;
        int num3 = num2 + (int)_Ptr;
        if (num > 0)
        {
            memmove_s((void*)_Ptr, (uint)num2, (void*)_First, (uint)num2);
        }
        return (int*)num3;
    }

    /// <summary>
    /// Fills [_First, _Last) with *_Val; an equal pair writes nothing. _Last has to be reachable
    /// from _First in 4-byte steps.
    /// </summary>
    internal unsafe static void FillIntRangeFromValue(int* _First, int* _Last, int* _Val)
    {
        int* num = _First;
        if (_First != _Last)
        {
            do
            {
                *(int*)num = *(int*)_Val;
                num = (int*)((int)num + 4);
            }
            while (num != _Last);
        }
    }

    /// <summary>
    /// Treats _Dest as the end of the destination: the block lands in [_Dest − bytes, _Dest), and
    /// that start is returned. Example: 2 ints with _Dest 0x2010 copy 8 bytes to 0x2008 and return
    /// 0x2008.
    /// </summary>
    internal unsafe static int* MoveIntRangeBackward(int* _First, int* _Last, int* _Dest)
    {
        int num = (int)_Last - (int)_First >> 2;
        int num2 = num * 4;
        int* num3 = (int*)((int)_Dest - num2);
        if (num > 0)
        {
            memmove_s((void*)num3, (uint)num2, (void*)_First, (uint)num2);
        }
        return num3;
    }

    internal unsafe static void DestroyIntMapNodeValue(NativeInterop.StdIntMapAllocator._Node* _Ptr)
    {
    }

    internal unsafe static void DestroyIntMapNodePointer(NativeInterop.StdIntMapAllocator._Node** _Ptr)
    {
    }

    /// <summary>
    /// Swaps two bytes through a temporary.
    /// </summary>
    internal unsafe static void SwapChars(sbyte* _Left, sbyte* _Right)
    {
        sbyte b = *_Left;
        *_Left = *_Right;
        *_Right = b;
    }

    internal unsafe static void DestroyUIntSetNodePointer(NativeInterop.StdUIntSetAllocator._Node** _Ptr)
    {
    }

    /// <summary>
    /// The pointer slots need no destruction; the polygons are untouched.
    /// </summary>
    internal unsafe static void DestroyPolygonRange(SHP_Polygon** _First, SHP_Polygon** _Last, NativeInterop.StdPolygonAllocator* _Al)
    {
    }

    /// <summary>
    /// Forward pointer move: copies to start at _Ptr and returns the end of the copy.
    /// </summary>
    internal unsafe static SHP_Polygon** MovePolygonRangeForward(NativeInterop.StdPolygonVector* a, SHP_Polygon** _First, SHP_Polygon** _Last, SHP_Polygon** _Ptr)
    {
        int num = (int)_Last - (int)_First >> 2;
        int num2 = num * 4;
        int num3 = num2 + (int)_Ptr;
        if (num > 0)
        {
            memmove_s((void*)_Ptr, (uint)num2, (void*)_First, (uint)num2);
        }
        return (SHP_Polygon**)num3;
    }

    /// <summary>
    /// Fills [_First, _Last) with one polygon pointer.
    /// </summary>
    internal unsafe static void FillPolygonRangeFromValue(SHP_Polygon** _First, SHP_Polygon** _Last, SHP_Polygon** _Val)
    {
        SHP_Polygon** num = _First;
        if (_First != _Last)
        {
            do
            {
                *(int*)num = *(int*)_Val;
                num = (SHP_Polygon**)((int)num + 4);
            }
            while (num != _Last);
        }
    }

    /// <summary>
    /// Backward pointer move: _Dest is the end of the destination, and the start of the copied
    /// block is returned.
    /// </summary>
    internal unsafe static SHP_Polygon** MovePolygonRangeBackward(SHP_Polygon** _First, SHP_Polygon** _Last, SHP_Polygon** _Dest)
    {
        int num = (int)_Last - (int)_First >> 2;
        int num2 = num * 4;
        SHP_Polygon** num3 = (SHP_Polygon**)((int)_Dest - num2);
        if (num > 0)
        {
            memmove_s((void*)num3, (uint)num2, (void*)_First, (uint)num2);
        }
        return num3;
    }

    internal unsafe static NativeInterop.IntMapNodePointerAllocator* CopyIntMapNodePointerAllocator(NativeInterop.IntMapNodePointerAllocator* a, NativeInterop.StdIntAllocator* b)
    {
        return a;
    }

    internal unsafe static NativeInterop.UIntSetNodePointerAllocator* CopyUIntSetNodePointerAllocator(NativeInterop.UIntSetNodePointerAllocator* a, NativeInterop.StdUIntAllocator* b)
    {
        return a;
    }

    internal unsafe static void DestroyUIntSetNodeValue(NativeInterop.StdUIntSetAllocator._Node* _Ptr)
    {
    }

    internal unsafe static NativeInterop.IntMapNodeAllocator* CopyIntMapNodeAllocator(NativeInterop.IntMapNodeAllocator* a, NativeInterop.StdIntAllocator* b)
    {
        return a;
    }

    /// <summary>
    /// Writes the node pointer only when the slot address is not null.
    /// </summary>
    internal unsafe static void AssignIntMapPointer(NativeInterop.StdIntMapAllocator._Node** _Ptr, NativeInterop.StdIntMapAllocator._Node** _Val)
    {
        if (_Ptr != null)
        {
            *(int*)_Ptr = *(int*)_Val;
        }
    }

    internal unsafe static NativeInterop.UIntSetNodeAllocator* CopyUIntSetNodeAllocator(NativeInterop.UIntSetNodeAllocator* a, NativeInterop.StdUIntAllocator* b)
    {
        return a;
    }

    internal unsafe static void AssignUIntSetPointer(NativeInterop.StdUIntSetAllocator._Node** _Ptr, NativeInterop.StdUIntSetAllocator._Node** _Val)
    {
        if (_Ptr != null)
        {
            *(int*)_Ptr = *(int*)_Val;
        }
    }

    /// <summary>
    /// Reads the raw element pointer held at the iterator address.
    /// </summary>
    internal unsafe static int* UnwrapIntPointer(int** _It)
    {
        return (int*)*(int*)_It;
    }

    internal unsafe static NativeInterop.random_access_iterator_tag* ForwardRandomAccessTag(NativeInterop.random_access_iterator_tag* a, int** b, int** f)
    {
        return a;
    }

    /// <summary>
    /// Tag values carry no data, so a default instance is returned.
    /// </summary>
    internal unsafe static NativeInterop._Scalar_ptr_iterator_tag MakeScalarPtrIteratorTag(int** a, int** b)
    {
        return default(NativeInterop._Scalar_ptr_iterator_tag);
    }

    /// <summary>
    /// Forward copy to _Dest, returning the end of the copy, as in CopyIntRange.
    /// </summary>
    internal unsafe static int* MoveIntRangeScalar(int* _First, int* _Last, int* _Dest, NativeInterop.random_access_iterator_tag __unnamed003, NativeInterop._Scalar_ptr_iterator_tag __unnamed004, NativeInterop._Range_checked_iterator_tag __unnamed005)
    {
        int num = (int)_Last - (int)_First >> 2;
        int num2 = num * 4;
        int num3 = num2 + (int)_Dest;
        if (num > 0)
        {
            memmove_s((void*)_Dest, (uint)num2, (void*)_First, (uint)num2);
        }
        return (int*)num3;
    }

    internal unsafe static NativeInterop.bidirectional_iterator_tag* ForwardBidirectionalTag(NativeInterop.bidirectional_iterator_tag* a, NativeInterop.StdUIntSet.iterator* b)
    {
        return a;
    }

    internal unsafe static void DestroyIntRange(int* _First, int* _Last, NativeInterop.StdIntAllocator* _Al, NativeInterop._Scalar_ptr_iterator_tag __unnamed003)
    {
    }

    /// <summary>
    /// Writes *_Val into _Count ints from _First.
    /// </summary>
    internal unsafe static void FillIntRangeScalar(int* _First, uint _Count, int* _Val, NativeInterop.StdIntAllocator* __unnamed003, NativeInterop._Scalar_ptr_iterator_tag __unnamed004, NativeInterop._Range_checked_iterator_tag __unnamed005)
    {
        int* num = _First;
        uint num2 = _Count;
        if (_Count != 0)
        {
            do
            {
                *(int*)num = *(int*)_Val;
                num2--;
                num = (int*)(4 + (int)num);
            }
            while (num2 != 0);
        }
    }

    internal unsafe static NativeInterop._Scalar_ptr_iterator_tag MakeScalarPointerTag(SHP_Polygon*** a, SHP_Polygon*** b)
    {
        return default(NativeInterop._Scalar_ptr_iterator_tag);
    }

    /// <summary>
    /// Writes one polygon pointer into _Count slots.
    /// </summary>
    internal unsafe static void FillPolygonRangeScalar(SHP_Polygon** _First, uint _Count, SHP_Polygon** _Val, NativeInterop.StdPolygonAllocator* __unnamed003, NativeInterop._Scalar_ptr_iterator_tag __unnamed004, NativeInterop._Range_checked_iterator_tag __unnamed005)
    {
        SHP_Polygon** num = _First;
        uint num2 = _Count;
        if (_Count != 0)
        {
            do
            {
                *(int*)num = *(int*)_Val;
                num2--;
                num = (SHP_Polygon**)(4 + (int)num);
            }
            while (num2 != 0);
        }
    }

    /// <summary>
    /// Forward copy that returns _Dest plus the byte count.
    /// </summary>
    internal unsafe static int* MoveIntRangeChecked(int* _First, int* _Last, int* _Dest, NativeInterop.StdIntAllocator* _Al)
    {
        int num = (int)_Last - (int)_First >> 2;
        int num2 = num * 4;
        int num3 = num2 + (int)_Dest;
        if (num > 0)
        {
            memmove_s((void*)_Dest, (uint)num2, (void*)_First, (uint)num2);
        }
        return (int*)num3;
    }

    /// <summary>
    /// Fills [_First, _Last) with *_Val, advancing _First itself.
    /// </summary>
    internal unsafe static void FillIntRangeChecked(int* _First, int* _Last, int* _Val)
    {
        if (_First != _Last)
        {
            do
            {
                *(int*)_First = *(int*)_Val;
                _First = (int*)((int)_First + 4);
            }
            while (_First != _Last);
        }
    }

    internal unsafe static NativeInterop._Undefined_move_tag MakeUndefinedMoveTag(int** a)
    {
        return default(NativeInterop._Undefined_move_tag);
    }

    /// <summary>
    /// Backward form: the copy ends at _Dest, and its start is returned.
    /// </summary>
    internal unsafe static int* MoveIntRangeUndefined(int* _First, int* _Last, int* _Dest, NativeInterop.random_access_iterator_tag _First_dest_cat, NativeInterop._Undefined_move_tag __unnamed004, NativeInterop._Range_checked_iterator_tag __unnamed005)
    {
        int num = (int)_Last - (int)_First >> 2;
        int num2 = num * 4;
        int* num3 = (int*)((int)_Dest - num2);
        if (num > 0)
        {
            memmove_s((void*)num3, (uint)num2, (void*)_First, (uint)num2);
        }
        return num3;
    }

    internal unsafe static void DestroyPolygonRange(SHP_Polygon** _First, SHP_Polygon** _Last, NativeInterop.StdPolygonAllocator* _Al, NativeInterop._Scalar_ptr_iterator_tag __unnamed003)
    {
    }

    /// <summary>
    /// Forward pointer copy that returns the end of the destination.
    /// </summary>
    internal unsafe static SHP_Polygon** MovePolygonRangeChecked(SHP_Polygon** _First, SHP_Polygon** _Last, SHP_Polygon** _Dest, NativeInterop.StdPolygonAllocator* _Al)
    {
        int num = (int)_Last - (int)_First >> 2;
        int num2 = num * 4;
        int num3 = num2 + (int)_Dest;
        if (num > 0)
        {
            memmove_s((void*)_Dest, (uint)num2, (void*)_First, (uint)num2);
        }
        return (SHP_Polygon**)num3;
    }

    internal unsafe static SHP_Polygon** UnwrapPolygonPointer(SHP_Polygon*** _It)
    {
        return (SHP_Polygon**)*(int*)_It;
    }

    /// <summary>
    /// Fills [_First, _Last) with one polygon pointer.
    /// </summary>
    internal unsafe static void FillPolygonRangeChecked(SHP_Polygon** _First, SHP_Polygon** _Last, SHP_Polygon** _Val)
    {
        if (_First != _Last)
        {
            do
            {
                *(int*)_First = *(int*)_Val;
                _First = (SHP_Polygon**)((int)_First + 4);
            }
            while (_First != _Last);
        }
    }

    internal unsafe static NativeInterop.random_access_iterator_tag* ForwardRandomAccessPolygonTag(NativeInterop.random_access_iterator_tag* a, SHP_Polygon*** b, SHP_Polygon*** f)
    {
        return a;
    }

    internal unsafe static NativeInterop._Undefined_move_tag MakeUndefinedPolygonTag(SHP_Polygon*** a)
    {
        return default(NativeInterop._Undefined_move_tag);
    }

    /// <summary>
    /// Backward pointer copy ending at _Dest; returns the start of the block.
    /// </summary>
    internal unsafe static SHP_Polygon** MovePolygonRangeUndefined(SHP_Polygon** _First, SHP_Polygon** _Last, SHP_Polygon** _Dest, NativeInterop.random_access_iterator_tag _First_dest_cat, NativeInterop._Undefined_move_tag __unnamed004, NativeInterop._Range_checked_iterator_tag __unnamed005)
    {
        int num = (int)_Last - (int)_First >> 2;
        int num2 = num * 4;
        SHP_Polygon** num3 = (SHP_Polygon**)((int)_Dest - num2);
        if (num > 0)
        {
            memmove_s((void*)num3, (uint)num2, (void*)_First, (uint)num2);
        }
        return num3;
    }

    internal unsafe static int* UnwrapIntPointer(int** _It, NativeInterop._Unchanged_checked_iterator_base_type_tag __unnamed001)
    {
        return (int*)*(int*)_It;
    }

    /// <summary>
    /// Writes *_Val into _Count ints without any range check.
    /// </summary>
    internal unsafe static void FillIntRangeNoCheck(int* _First, uint _Count, int* _Val)
    {
        int* num = _First;
        uint num2 = _Count;
        if (_Count != 0)
        {
            do
            {
                *(int*)num = *(int*)_Val;
                num2--;
                num = (int*)(4 + (int)num);
            }
            while (num2 != 0);
        }
    }

    /// <summary>
    /// Writes one pointer into _Count slots without any range check.
    /// </summary>
    internal unsafe static void FillPolygonRangeNoCheck(SHP_Polygon** _First, uint _Count, SHP_Polygon** _Val)
    {
        SHP_Polygon** num = _First;
        uint num2 = _Count;
        if (_Count != 0)
        {
            do
            {
                *(int*)num = *(int*)_Val;
                num2--;
                num = (SHP_Polygon**)(4 + (int)num);
            }
            while (num2 != 0);
        }
    }

    /// <summary>
    /// Forward copy that returns _Dest plus the byte count.
    /// </summary>
    internal unsafe static int* MoveIntRangeUndefinedChecked(int* _First, int* _Last, int* _Dest, NativeInterop.StdIntAllocator* _Al, NativeInterop._Undefined_move_tag __unnamed004, NativeInterop._Range_checked_iterator_tag __unnamed005)
    {
        int num = (int)_Last - (int)_First >> 2;
        int num2 = num * 4;
        int num3 = num2 + (int)_Dest;
        if (num > 0)
        {
            memmove_s((void*)_Dest, (uint)num2, (void*)_First, (uint)num2);
        }
        return (int*)num3;
    }

    /// <summary>
    /// Treats _Dest as the end of the destination, like MoveIntRangeBackward, and returns the start
    /// of the copied block.
    /// </summary>
    internal unsafe static int* MoveIntRangeRandomAccess(int* _First, int* _Last, int* _Dest, NativeInterop.random_access_iterator_tag __unnamed003, NativeInterop._Scalar_ptr_iterator_tag __unnamed004, NativeInterop._Range_checked_iterator_tag __unnamed005)
    {
        int num = (int)_Last - (int)_First >> 2;
        int num2 = num * 4;
        int* num3 = (int*)((int)_Dest - num2);
        if (num > 0)
        {
            memmove_s((void*)num3, (uint)num2, (void*)_First, (uint)num2);
        }
        return num3;
    }

    /// <summary>
    /// Forward pointer copy that returns the end of the destination.
    /// </summary>
    internal unsafe static SHP_Polygon** MovePolygonRangeUndefinedChecked(SHP_Polygon** _First, SHP_Polygon** _Last, SHP_Polygon** _Dest, NativeInterop.StdPolygonAllocator* _Al, NativeInterop._Undefined_move_tag __unnamed004, NativeInterop._Range_checked_iterator_tag __unnamed005)
    {
        int num = (int)_Last - (int)_First >> 2;
        int num2 = num * 4;
        int num3 = num2 + (int)_Dest;
        if (num > 0)
        {
            memmove_s((void*)_Dest, (uint)num2, (void*)_First, (uint)num2);
        }
        return (SHP_Polygon**)num3;
    }

    internal unsafe static SHP_Polygon** UnwrapPolygonPointer(SHP_Polygon*** _It, NativeInterop._Unchanged_checked_iterator_base_type_tag __unnamed001)
    {
        return (SHP_Polygon**)*(int*)_It;
    }

    /// <summary>
    /// Backward pointer copy: the block ends at _Dest, and its start is returned.
    /// </summary>
    internal unsafe static SHP_Polygon** MovePolygonRangeRandomAccess(SHP_Polygon** _First, SHP_Polygon** _Last, SHP_Polygon** _Dest, NativeInterop.random_access_iterator_tag __unnamed003, NativeInterop._Scalar_ptr_iterator_tag __unnamed004, NativeInterop._Range_checked_iterator_tag __unnamed005)
    {
        int num = (int)_Last - (int)_First >> 2;
        int num2 = num * 4;
        SHP_Polygon** num3 = (SHP_Polygon**)((int)_Dest - num2);
        if (num > 0)
        {
            memmove_s((void*)num3, (uint)num2, (void*)_First, (uint)num2);
        }
        return num3;
    }

    internal unsafe static NativeInterop.random_access_iterator_tag* ForwardRandomAccessIntTag(NativeInterop.random_access_iterator_tag* a, int** b)
    {
        return a;
    }

    /// <summary>
    /// Writes *_Val into _Count ints.
    /// </summary>
    internal unsafe static void FillIntsChecked(int* _First, uint _Count, int* _Val, NativeInterop.random_access_iterator_tag __unnamed003, NativeInterop._Range_checked_iterator_tag __unnamed004)
    {
        int* num = _First;
        uint num2 = _Count;
        if (_Count != 0)
        {
            do
            {
                *(int*)num = *(int*)_Val;
                num2--;
                num = (int*)(4 + (int)num);
            }
            while (num2 != 0);
        }
    }

    internal unsafe static NativeInterop.random_access_iterator_tag* ForwardRandomAccessPolygonPtrTag(NativeInterop.random_access_iterator_tag* a, SHP_Polygon*** b)
    {
        return a;
    }

    /// <summary>
    /// Writes one polygon pointer into _Count slots.
    /// </summary>
    internal unsafe static void FillPolygonsChecked(SHP_Polygon** _First, uint _Count, SHP_Polygon** _Val, NativeInterop.random_access_iterator_tag __unnamed003, NativeInterop._Range_checked_iterator_tag __unnamed004)
    {
        SHP_Polygon** num = _First;
        uint num2 = _Count;
        if (_Count != 0)
        {
            do
            {
                *(int*)num = *(int*)_Val;
                num2--;
                num = (SHP_Polygon**)(4 + (int)num);
            }
            while (num2 != 0);
        }
    }

    /// <summary>
    /// Forward copy that returns _Dest plus the byte count.
    /// </summary>
    internal unsafe static int* MoveIntRangeAllocator(int* _First, int* _Last, int* _Dest, NativeInterop.StdIntAllocator* _Al)
    {
        int num = (int)_Last - (int)_First >> 2;
        int num2 = num * 4;
        int num3 = num2 + (int)_Dest;
        if (num > 0)
        {
            memmove_s((void*)_Dest, (uint)num2, (void*)_First, (uint)num2);
        }
        return (int*)num3;
    }

    /// <summary>
    /// Forward pointer copy that returns the end of the destination.
    /// </summary>
    internal unsafe static SHP_Polygon** MovePolygonRangeAllocator(SHP_Polygon** _First, SHP_Polygon** _Last, SHP_Polygon** _Dest, NativeInterop.StdPolygonAllocator* _Al)
    {
        int num = (int)_Last - (int)_First >> 2;
        int num2 = num * 4;
        int num3 = num2 + (int)_Dest;
        if (num > 0)
        {
            memmove_s((void*)_Dest, (uint)num2, (void*)_First, (uint)num2);
        }
        return (SHP_Polygon**)num3;
    }

    /// <summary>
    /// Writes *_Val into _Count ints, advancing _First and _Count themselves.
    /// </summary>
    internal unsafe static void FillIntsChecked(int* _First, uint _Count, int* _Val, NativeInterop._Range_checked_iterator_tag __unnamed003)
    {
        if (_Count != 0)
        {
            do
            {
                *_First = *_Val;
                _Count--;
                _First = (int*)((int)_First + 4);
            }
            while (_Count != 0);
        }
    }

    /// <summary>
    /// Writes one pointer into _Count slots, advancing the arguments themselves.
    /// </summary>
    internal unsafe static void FillPolygonsChecked(SHP_Polygon** _First, uint _Count, SHP_Polygon** _Val, NativeInterop._Range_checked_iterator_tag __unnamed003)
    {
        if (_Count != 0)
        {
            do
            {
                *(int*)_First = *(int*)_Val;
                _Count--;
                _First = (SHP_Polygon**)((int)_First + 4);
            }
            while (_Count != 0);
        }
    }

    /// <summary>
    /// Forward copy that returns _Dest plus the byte count.
    /// </summary>
    internal unsafe static int* MoveIntRangeScalarAllocator(int* _First, int* _Last, int* _Dest, NativeInterop.StdIntAllocator* __unnamed003, NativeInterop._Scalar_ptr_iterator_tag __unnamed004, NativeInterop._Range_checked_iterator_tag __unnamed005)
    {
        int num = (int)_Last - (int)_First >> 2;
        int num2 = num * 4;
        int num3 = num2 + (int)_Dest;
        if (num > 0)
        {
            memmove_s((void*)_Dest, (uint)num2, (void*)_First, (uint)num2);
        }
        return (int*)num3;
    }

    /// <summary>
    /// Forward pointer copy that returns the end of the destination.
    /// </summary>
    internal unsafe static SHP_Polygon** MovePolygonRangeScalarAllocator(SHP_Polygon** _First, SHP_Polygon** _Last, SHP_Polygon** _Dest, NativeInterop.StdPolygonAllocator* __unnamed003, NativeInterop._Scalar_ptr_iterator_tag __unnamed004, NativeInterop._Range_checked_iterator_tag __unnamed005)
    {
        int num = (int)_Last - (int)_First >> 2;
        int num2 = num * 4;
        int num3 = num2 + (int)_Dest;
        if (num > 0)
        {
            memmove_s((void*)_Dest, (uint)num2, (void*)_First, (uint)num2);
        }
        return (SHP_Polygon**)num3;
    }

    /// <summary>
    /// Unpacks a 1-bit-per-pixel image into one byte per pixel and inverts each bit: a set bit
    /// becomes 0 and a clear bit becomes 1. The output is height rows of strideout bytes from
    /// AllocateMemory, and the caller receives that buffer.
    /// </summary>
    internal unsafe static byte* convert_bitplane_to_byteplane(byte* bitplane, int width, int height, int stridein, int strideout)
    {
        // strideout has to be at least width for a row to fit; only the first width bytes of each
        // row are written.
        byte* result = (byte*)AllocateMemory((uint)(height * strideout));
        if (0 < height)
        {
            int num = 0;
            byte* ptr = result;
            uint num2 = (uint)height;
            do
            {
                // Pixel i sits in byte i >> 3 of its row, most significant bit first, because ~i &
                // 7 equals 7 − (i mod 8). Example: i = 10 reads byte 1 shifted right by 5.
                int i = 0;
                if (0 < width)
                {
                    do
                    {
                        *(sbyte*)(ptr + i) = unchecked((sbyte)(~(*(bitplane + num + (i >> 3)) >> (~i & 7)) & 1));
                        i++;
                    }
                    while (i < width);
                }
                // Input rows advance by stridein and output rows by strideout, so padding on
                // either side is skipped.
                num += stridein;
                ptr += strideout;
                num2--;
            }
            while (num2 != 0);
        }
        return result;
    }

    /// <summary>
    /// Expands one byte per pixel into three bytes per pixel: a nonzero byte becomes black (0, 0,
    /// 0) and zero becomes white (255, 255, 255). strideout has to be at least 3 × width.
    /// </summary>
    internal unsafe static byte* convert_byteplane_to_rgbplane(byte* byteplane, int width, int height, int stridein, int strideout)
    {
        byte* result = (byte*)AllocateMemory((uint)(height * strideout));
        if (0 < height)
        {
            byte* ptr = byteplane;
            byte* ptr2 = result;
            uint num = (uint)height;
            do
            {
                byte* ptr3 = ptr2;
                byte* ptr4 = ptr;
                if (0 < width)
                {
                    uint num2 = (uint)width;
                    do
                    {
                        if (*ptr4 != 0)
                        {
                            *(sbyte*)(ptr3 + 2) = 0;
                            *(sbyte*)(ptr3 + 1) = 0;
                            *(sbyte*)ptr3 = 0;
                        }
                        else
                        {
                            *(sbyte*)(ptr3 + 2) = unchecked((sbyte)255);
                            *(sbyte*)(ptr3 + 1) = unchecked((sbyte)255);
                            *(sbyte*)ptr3 = unchecked((sbyte)255);
                        }
                        // Three output bytes per input byte.
                        ptr3 = 3 + ptr3;
                        ptr4++;
                        num2--;
                    }
                    while (num2 != 0);
                }
                ptr2 += strideout;
                ptr += stridein;
                num--;
            }
            while (num != 0);
        }
        return result;
    }

    /// <summary>
    /// Expands packed bits straight into three-byte pixels: a set bit gives 255 in all three bytes
    /// and a clear bit gives 0. This equals convert_bitplane_to_byteplane followed by
    /// convert_byteplane_to_rgbplane, because the two inversions cancel.
    /// </summary>
    internal unsafe static byte* convert_bitplane_to_rgbplane(byte* bitplane, int width, int height, int stridein, int strideout)
    {
        byte* result = (byte*)AllocateMemory((uint)(height * strideout));
        if (0 < height)
        {
            byte* ptr = result;
            byte* ptr2 = bitplane;
            uint num = (uint)height;
            do
            {
                byte* ptr3 = ptr;
                int i = 0;
                if (0 < width)
                {
                    do
                    {
                        // The bit is taken as 0 or 1 and multiplied by 255; for example, bit 1
                        // gives 255.
                        byte b = (byte)(((uint)(*((i >> 3) + ptr2)) >> (~i & 7) & 1u) * 255u);
                        *(byte*)(ptr3 + 2) = b;
                        *(byte*)(ptr3 + 1) = b;
                        *ptr3 = b;
                        ptr3 = 3 + ptr3;
                        i++;
                    }
                    while (i < width);
                }
                ptr2 += stridein;
                ptr += strideout;
                num--;
            }
            while (num != 0);
        }
        return result;
    }

    /// <summary>
    /// Packs three-byte pixels into 1 bit per pixel, most significant bit first, reading only the
    /// first byte of each pixel. Each pixel copies the bit of that byte at its own bit position, so
    /// 255 gives 1 and 0 gives 0, while other values depend on where i falls. stridein has to be at
    /// least 3 × width and strideout at least (width + 7) / 8.
    /// </summary>
    internal unsafe static byte* convert_rgbplane_to_bitplane(byte* rgbplane, int width, int height, int stridein, int strideout)
    {
        byte* result = (byte*)AllocateMemory((uint)(height * strideout));
        if (0 < height)
        {
            byte* ptr = result;
            byte* ptr2 = rgbplane;
            uint num = (uint)height;
            do
            {
                byte* ptr3 = ptr2;
                int i = 0;
                if (0 < width)
                {
                    do
                    {
                        // Mask for pixel i is bit 7 − (i mod 8). Example: i = 9 gives 1 << 6 =
                        // 0x40, applied to byte 1 of the output row.
                        byte b = unchecked((byte)(1 << (~i & 7)));
                        // Clears the pixel's bit in the output byte, then ORs in the same bit of
                        // the pixel's first byte, leaving the other bits as they were. Example: a
                        // first byte of 200 (binary 11001000) with mask 0x40 sets the bit.
                        byte* ptr4 = (byte*)((i >> 3) + ptr);
                        *(sbyte*)ptr4 = unchecked((sbyte)((~b & *ptr4) | (uint)(*ptr3 & b)));
                        ptr3 = 3 + ptr3;
                        i++;
                    }
                    while (i < width);
                }
                ptr2 += stridein;
                ptr += strideout;
                num--;
            }
            while (num != 0);
        }
        return result;
    }

    /// <summary>
    /// Three-way comparison of the ints the two pointers address, in the qsort comparator shape,
    /// returning −1, 0 or 1. It compares instead of subtracting, so int.MinValue against 1 still
    /// gives −1 with no overflow.
    /// </summary>
    internal unsafe static int compare(void* arg1, void* arg2)
    {
        int num = *(int*)arg1;
        int num2 = *(int*)arg2;
        if (num < num2)
        {
            return -1;
        }
        return (num <= num2) ? 0 : 1;
    }

    /// <summary>
    /// Copies a string into a new NUL-terminated byte buffer from AllocateMemory, keeping only the
    /// low 8 bits of each UTF-16 char. Example: "AB" gives bytes 65, 66, 0, and U+0141 (321)
    /// becomes 0x41. The caller receives the buffer.
    /// </summary>
    internal unsafe static sbyte* StringToCharstring(string s)
    {
        int length = s.Length;
        // One extra byte holds the terminating 0; a null s throws NullReferenceException at
        // s.Length before anything is allocated.
        sbyte* ptr = (sbyte*)AllocateMemory((uint)(length + 1));
        for (int i = 0; i < length; i++)
        {
            *(sbyte*)(i + ptr) = unchecked((sbyte)s[i]);
        }
        *(sbyte*)(ptr + length) = 0;
        return ptr;
    }
}
