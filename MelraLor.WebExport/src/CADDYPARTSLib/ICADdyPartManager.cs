/*
 * A COM part manager contract whose one method maps a CADdyOp3DGroup to its CADdy3DPartReference
 * through DispId 9.
 */
using CADDYMODELLib;
using System;
using System.Runtime.InteropServices;

namespace CADDYPARTSLib
{
	[ComImport]
	[Guid("83273D6F-C3B6-11D6-99B4-00105A492792")]
	[TypeIdentifier]
	public interface ICADdyPartManager
	{
		[DispId(9)]
		[return: MarshalAs(UnmanagedType.Interface)]
		CADdy3DPartReference Get3DPartReference([In] [MarshalAs(UnmanagedType.Interface)] CADdyOp3DGroup pGroup);
	}
}
