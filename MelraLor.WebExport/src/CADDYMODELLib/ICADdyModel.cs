/*
 * Declares COM interop interfaces for the model layer. These cover a model manager that hands out
 * the model, 2D and 3D factories, and font, symbol and attribute managers; parent and child links
 * in the object tree; user attribute collections; and 2D symbol, 2D text and 3D group elements.
 * Each interface binds by its Guid, and each member goes through its DispId, with strings passed
 * as BSTR and objects as interface pointers. User attribute instances are read from the
 * ICADdyOpUserAttInstances indexer as ICADdyOpUserAttInst, which is also the type
 * RemoveUserAttribute takes. The enums are plain int values for the attribute string kind, group
 * kind, text base and justification.
 */
using CADDYDATATYPESLib;
using CADDYFRAMELib;
using CADDYLib;
using CADDYMODELLib;
using CADDYPARTSLib;
using System;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CADDYMODELLib
{
	/// <summary>
	/// Parent points to an ICADdyParent and Next to another ICADdyChild, so together with
	/// ICADdyParent.First the two interfaces refer to each other in both directions.
	/// </summary>
	[ComImport]
	[Guid("54D2FC62-2BE6-11D4-AC8F-00105A4925FC")]
	[TypeIdentifier]
	public interface ICADdyChild
	{
		ICADdyParent Parent
		{
			[DispId(1)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		ICADdyChild Next
		{
			[DispId(2)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}
	[ComImport]
	[Guid("D330F3DC-0F91-11D4-AC6E-00105A4925FC")]
	[TypeIdentifier]
	public interface ICADdyModelManager
	{
		CADdyOpModel Model
		{
			[DispId(1)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		CADdy2DFactory Factory2D
		{
			[DispId(3)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		CADdy3DFactory Factory3D
		{
			[DispId(4)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(6)]
		[return: MarshalAs(UnmanagedType.Interface)]
		CADdyOpObjectList CreateOpObjectList();

		CADdyOpFontManager OpFontManager
		{
			[DispId(9)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		CADdyOpSymbolManager OpSymbolManager
		{
			[DispId(10)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		CADdyUserAttTypeManager UserAttTypeManager
		{
			[DispId(11)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		CADdyResolution GlobalResolution
		{
			[DispId(12)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}
	[ComImport]
	[Guid("5DAE0325-B3DB-11D4-AD32-00105A4925FC")]
	[TypeIdentifier]
	public interface ICADdyOp2DSymbols : IEnumerable
	{
		/// <summary>
		/// DispId -4 is DISPID_NEWENUM; the custom marshaler wraps the COM enumerator as a .NET
		/// IEnumerator so foreach works, and new hides the inherited IEnumerable.GetEnumerator with
		/// this marshalled version.
		/// </summary>
		[DispId(-4)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		new IEnumerator GetEnumerator();

		int Count
		{
			[DispId(1)]
			get;
		}
	}
	[ComImport]
	[Guid("C59D62C6-B97B-11D4-AD3A-00105A4925FC")]
	[TypeIdentifier]
	public interface ICADdyOpUserAttInstances : IEnumerable
	{
		/// <summary>
		/// DispId 0 makes this the default member for late-bound callers; it returns
		/// ICADdyOpUserAttInst, the type RemoveUserAttribute accepts.
		/// </summary>
		ICADdyOpUserAttInst this[[In] int lIndex]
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
	}
	[ComImport]
	[Guid("C59D62C1-B97B-11D4-AD3A-00105A4925FC")]
	[TypeIdentifier]
	public interface ICADdyOpUserAttInst
	{
		ICADdyUserAttType UserAttType
		{
			[DispId(4)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// Getter and setter share DispId 5, so reading and writing go through one COM property
		/// with the value carried as a BSTR.
		/// </summary>
		string ValueAsString
		{
			[DispId(5)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(5)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		CADdyOpUserAttInstTexts OpUserAttInstTexts
		{
			[DispId(6)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}
	[ComImport]
	[Guid("C59D62C8-B97B-11D4-AD3A-00105A4925FC")]
	[DefaultMember("Item")]
	[TypeIdentifier]
	public interface ICADdyOpUserAttInstTexts : IEnumerable
	{
		[DispId(2)]
		void Add([In] [MarshalAs(UnmanagedType.Interface)] CADdyOp2DText pIOp2DText);
	}
	[ComImport]
	[Guid("54D2FC57-2BE6-11D4-AC8F-00105A4925FC")]
	[TypeIdentifier]
	public interface ICADdyParent
	{
		/// <summary>
		/// Add and Remove take ICADdyChild, the same type that First and ICADdyChild.Next return.
		/// </summary>
		[DispId(1)]
		void Add([MarshalAs(UnmanagedType.Interface)] ICADdyChild __MIDL__ICADdyParent0000);

		[DispId(2)]
		void Remove([MarshalAs(UnmanagedType.Interface)] ICADdyChild __MIDL__ICADdyParent0001);

		ICADdyChild First
		{
			[DispId(4)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}
	[ComImport]
	[Guid("6538F6D5-B973-11D4-AD3A-00105A4925FC")]
	[TypeIdentifier]
	public interface ICADdyUserAttType
	{
		string Name
		{
			[DispId(8)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(8)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}
	}
	[ComImport]
	[Guid("C59D62C5-B97B-11D4-AD3A-00105A4925FC")]
	[TypeIdentifier]
	public interface ICADdyUserAttributes
	{
		/// <summary>
		/// The attribute type goes in as an interface pointer and the value as a BSTR, and the
		/// created instance comes back through the out parameter, not as a return value.
		/// </summary>
		[DispId(1)]
		void AddUserAttString([In] [MarshalAs(UnmanagedType.Interface)] CADdyUserAttTypeString pIUserAttTypeString, [In] [MarshalAs(UnmanagedType.BStr)] string sValue, [MarshalAs(UnmanagedType.Interface)] out CADdyOpUserAttInstString ppIUserAttInstString);

		CADdyOpUserAttInstances OpUserAttInstances
		{
			[DispId(5)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(6)]
		void RemoveUserAttribute([In] [MarshalAs(UnmanagedType.Interface)] ICADdyOpUserAttInst pIOpUserAttInst);
	}
	[ComImport]
	[Guid("54D2FC78-2BE6-11D4-AC8F-00105A4925FC")]
	[TypeIdentifier]
	public interface ICADdyOp2DElement
	{
		/// <summary>
		/// Modify takes a CADdy2DTransform, the same type ICADdyOp2DSymbol.Transformation gets and
		/// sets.
		/// </summary>
		[DispId(11)]
		void Modify([In] [MarshalAs(UnmanagedType.Interface)] CADdy2DTransform pI2DTransform);

		CADdy2DBox Box2D
		{
			[DispId(13)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}
	[ComImport]
	[TypeIdentifier]
	[Guid("54D2FD28-2BE6-11D4-AC8F-00105A4925FC")]
	public interface ICADdyOp2DSymbol
	{
		string Name
		{
			[DispId(1)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(1)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		CADdy2DTransform Transformation
		{
			[DispId(7)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
			[DispId(7)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Interface)]
			set;
		}

		/// <summary>
		/// Hands back three positions through out parameters, each marshalled as an interface
		/// pointer; the method itself returns nothing.
		/// </summary>
		[DispId(9)]
		void GetTransformedReferencePoints([MarshalAs(UnmanagedType.Interface)] out CADdy2DPosition ppI2DPositionRef1, [MarshalAs(UnmanagedType.Interface)] out CADdy2DPosition ppI2DPositionRef2, [MarshalAs(UnmanagedType.Interface)] out CADdy2DPosition ppI2DPositionRef3);
	}
	[ComImport]
	[Guid("54D2FCC5-2BE6-11D4-AC8F-00105A4925FC")]
	[DefaultMember("String")]
	[TypeIdentifier]
	public interface ICADdyOp2DText
	{
		CADdy2DPosition Position
		{
			[DispId(1)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
			[DispId(1)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Interface)]
			set;
		}

		CADdyOpFont Font
		{
			[DispId(4)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
			[DispId(4)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Interface)]
			set;
		}

		CADdyOpTextStyle TextStyle
		{
			[DispId(5)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
			[DispId(5)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Interface)]
			set;
		}
	}
	[ComImport]
	[Guid("54D2FD1E-2BE6-11D4-AC8F-00105A4925FC")]
	[TypeIdentifier]
	public interface ICADdyOp3DGroup
	{
		string Name
		{
			[DispId(1)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(1)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		/// <summary>
		/// Carries a tagGROUPTYPE, whose members are 0, 4 and 8 rather than consecutive numbers.
		/// </summary>
		tagGROUPTYPE GroupType
		{
			[DispId(2)]
			get;
			[DispId(2)]
			[param: In]
			set;
		}

		/// <summary>
		/// Typed as int rather than bool, and the interface gives no meaning to particular values.
		/// </summary>
		int IsVisible
		{
			[DispId(6)]
			get;
			[DispId(6)]
			[param: In]
			set;
		}
	}
	[TypeIdentifier("d5224aa1-0f95-11d4-ac6e-00105a4925fc", "CADDYMODELLib.tagATTSTRGTYPE")]
	public enum tagATTSTRGTYPE
	{
		/// <summary>
		/// The values run from 0 to 4 in declaration order.
		/// </summary>
		ATTSTRG_STRG = 0,
		ATTSTRG_SQL = 1,
		ATTSTRG_GROUP = 2,
		ATTSTRG_SYMBOL = 3,
		ATTSTRG_MODEL = 4
	}
	[TypeIdentifier("d5224aa1-0f95-11d4-ac6e-00105a4925fc", "CADDYMODELLib.tagGROUPTYPE")]
	public enum tagGROUPTYPE
	{
		/// <summary>
		/// The values jump from 0 to 4 to 8, so mapping code must use these exact numbers and not
		/// 0, 1 and 2.
		/// </summary>
		GROUP_SIMPLE = 0,
		GROUP_PART = 4,
		GROUP_ASSEMBLY = 8
	}
	[TypeIdentifier("d5224aa1-0f95-11d4-ac6e-00105a4925fc", "CADDYMODELLib.tagTEXTBASE")]
	public enum tagTEXTBASE
	{
		/// <summary>
		/// UNKNOWN is 0, so a default-initialized tagTEXTBASE field reads as TEXTBASE_UNKNOWN.
		/// </summary>
		TEXTBASE_UNKNOWN = 0,
		TEXTBASE_BOTTOM = 1,
		TEXTBASE_CENTER = 2,
		TEXTBASE_TOP = 3
	}
	[TypeIdentifier("d5224aa1-0f95-11d4-ac6e-00105a4925fc", "CADDYMODELLib.tagTEXTJUSTIFICATION")]
	public enum tagTEXTJUSTIFICATION
	{
		/// <summary>
		/// Here too UNKNOWN is 0, so a default-initialized field reads as
		/// TEXTJUSTIFICATION_UNKNOWN.
		/// </summary>
		TEXTJUSTIFICATION_UNKNOWN = 0,
		TEXTJUSTIFICATION_LEFT = 1,
		TEXTJUSTIFICATION_RIGHT = 2,
		TEXTJUSTIFICATION_CENTER = 3
	}
}
