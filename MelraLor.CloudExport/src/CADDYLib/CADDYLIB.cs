/*
 * Declares managed views of the host's root COM interface and of a second interface whose Init
 * takes a CoCADdy. ICADdy hands out three managers and a lookup by name, all as untyped dispatch
 * objects, and a home directory string. IMelraLor has Init and Exit and reports three identifying
 * strings. None of the members uses PreserveSig, so a failing status from any of them throws.
 */
namespace CADDYLib
{
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("D330F3E0-0F91-11D4-AC6E-00105A4925FC")]
    [System.Runtime.InteropServices.TypeIdentifier]
    public interface ICADdy
    {
        /// <summary>
        /// Returned as IDispatch and typed object, so a caller must cast it to the interface it
        /// expects or use late binding. A cast to an interface the object does not support throws
        /// InvalidCastException.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1)]
        object FrameManager { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(1)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] get; }
        [System.Runtime.InteropServices.DispId(2)]
        object ModelManager { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(2)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] get; }
        [System.Runtime.InteropServices.DispId(3)]
        object UIManager { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(3)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] get; }
        /// <summary>
        /// IndexerName makes this the COM-visible Manager property taking a string, while C# reads
        /// it as instance[name]. The name travels as a BSTR, and the result is again an untyped
        /// dispatch object that needs a cast.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("Manager")]
        [System.Runtime.InteropServices.DispId(4)]
        object this[[System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string __MIDL__ICADdy0000] { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(4)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] get; }
        /// <summary>
        /// Read-only, with the BSTR converted to a managed string.
        /// </summary>
        [System.Runtime.InteropServices.DispId(6)]
        string HomeDirectory { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(6)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] get; }
    }

    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("14F65AE1-4671-11D4-8B1A-00105A49278B")]
    [System.Runtime.InteropServices.TypeIdentifier]
    public interface IMelraLor
    {
        /// <summary>
        /// Init receives the CoCADdy as an in-only interface pointer.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1)]
        void Init([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] CoCADdy theCADdy);
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(2)]
        void Exit();
        /// <summary>
        /// CLSID, ProgId and Description are read-only and arrive as BSTRs converted to managed
        /// strings.
        /// </summary>
        [System.Runtime.InteropServices.DispId(3)]
        string CLSID { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(3)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] get; }
        [System.Runtime.InteropServices.DispId(4)]
        string ProgId { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(4)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] get; }
        [System.Runtime.InteropServices.DispId(5)]
        string Description { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(5)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] get; }
    }
}
