using System;
using System.Runtime.InteropServices;

namespace CADDYFRAMELib
{
  /// <summary>
  /// ICADdyOptions Interface
  /// </summary>
  [Guid("8EEE463B-5765-48F7-B7FF-EC4EF1C5A06E"),
   ComImport, TypeIdentifier]
  public interface ICADdyOptions
  {
    /// <summary>
    /// get and set property Name
    /// DispId: 2
    /// </summary>
    string Name
    {
      [DispId(2)]
      [param: MarshalAs(UnmanagedType.BStr)]
      [param: In]
      set;
      // The getter and setter share DispId 2, as one COM property.
      [DispId(2)]
      [return: MarshalAs(UnmanagedType.BStr)] get;
    }
  }
}
