using System;
using System.Runtime.InteropServices;

namespace CADDYFRAMELib
{
  /// <summary>
  /// ICADdyMessage Interface
  /// </summary>
  [Guid("54D2F4C8-2BE6-11D4-AC8F-00105A4925FC"),
   ComImport, TypeIdentifier]
  public interface ICADdyMessage
  {
    /// <summary>
    /// DispId: 1
    /// </summary>
    [DispId(1)]
    void Delete();
  }
}
