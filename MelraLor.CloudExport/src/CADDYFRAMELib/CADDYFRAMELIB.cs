/*
 * Declares managed views of COM types from one type library, so managed code can call the native
 * command framework and receive its action events. None of the members has a managed body; each
 * call goes to the native object through COM. A command pool exposes CommandPools and Commands,
 * creates pools through AddCommandPool and commands through AddCommandCP, which takes tagCMDFLAG
 * bits. Command, pool and message objects each have a Delete. The event sink's methods keep raw
 * int status results, while the other interfaces turn a failing status into a managed exception.
 */
namespace CADDYFRAMELib
{
    /// <summary>
    /// The two-string form of TypeIdentifier gives the type its identity by scope and name, so the
    /// runtime treats it as the same type as any other declaration carrying both strings; editing
    /// either string breaks that equivalence.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifier("9c3bb403-114d-11d4-ac72-00105a4925fc", "CADDYFRAMELib._ICADdyCommandEvents_ExecuteEventHandler")]
    public delegate int _ICADdyCommandEvents_ExecuteEventHandler([System.Runtime.InteropServices.In] int pCmd, [System.Runtime.InteropServices.In] int pData, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrCommand);

    [System.Runtime.InteropServices.TypeIdentifier("9c3bb403-114d-11d4-ac72-00105a4925fc", "CADDYFRAMELib.tagCMDFLAG")]
    public enum tagCMDFLAG
    {
        /// <summary>
        /// CMD_NOBREAK is 0, which is also default(tagCMDFLAG), so an unset flag variable reads as
        /// this member.
        /// </summary>
        CMD_NOBREAK,
        CMD_BREAK,
        CMD_PUSH,
        /// <summary>
        /// Every nonzero value here is a single distinct bit, CMD_BREAK and CMD_PUSH included, so
        /// values can be OR-ed: CMD_INACTIVE | CMD_ONLY_2D is 0x14, or 20. Without a Flags
        /// attribute, ToString on such a combined value gives "20" rather than member names.
        /// </summary>
        CMD_INACTIVE = 4,
        CMD_INVISIBLE = 8,
        CMD_ONLY_2D = 0x10,
        CMD_ONLY_3D = 0x20
    }

    /// <summary>
    /// ComImport with Guid makes this a view of the native interface with that Guid, and the
    /// parameterless TypeIdentifier lets the Guid alone decide type equivalence. Members map to
    /// native slots in declaration order, so moving or inserting one sends calls to the wrong
    /// native method.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("4EDE5402-6D0A-11D4-ACEE-00105A4925FC")]
    [System.Runtime.InteropServices.TypeIdentifier]
    public interface ICADdyActionEventSink
    {
        /// <summary>
        /// PreserveSig keeps each action's int status as the plain return value, so a failing
        /// status is a negative number rather than an exception and must be checked where the call
        /// is made.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1)]
        int ActionDestroy();
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(2)]
        int ActionBreak([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ICADdyBreakEvent pICADdyBreakEvent);
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(3)]
        int ActionCommand([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ICADdyCommandEvent pICADdyCommandEvent);
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(4)]
        int ActionDynamic2D([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ICADdyDynamic2DEvent pICADdyDynamic2DEvent);
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(5)]
        int ActionDynamic3D([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ICADdyDynamic3DEvent pICADdyDynamic3DEvent);
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(6)]
        int ActionGeneric([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ICADdyGenericEvent pICADdyGenericEvent);
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(7)]
        int ActionPoint2D([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ICADdyPoint2DEvent pICADdyPoint2DEvent);
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(8)]
        int ActionPoint3D([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ICADdyPoint3DEvent pICADdyPoint3DEvent);
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(9)]
        int ActionSelection([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ICADdySelectionEvent pICADdySelectionEvent);
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(10)]
        int ActionValue([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ICADdyValueEvent pICADdyValueEvent);
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(11)]
        int ActionSketchBoardChange([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ICADdySketchBoardChangeEvent pICADdySketchBoardChangeEvent);
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(12)]
        int ActionCondition2D([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ICADdyCondition2DEvent pICADdyCondition2DEvent);
    }

    /// <summary>
    /// Neither member uses PreserveSig, so a failing status from Delete or from reading FullName
    /// surfaces as a thrown exception, and FullName's BSTR arrives as a managed string.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("54D2F402-2BE6-11D4-AC8F-00105A4925FC")]
    [System.Runtime.InteropServices.TypeIdentifier]
    public interface ICADdyCommand
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1)]
        void Delete();
        [System.Runtime.InteropServices.DispId(2)]
        string FullName { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(2)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] get; }
    }

    /// <summary>
    /// Results of the pool's getters and Add methods come back as COM interface pointers, and like
    /// the other non-sink interfaces a failing status throws.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("73604003-4E6F-11D4-ACBE-00105A4925FC")]
    [System.Runtime.InteropServices.TypeIdentifier]
    public interface ICADdyCommandPool
    {
        [System.Runtime.InteropServices.DispId(1)]
        CADdyCommandPools CommandPools { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(1)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] get; }
        [System.Runtime.InteropServices.DispId(2)]
        CADdyCommands Commands { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(2)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] get; }
        /// <summary>
        /// The new pool's name goes in as a BSTR.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(3)]
        CADdyCommandPool AddCommandPool([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sPoolName);
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(5)]
        void Delete();
        [System.Runtime.InteropServices.DispId(6)]
        string FullName { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(6)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] get; }
        /// <summary>
        /// lFlag is passed as its 32-bit value, so any OR of tagCMDFLAG bits crosses unchanged; for
        /// example, CMD_PUSH | CMD_INACTIVE is 6, which has no member name but is still sent as 6.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(7)]
        CADdyCommand AddCommandCP([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sCommandName, [System.Runtime.InteropServices.In] tagCMDFLAG lFlag);
    }

    /// <summary>
    /// Message objects expose only Delete, which throws on a failing status because it has no
    /// PreserveSig.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("54D2F4C8-2BE6-11D4-AC8F-00105A4925FC")]
    [System.Runtime.InteropServices.TypeIdentifier]
    public interface ICADdyMessage
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1)]
        void Delete();
    }
}
