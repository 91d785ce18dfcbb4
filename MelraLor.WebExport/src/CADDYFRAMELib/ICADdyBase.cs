/*
 * Declares COM interop contracts and flag enums for the host's frame layer. Each interface binds
 * to the COM object by its Guid, and each member is reached through the DispId on its accessor or
 * method. ICADdyOptionsPool exposes an indexed, enumerable set of CADdyOptions with a settable
 * Current entry. The two event interfaces only read positions, and ICADdyTargetManager holds a
 * settable target solid collection. The enum members are int values, and most of them are single
 * bits that can be combined with bitwise OR.
 */
using CADDYDATATYPESLib;
using CADDYFRAMELib;
using CADDYLib;
using CADDYMODELLib;
using CADDYPARTSLib;
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace CADDYFRAMELib
{
	[ComImport]
	[Guid("8EEE463C-5765-48F7-B7FF-EC4EF1C5A06E")]
	[TypeIdentifier]
	public interface ICADdyOptionsPool : IEnumerable
	{
		/// <summary>
		/// DispId 0 is the COM default-value member, so late-bound callers can index the pool
		/// without naming a property.
		/// </summary>
		CADdyOptions this[[In] int lIndex]
		{
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		int Count
		{
			[DispId(1)]
			get;
		}

		[DispId(2)]
		[return: MarshalAs(UnmanagedType.Interface)]
		CADdyOptions Find([In] [MarshalAs(UnmanagedType.BStr)] string sName);

		/// <summary>
		/// Getter and setter share DispId 3, forming one COM property get/put pair whose value is
		/// passed as an interface pointer.
		/// </summary>
		CADdyOptions Current
		{
			[DispId(3)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
			[DispId(3)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Interface)]
			set;
		}
	}
	[ComImport]
	[Guid("54D2F465-2BE6-11D4-AC8F-00105A4925FC")]
	[TypeIdentifier]
	public interface ICADdyPoint3DEvent
	{
		double XPosition
		{
			[DispId(2)]
			get;
		}

		double YPosition
		{
			[DispId(3)]
			get;
		}

		double ZPosition
		{
			[DispId(4)]
			get;
		}
	}
	[ComImport]
	[Guid("54D2F444-2BE6-11D4-AC8F-00105A4925FC")]
	[TypeIdentifier]
	public interface ICADdySelectionEvent
	{
		CADdy3DPosition Position3D
		{
			[DispId(5)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}
	[ComImport]
	[Guid("12208281-EEFF-11D5-9960-00105A492792")]
	[TypeIdentifier]
	public interface ICADdyTargetManager
	{
		CADdyOp3DSolids TargetOp3DSolids
		{
			[DispId(7)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
			[DispId(7)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Interface)]
			set;
		}
	}
	/// <summary>
	/// Takes two ints and the command text marshalled as a BSTR, and hands its int result back to
	/// the COM caller that raised the event.
	/// </summary>
	[TypeIdentifier("9c3bb403-114d-11d4-ac72-00105a4925fc", "CADDYFRAMELib._ICADdyCommandEvents_ExecuteEventHandler")]
	public delegate int _ICADdyCommandEvents_ExecuteEventHandler([In] int pCmd, [In] int pData, [In] [MarshalAs(UnmanagedType.BStr)] string bstrCommand);
	[TypeIdentifier("9c3bb403-114d-11d4-ac72-00105a4925fc", "CADDYFRAMELib.tagCMDFLAG")]
	public enum tagCMDFLAG
	{
		/// <summary>
		/// Zero, so CMD_NOBREAK is just the absence of the CMD_BREAK bit; the other members are
		/// single bits, e.g. CMD_PUSH | CMD_ONLY_3D gives 0x22.
		/// </summary>
		CMD_NOBREAK = 0,
		CMD_BREAK = 1,
		CMD_PUSH = 2,
		CMD_INACTIVE = 4,
		CMD_INVISIBLE = 8,
		CMD_ONLY_2D = 0x10,
		CMD_ONLY_3D = 0x20,
		CMD_MUST_CHOOSE = 0x40,
		CMD_MAYBE_TRANSPARENT = 0x80
	}
	[TypeIdentifier("9c3bb403-114d-11d4-ac72-00105a4925fc", "CADDYFRAMELib.tagFLTPOINTDEFFLAG")]
	public enum tagFLTPOINTDEFFLAG
	{
		POINTDEF_NONE = 0,
		POINTDEF_TANG_STRAIGHT = 1,
		POINTDEF_NO_ORIGIN_MARK = 2,
		POINTDEF_PLANE_CONTEXT = 4,
		POINTDEF_NO_3D2D_PRJ = 8,
		POINTDEF_NO_TANG_PERP = 0x10
	}
	[TypeIdentifier("9c3bb403-114d-11d4-ac72-00105a4925fc", "CADDYFRAMELib.tagPOINTDEFINITION")]
	public enum tagPOINTDEFINITION
	{
		P_END = 1,
		P_MID = 2,
		P_CENT = 4,
		P_QUAD = 8,
		P_RTXT = 0x10,
		P_RSYB = 0x20,
		P_SNAP = 0x40,
		P_POI = 0x80,
		P_ISEC = 0x100,
		P_CURS = 0x200,
		P_CNST = 0x400,
		P_REF = 0x1000,
		P_PLA = 0x2000,
		P_GRAV = 0x4000,
		/// <summary>
		/// 0x1BF sets P_END, P_MID, P_CENT, P_QUAD, P_RTXT, P_RSYB, P_POI and P_ISEC
		/// (1+2+4+8+0x10+0x20+0x80+0x100), leaving out P_SNAP at 0x40.
		/// </summary>
		P_ALL = 0x1BF,
		/// <summary>
		/// 0x700 is the same bit pattern as P_ISEC | P_CURS | P_CNST (0x100 + 0x200 + 0x400).
		/// </summary>
		P_NONE = 0x700
	}
}
