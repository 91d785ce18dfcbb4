using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace CADDYFRAMELib
{
  /// <summary>
  /// ICADdyActionEventSink Interface
  /// </summary>
  [Guid("4EDE5402-6D0A-11D4-ACEE-00105A4925FC"),
   ComImport, TypeIdentifier]
  public interface ICADdyActionEventSink
  {
    /// <summary>
    /// DispId: 1
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig), DispId(1)]
    int ActionDestroy();

    /// <summary>
    /// DispId: 2
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig), DispId(2)]
    int ActionBreak([In] [MarshalAs(UnmanagedType.Interface)] ICADdyBreakEvent pICADdyBreakEvent);

    /// <summary>
    /// DispId: 3
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig), DispId(3)]
    int ActionCommand([In] [MarshalAs(UnmanagedType.Interface)] ICADdyCommandEvent pICADdyCommandEvent);

    /// <summary>
    /// DispId: 4
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig), DispId(4)]
    int ActionDynamic2D([In] [MarshalAs(UnmanagedType.Interface)] ICADdyDynamic2DEvent pICADdyDynamic2DEvent);

    /// <summary>
    /// DispId: 5
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig), DispId(5)]
    int ActionDynamic3D([In] [MarshalAs(UnmanagedType.Interface)] ICADdyDynamic3DEvent pICADdyDynamic3DEvent);

    /// <summary>
    /// DispId: 6
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig), DispId(6)]
    int ActionGeneric([In] [MarshalAs(UnmanagedType.Interface)] ICADdyGenericEvent pICADdyGenericEvent);

    /// <summary>
    /// DispId: 7
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig), DispId(7)]
    int ActionPoint2D([In] [MarshalAs(UnmanagedType.Interface)] ICADdyPoint2DEvent pICADdyPoint2DEvent);

    /// <summary>
    /// DispId: 8
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig), DispId(8)]
    int ActionPoint3D([In] [MarshalAs(UnmanagedType.Interface)] ICADdyPoint3DEvent pICADdyPoint3DEvent);

    /// <summary>
    /// DispId: 9
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig), DispId(9)]
    int ActionSelection([In] [MarshalAs(UnmanagedType.Interface)] ICADdySelectionEvent pICADdySelectionEvent);

    /// <summary>
    /// DispId: 0xA
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig), DispId(10)]
    int ActionValue([In] [MarshalAs(UnmanagedType.Interface)] ICADdyValueEvent pICADdyValueEvent);

    /// <summary>
    /// DispId: 0xB
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig), DispId(11)]
    int ActionSketchBoardChange([In] [MarshalAs(UnmanagedType.Interface)] ICADdySketchBoardChangeEvent
                                  pICADdySketchBoardChangeEvent);

    /// <summary>
    /// DispId: 0xC
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig), DispId(12)]
    int ActionCondition2D([In] [MarshalAs(UnmanagedType.Interface)] ICADdyCondition2DEvent pICADdyCondition2DEvent);
  }
}
