using System;
using System.Runtime.InteropServices;

namespace CADDYFRAMELib
{
  /// <summary>
  /// ICADdyCommandPool Interface
  /// </summary>
  [Guid("73604003-4E6F-11D4-ACBE-00105A4925FC"),
   ComImport, TypeIdentifier]
  public interface ICADdyCommandPool
  {
    /// <summary>
    /// DispId: 1
    /// </summary>
    CADdyCommandPools CommandPools { [DispId(1)] [return: MarshalAs(UnmanagedType.Interface)] get; }

    /// <summary>
    /// DispId: 2
    /// </summary>
    CADdyCommands Commands { [DispId(2)] [return: MarshalAs(UnmanagedType.Interface)] get; }

    /// <summary>
    /// DispId: 3
    /// </summary>
    [DispId(3)] [return: MarshalAs(UnmanagedType.Interface)]
    CADdyCommandPool AddCommandPool([In] [MarshalAs(UnmanagedType.BStr)] string sPoolName);

    /// <summary>
    /// DispId: 5
    /// </summary>
    [DispId(5)]
    void Delete();

    /// <summary>
    /// Property FullName
    /// DispId: 6
    /// </summary>
    string FullName { [DispId(6)] [return: MarshalAs(UnmanagedType.BStr)] get; }

    /// <summary>
    /// DispId: 7
    /// </summary>
    [DispId(7)] [return: MarshalAs(UnmanagedType.Interface)]
    CADdyCommand AddCommandCP([In] [MarshalAs(UnmanagedType.BStr)] string sCommandName, [In] tagCMDFLAG lFlag);
  }
}
