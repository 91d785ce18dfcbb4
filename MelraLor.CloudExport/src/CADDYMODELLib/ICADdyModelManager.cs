/*
 * Declares a managed view of the model manager interface, with read-only access to a 2D factory, a
 * 3D factory and a resolution object typed from CADDYDATATYPESLib. Each getter returns a COM
 * interface pointer and throws on a failing status.
 */
namespace CADDYMODELLib
{
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("D330F3DC-0F91-11D4-AC6E-00105A4925FC")]
    [System.Runtime.InteropServices.TypeIdentifier]
    public interface ICADdyModelManager
    {
        /// <summary>
        /// These members sit in declaration order while their DispIds are 3, 4 and 12. The DispIds
        /// matter only to late-bound callers, who find members by number, so renumbering breaks
        /// such calls.
        /// </summary>
        [System.Runtime.InteropServices.DispId(3)]
        CADdy2DFactory Factory2D { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(3)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] get; }
        [System.Runtime.InteropServices.DispId(4)]
        CADdy3DFactory Factory3D { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(4)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] get; }
        [System.Runtime.InteropServices.DispId(12)]
        CADDYDATATYPESLib.CADdyResolution GlobalResolution { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] [System.Runtime.InteropServices.DispId(12)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] get; }
    }
}
