/*
 * Declares COM interop views of two interfaces from a data-types library: a 2D position with
 * settable coordinates, and a manager that creates angles, relative angles, transforms, positions
 * and vectors in 2D and 3D. Callers get value objects from the manager's factory methods, then
 * work on them through their own interfaces. Each member carries the dispatch id by which the COM
 * side finds it.
 */
namespace CADDYDATATYPESLib {
  using System;
  using System.Runtime.InteropServices;

  [Guid("B456A370-93A0-11D4-98AC-00105A4926DF")]
  [ComImport]
  [TypeIdentifier]
  public interface ICADdy2DPosition {
    /// <summary>
    /// Getter and setter share one dispatch id because COM tells a property read from a write by
    /// invocation kind, not by id.
    /// </summary>
    double X { [param: In] [DispId(1)] set; [DispId(1)] get; }

    double Y { [param: In] [DispId(2)] set; [DispId(2)] get; }

    /// <summary>
    /// Returns nothing, so the transform's effect shows up only in this position's own X and Y.
    /// </summary>
    [DispId(13)]
    void Transform([In] [MarshalAs(UnmanagedType.Interface)] CADdy2DTransform pITransform);

    [DispId(16)]
    [return: MarshalAs(UnmanagedType.Interface)]
    CADdy2DVector ConvertTo2DVector();
  }
}

namespace CADDYDATATYPESLib {
  using System;
  using System.Runtime.InteropServices;

  [Guid("B101102E-2BF2-11D4-AC8F-00105A4925FC")]
  [TypeIdentifier]
  [ComImport]
  public interface ICADdyDataTypesManager {
    [DispId(1)]
    [return: MarshalAs(UnmanagedType.Interface)]
    CADdyAngle CreateAngle([In] double dAngle);

    [DispId(2)]
    [return: MarshalAs(UnmanagedType.Interface)]
    CADdyAngleRel CreateAngleRel([In] double dAngleRel);

    [DispId(3)]
    [return: MarshalAs(UnmanagedType.Interface)]
    CADdy2DTransform Create2DTransform();

    [DispId(4)]
    [return: MarshalAs(UnmanagedType.Interface)]
    CADdy2DPosition Create2DPosition([In] double dX, [In] double dY);

    [DispId(5)]
    [return: MarshalAs(UnmanagedType.Interface)]
    CADdy2DVector Create2DVector([In] double dX, [In] double dY);

    [DispId(7)]
    [return: MarshalAs(UnmanagedType.Interface)]
    CADdy3DTransform Create3DTransform();

    [DispId(8)]
    [return: MarshalAs(UnmanagedType.Interface)]
    CADdy3DPosition Create3DPosition([In] double dX, [In] double dY, [In] double dZ);

    [DispId(9)]
    [return: MarshalAs(UnmanagedType.Interface)]
    CADdy3DVector Create3DVector([In] double dX, [In] double dY, [In] double dZ);
  }
}
