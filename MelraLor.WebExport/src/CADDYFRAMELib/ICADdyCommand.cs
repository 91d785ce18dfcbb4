using System;
using System.Runtime.InteropServices;

namespace CADDYFRAMELib
{
  /// <summary>
  /// ICADdyCommand Interface
  /// </summary>
  [Guid("54D2F402-2BE6-11D4-AC8F-00105A4925FC"),
   ComImport, TypeIdentifier]
  public interface ICADdyCommand
  {
    /// <summary>
    /// DispId: 1
    /// </summary>
    [DispId(1)]
    void Delete();

    /// <summary>
    /// Property FullName
    /// DispId: 2
    /// </summary>
    string FullName { [DispId(2)] [return: MarshalAs(UnmanagedType.BStr)] get; }
  }
}
