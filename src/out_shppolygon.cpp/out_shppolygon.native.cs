// The native C++ types and the rest of the native part of the mixed-mode module, as the
// decompiler declares them: blank structs sized to cover the offsets that out_shppolygon.cs
// reads and writes, and the C runtime and STL functions that it calls but does not hold.
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using CrtImplementationDetails;

namespace NativeInterop
{
    /// <summary>
    /// Managed code sees no fields in this native C++ type, only a 28-byte block. It can reserve
    /// room for one or pass a pointer to one, while every read and write of the contents stays in
    /// native code.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 28)]
    [NativeCppClass]
    internal struct NativeBuffer
    {
    }

    /// <summary>
    /// Size 1 is the least a C++ object can occupy, which is what an empty class gets. So here, and
    /// in every other one-byte type in this file, managed code has no bytes of meaning to read or
    /// write.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 1)]
    [NativeCppClass]
    internal struct NativeSequence
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    [NativeCppClass]
    internal struct NativeHandle
    {
    }

    /// <summary>
    /// The 12-byte size must equal the native object's. Any pointer step over an array of these, or
    /// any block embedding one, is computed from this number.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    [NativeCppClass]
    internal struct exception
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 40)]
    [NativeCppClass]
    internal struct logic_error
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 40)]
    [NativeCppClass]
    internal struct runtime_error
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 12)]
    [NativeCppClass]
    internal struct _Container_base
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [NativeCppClass]
    internal struct _Iterator_base
    {
    }

    /// <summary>
    /// Both vector types take 16 bytes and their iterators 8. These blocks are copied whole
    /// whenever they are passed by value, so the sizes must keep matching the native ones.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct StdIntVector
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct StdIntVectorIterator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct StdIntVectorConstIterator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct StdPolygonVector
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct StdPolygonVectorIterator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct StdPolygonVectorConstIterator
    {
    }

    /// <summary>
    /// The map and set roots take 12 bytes and their tree nodes 20. CreateIntMapHeadNode,
    /// FindIntMapNode and the set helpers in Module1 take a pointer to the root and return node
    /// pointers, leaving the node layout to native code.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    [NativeCppClass]
    internal struct StdIntMap
    {
        /// <summary>
        /// Nesting names the iterator through its container, as in the StdIntMap.const_iterator
        /// parameter of AdvanceIntMapConstIterator and RetreatIntMapConstIterator.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 8)]
        [NativeCppClass]
        internal struct iterator
        {
        }

        [StructLayout(LayoutKind.Sequential, Size = 8)]
        [NativeCppClass]
        internal struct const_iterator
        {
        }
    }

    /// <summary>
    /// The allocator itself is empty. Only its nested _Node has a real size, and that size is what
    /// pointer arithmetic over nodes would step by.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 1)]
    [NativeCppClass]
    internal struct StdIntMapAllocator
    {
        [StructLayout(LayoutKind.Sequential, Size = 20)]
        [NativeCppClass]
        internal struct _Node
        {
        }
    }

    [StructLayout(LayoutKind.Sequential, Size = 12)]
    [NativeCppClass]
    internal struct StdUIntSet
    {
        [StructLayout(LayoutKind.Sequential, Size = 8)]
        [NativeCppClass]
        internal struct iterator
        {
        }

        [StructLayout(LayoutKind.Sequential, Size = 8)]
        [NativeCppClass]
        internal struct const_iterator
        {
        }
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    [NativeCppClass]
    internal struct StdUIntSetAllocator
    {
        [StructLayout(LayoutKind.Sequential, Size = 20)]
        [NativeCppClass]
        internal struct _Node
        {
        }
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    [NativeCppClass]
    internal struct StdIntLess
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    [NativeCppClass]
    internal struct StdUIntLess
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    [NativeCppClass]
    internal struct StdIntAllocator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    [NativeCppClass]
    internal struct StdPolygonAllocator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    [NativeCppClass]
    internal struct StdUIntAllocator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    [NativeCppClass]
    internal struct IntVectorAllocatorBase
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    [NativeCppClass]
    internal struct PolygonVectorAllocatorBase
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    [NativeCppClass]
    internal struct IntMapTraits
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    [NativeCppClass]
    internal struct UIntSetTraits
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    [NativeCppClass]
    internal struct IntMapCompareBase
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    [NativeCppClass]
    internal struct UIntSetCompareBase
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    [NativeCppClass]
    internal struct IntMapNodeAllocator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    [NativeCppClass]
    internal struct IntMapNodePointerAllocator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    [NativeCppClass]
    internal struct UIntSetNodeAllocator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    [NativeCppClass]
    internal struct UIntSetNodePointerAllocator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    [NativeCppClass]
    internal struct DequeAllocator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    [NativeCppClass]
    internal struct DequeIterator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [NativeCppClass]
    internal struct DequeMeta
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [NativeCppClass]
    internal struct DequeNode
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [NativeCppClass]
    internal struct DequeMap
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [NativeCppClass]
    internal struct DequeIndex
    {
    }

    /// <summary>
    /// Tag types carry no data. Their single byte exists only so that an argument of the type can
    /// be passed, as bidirectional_iterator_tag is to ComputeUIntSetRangeDistance.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 1)]
    [NativeCppClass]
    internal struct _Range_checked_iterator_tag
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    [NativeCppClass]
    internal struct _Scalar_ptr_iterator_tag
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    [NativeCppClass]
    internal struct _Unchanged_checked_iterator_base_type_tag
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    [NativeCppClass]
    internal struct _Undefined_move_tag
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    [NativeCppClass]
    internal struct bidirectional_iterator_tag
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    [NativeCppClass]
    internal struct random_access_iterator_tag
    {
    }
}

namespace CrtImplementationDetails
{
    /// <summary>
    /// LanguageSupport is the only one of these that Module1 takes, and then only as a pointer to
    /// InitializeModuleCore.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 1)]
    [NativeCppClass]
    internal struct ThisModule
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [NativeCppClass]
    internal struct LanguageSupport
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [NativeCppClass]
    internal struct GcHandleSlot
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    [NativeCppClass]
    internal struct Progress
    {
        /// <summary>
        /// State declares no members, so its values can appear only as integer casts, and a field
        /// of this type starts at 0.
        /// </summary>
        internal enum State
        {
        }
    }
}

namespace FilterSpace
{
    /// <summary>
    /// This 128-byte block is passed by pointer to InitializeThreadBuffers. Callers must hand that
    /// call at least 128 bytes of memory, which a local of this type provides.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 128)]
    [NativeCppClass]
    internal struct MultiThreadTaskVariables
    {
    }
}

/// <summary>
/// With no named members, __native_startup_state in Module1 begins at the unnamed value 0.
/// </summary>
internal enum __enative_startup_state
{
}

/// <summary>
/// SHP_Polygon has size 1 but is used through SHP_Polygon* and SHP_Polygon**. Stepping a
/// SHP_Polygon* with C# pointer arithmetic moves by one byte, not by one polygon, so only the
/// pointer arrays may be indexed.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 1)]
[NativeCppClass]
internal struct SHP_Polygon
{
}

/// <summary>
/// 100 bytes is the fixed main-header length of an ESRI shapefile. That is why, in the tests, the
/// first record starts at byte 100 and a file without records is exactly 100 bytes long.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 100)]
[NativeCppClass]
internal struct shp_polygon_fileheader
{
    /// <summary>
    /// Worked: the example output in SaveImageTests is 624 bytes, so this field must end up holding
    /// 312. A file without records holds 50.
    /// </summary>
    [FieldOffset(24)]
    internal int file_length; // in 16-bit words, big-endian: InitializePolygonFileHeader leaves it to its caller
}

[StructLayout(LayoutKind.Sequential, Size = 40)]
[NativeCppClass]
internal struct filtersettings
{
}

/// <summary>
/// _iobuf is the C runtime's FILE record. Code only carries FILE pointers to and from the runtime,
/// since no field of it is declared here.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 32)]
[NativeCppClass]
internal struct _iobuf
{
}

/// <summary>
/// _s__ThrowInfo is the descriptor the Microsoft C++ runtime uses when raising a C++ exception, and
/// only its size appears here.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct _s__ThrowInfo
{
}

/// <summary>
/// _EXCEPTION_POINTERS is the Windows pair of an exception-record pointer and a context pointer.
/// Its 8-byte size is two 4-byte pointers, so these layouts fit a 32-bit process.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct _EXCEPTION_POINTERS
{
}

internal partial class Module1
{
    /// <summary>
    /// This field and __native_vcclrit_reason start at uint.MaxValue rather than the zero default
    /// that the other static fields of Module1 receive.
    /// </summary>
    internal static uint __native_dllmain_reason = uint.MaxValue;

    internal static uint __native_vcclrit_reason = uint.MaxValue;

    /// <summary>
    /// The flags in this group start false, the counters zero and the exit pointers null, until
    /// something assigns them.
    /// </summary>
    internal static bool nativeDllInitialized;

    internal static bool nativeVcclrtInitialized;

    internal static bool crtInitialized;

    internal static bool exitRegistered;

    internal static __enative_startup_state __native_startup_state;

    internal static int uninitializerCount;

    /// <summary>
    /// This points at a slot holding parameterless unmanaged function pointers. It is null until
    /// assigned, so reading through it earlier dereferences null.
    /// </summary>
    internal unsafe static delegate*<void>* onExitBegin;

    internal unsafe static delegate*<void>* onExitEnd;

    internal static uint exitListSize;

    /// <summary>
    /// MethodImplOptions.Unmanaged marks a body written in native code inside this same module, so
    /// the call goes straight to it. MarshalAs U1 reads the result as one byte, and any nonzero
    /// value becomes true.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    public static extern bool IsNativeDllInitializing();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    public static extern bool IsNativeVcclrtInitializing();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern void InitializeDefaultDomain();

    /// <summary>
    /// Callers must supply the address of a LanguageSupport block, at least 4 bytes, because the
    /// call receives only the pointer.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public unsafe static extern void InitializeModuleCore(LanguageSupport* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern void _app_exit_callback();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern void _exit_callback();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern void RunUninitializers();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern void SetLockHandle(object p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern object GetLockHandle();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern void ReleaseLockHandle();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public unsafe static extern void InitializeThreadBuffers(FilterSpace.MultiThreadTaskVariables* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public unsafe static extern void ReleasePolygonContents(SHP_Polygon* p0);

    /// <summary>
    /// AllocateInts and AllocatePolygons take an allocator pointer and an unsigned element count,
    /// and return int storage or an array of SHP_Polygon pointers. Indexing that array steps by
    /// pointer size, unlike indexing a SHP_Polygon*.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public unsafe static extern int* AllocateInts(NativeInterop.StdIntAllocator* p0, uint p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public unsafe static extern SHP_Polygon** AllocatePolygons(NativeInterop.StdPolygonAllocator* p0, uint p1);

    /// <summary>
    /// Neither thrower takes an argument or returns a value, so nothing chosen on the managed side
    /// reaches the raised error.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern void ThrowIntVectorLengthError();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern void ThrowPolygonVectorLengthError();

    /// <summary>
    /// The map and set helpers take the container root by pointer and, where a key is needed, the
    /// key by pointer too: int* for the map and uint* for the set. A key held in a local must
    /// therefore be passed as &amp;key.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public unsafe static extern NativeInterop.StdIntMapAllocator._Node* CreateIntMapHeadNode(NativeInterop.StdIntMap* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public unsafe static extern NativeInterop.StdUIntSetAllocator._Node* CreateUIntSetHeadNode(NativeInterop.StdUIntSet* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public unsafe static extern NativeInterop.StdIntMapAllocator._Node* FindIntMapNode(NativeInterop.StdIntMap* p0, int* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public unsafe static extern NativeInterop.StdUIntSetAllocator._Node* FindUIntSetNode(NativeInterop.StdUIntSet* p0, uint* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public unsafe static extern NativeInterop.StdUIntSetAllocator._Node* InsertUIntSetNode(NativeInterop.StdUIntSet* p0, uint* p1);

    /// <summary>
    /// The iterator steppers change the iterator in place through its pointer and return nothing,
    /// so the caller keeps one iterator variable across steps.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public unsafe static extern void AdvanceIntMapConstIterator(NativeInterop.StdIntMap.const_iterator* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public unsafe static extern void RetreatIntMapConstIterator(NativeInterop.StdIntMap.const_iterator* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public unsafe static extern void AdvanceUIntSetConstIterator(NativeInterop.StdUIntSet.const_iterator* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public unsafe static extern void StepUIntSetConstIterator(NativeInterop.StdUIntSet.const_iterator* p0);

    /// <summary>
    /// Both iterators and the tag are passed by value, while the distance comes back through the
    /// uint* argument. That argument must point at writable memory before the call.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public unsafe static extern void ComputeUIntSetRangeDistance(NativeInterop.StdUIntSet.iterator p0, NativeInterop.StdUIntSet.iterator p1, uint* p2, NativeInterop.bidirectional_iterator_tag p3);
}
