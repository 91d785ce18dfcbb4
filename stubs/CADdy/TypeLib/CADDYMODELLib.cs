// Stand-in for the host's type library (CADDYMODELLib): the model, its objects, user attributes,
// fonts, text styles, symbols and factories that the add-ins use and their embedded declarations
// lack.
using System.Collections;
using System.Runtime.InteropServices;
using CADDYDATATYPESLib;

namespace CADDYMODELLib
{
	/// <summary>
	/// Every host object: named values (options, settings) by name, and its class.
	/// </summary>
	[ComImport, Guid("637345BD-CD9F-4CAD-BD5B-1C1A769C17C8"), TypeIdentifier]
	public interface ICADdyObject
	{
		/// <summary>
		/// The value of the name; fails for a name the object does not know.
		/// </summary>
		object this[[In] [MarshalAs(UnmanagedType.BStr)] string sName] { [DispId(0)] get; [DispId(0)] [param: In] set; }

		CADdyClassInfo ClassInfo { [DispId(1)] [return: MarshalAs(UnmanagedType.Interface)] get; }
	}

	[ComImport, Guid("BB8FFED6-E9C8-4CAF-AB7E-472F1CA46DD8"), TypeIdentifier]
	public interface ICADdyClassInfo
	{
		string Name { [DispId(1)] [return: MarshalAs(UnmanagedType.BStr)] get; }
	}

	[ComImport, Guid("B6CB477C-6AF1-49CB-8F65-B7D8836F0ED4"), TypeIdentifier]
	public interface ICADdyOpObject { }

	[ComImport, Guid("2A3330F1-C5E5-494A-BB6F-60CA361E1C46"), TypeIdentifier]
	public interface ICADdyOpModel { }

	[ComImport, Guid("10D659ED-FF46-4E96-87E2-AD08A456086F"), TypeIdentifier]
	public interface ICADdyOp2DGroup { }

	[ComImport, Guid("ED4F1914-1298-4CAB-8CE3-E9044DF1DCA3"), TypeIdentifier]
	public interface ICADdyOp3DSolid
	{
		string Name { [DispId(1)] [return: MarshalAs(UnmanagedType.BStr)] get; }
	}

	[ComImport, Guid("5D6A327F-F132-4D98-A8F3-D08B352C272C"), TypeIdentifier]
	public interface ICADdyOp3DSolids : IEnumerable
	{
		int Count { [DispId(1)] get; }

		[DispId(2)]
		void Add([In] [MarshalAs(UnmanagedType.Interface)] ICADdyOp3DSolid pSolid);
	}

	[ComImport, Guid("11685583-7EB2-423B-81B5-EFA8A7D9888A"), TypeIdentifier]
	public interface ICADdyOpObjectList { }

	[ComImport, Guid("F52F6DEC-5619-4C93-A321-BF58CACC5316"), TypeIdentifier]
	public interface ICADdyOpUserAttInstString { }

	[ComImport, Guid("A05A5D83-30B7-4498-92E0-89F88C774869"), TypeIdentifier]
	public interface ICADdyUserAttTypeString { }

	[ComImport, Guid("0D95CAEB-AD61-4AEA-8850-32B79A92468C"), TypeIdentifier]
	public interface ICADdyUserAttTypeManager
	{
		/// <summary>
		/// The string attribute type of that name, or null.
		/// </summary>
		[DispId(1)]
		[return: MarshalAs(UnmanagedType.Interface)]
		CADdyUserAttTypeString FindUserAttTypeString([In] [MarshalAs(UnmanagedType.BStr)] string sName);

		[DispId(2)]
		[return: MarshalAs(UnmanagedType.Interface)]
		CADdyUserAttTypeString CreateUserAttTypeString([In] [MarshalAs(UnmanagedType.BStr)] string sName, [In] int lVisible, [In] int lFlag1, [In] int lFlag2, [In] int lFlag3, [In] int lFlag4, [In] int lFlag5, [In] tagATTSTRGTYPE eType, [In] int lLength);
	}

	[ComImport, Guid("21F32CD6-D3BB-4FD2-A91F-32D4AAB1F727"), TypeIdentifier]
	public interface ICADdyOpFont { }

	[ComImport, Guid("41A5E03F-1B55-4B09-892C-25FB79B84356"), TypeIdentifier]
	public interface ICADdyOpFontManager
	{
		/// <summary>
		/// The loaded font of that name, or null.
		/// </summary>
		[DispId(1)]
		[return: MarshalAs(UnmanagedType.Interface)]
		CADdyOpFont SearchFont([In] [MarshalAs(UnmanagedType.BStr)] string sName);

		[DispId(2)]
		void CreateTrueTypeFont([In] [MarshalAs(UnmanagedType.BStr)] string sName);

		[DispId(3)]
		void ReadFontFromFile([In] [MarshalAs(UnmanagedType.BStr)] string sFile);

		CADdyOpFont CurrentFont { [DispId(4)] [return: MarshalAs(UnmanagedType.Interface)] get; }

		[DispId(5)]
		[return: MarshalAs(UnmanagedType.Interface)]
		CADdyOpFont FontFromTextOptions([In] [MarshalAs(UnmanagedType.BStr)] string sTextOptions);
	}

	[ComImport, Guid("5DA2A3F0-203B-4277-AF45-0DDA69EBB81F"), TypeIdentifier]
	public interface ICADdyOpTextStyle
	{
		double Height { [DispId(1)] get; [DispId(1)] [param: In] set; }

		double Width { [DispId(2)] get; [DispId(2)] [param: In] set; }

		double Distance { [DispId(3)] get; [DispId(3)] [param: In] set; }

		double LineDistance { [DispId(4)] get; [DispId(4)] [param: In] set; }

		int JustifyLeft { [DispId(5)] get; [DispId(5)] [param: In] set; }

		int JustifyCenter { [DispId(6)] get; [DispId(6)] [param: In] set; }

		int JustifyRight { [DispId(7)] get; [DispId(7)] [param: In] set; }

		int BaseBottom { [DispId(8)] get; [DispId(8)] [param: In] set; }

		int BaseCenter { [DispId(9)] get; [DispId(9)] [param: In] set; }

		int BaseTop { [DispId(10)] get; [DispId(10)] [param: In] set; }
	}

	[ComImport, Guid("A73F573E-41F9-42EA-82A4-DA172688B5C5"), TypeIdentifier]
	public interface ICADdyOpSymbolManager
	{
		[DispId(1)]
		void ConnectLibrary([In] [MarshalAs(UnmanagedType.BStr)] string sLibrary);

		/// <summary>
		/// The symbol names of a connected library.
		/// </summary>
		CADdyOp2DSymbols this[[In] [MarshalAs(UnmanagedType.BStr)] string sLibrary] { [DispId(0)] [return: MarshalAs(UnmanagedType.Interface)] get; }

		[DispId(2)]
		[return: MarshalAs(UnmanagedType.Interface)]
		CADdyOp2DSymbol InsertOp2DSymbol([In] [MarshalAs(UnmanagedType.BStr)] string sLibrary, [In] [MarshalAs(UnmanagedType.BStr)] string sPath, [In] [MarshalAs(UnmanagedType.Interface)] CADdy2DPosition pPosition, [In] [MarshalAs(UnmanagedType.Interface)] CADdyAngle pAngle, [In] double dScale);
	}

	[ComImport, Guid("87FA4BC9-B8BA-4593-B804-E05E22BCA22F"), TypeIdentifier]
	public interface ICADdy2DFactory
	{
		[DispId(1)]
		[return: MarshalAs(UnmanagedType.Interface)]
		CADdyOpTextStyle CreateOpTextStyleFromTextOptions([In] [MarshalAs(UnmanagedType.BStr)] string sTextOptions);

		[DispId(2)]
		[return: MarshalAs(UnmanagedType.Interface)]
		CADdyOp2DText CreateOp2DText([In] [MarshalAs(UnmanagedType.Interface)] CADdy2DPosition pPosition, [In] [MarshalAs(UnmanagedType.Interface)] CADdyAngle pDirection, [In] [MarshalAs(UnmanagedType.BStr)] string sText, [In] [MarshalAs(UnmanagedType.Interface)] CADdyOpTextStyle pTextStyle);
	}

	[ComImport, Guid("64A8B8C7-695B-4B40-991E-C25D26EF0B8B"), TypeIdentifier]
	public interface ICADdy3DFactory
	{
		/// <summary>
		/// A new, empty solid collection.
		/// </summary>
		[DispId(1)]
		[return: MarshalAs(UnmanagedType.Interface)]
		CADdyOp3DSolids CreateOp3DSolids();
	}

	// coclasses; a model object is also each of the interfaces listed
	[ComImport, Guid("D126BE1D-E86C-470F-BBEC-E7B92145EA32"), TypeIdentifier]
	public interface CADdyOpModel : ICADdyOpModel, ICADdyParent { }

	[ComImport, Guid("C47C427C-9EF5-4CA7-B5B9-FA0C645091B4"), TypeIdentifier]
	public interface CADdyOp3DGroup : ICADdyOp3DGroup, ICADdyParent, ICADdyChild, ICADdyOpObject, ICADdyUserAttributes, ICADdyObject { }

	[ComImport, Guid("74ECA30F-C3E7-4255-B8BE-1337FE9B8C13"), TypeIdentifier]
	public interface CADdyOp3DSolid : ICADdyOp3DSolid, ICADdyChild, ICADdyOpObject, ICADdyObject { }

	[ComImport, Guid("99A605CA-4447-419A-8696-EAA448EF780F"), TypeIdentifier]
	public interface CADdyOp3DSolids : ICADdyOp3DSolids { }

	[ComImport, Guid("B3E4131E-4445-42E2-B94E-4A2119AC5049"), TypeIdentifier]
	public interface CADdyClassInfo : ICADdyClassInfo { }

	[ComImport, Guid("D3E5F1CC-2219-4666-8B91-2FDDF74E27D7"), TypeIdentifier]
	public interface CADdyOpObjectList : ICADdyOpObjectList { }

	[ComImport, Guid("87B65560-FADF-47D1-8E94-9012DE152CE5"), TypeIdentifier]
	public interface CADdyOpUserAttInstances : ICADdyOpUserAttInstances { }

	[ComImport, Guid("921DF436-3170-40C6-8FDC-888FFF1C1E53"), TypeIdentifier]
	public interface CADdyOpUserAttInstString : ICADdyOpUserAttInstString { }

	[ComImport, Guid("9748C0B0-5D28-4FF1-AE2D-4F436BE1CFE9"), TypeIdentifier]
	public interface CADdyOpUserAttInstTexts : ICADdyOpUserAttInstTexts { }

	[ComImport, Guid("67158A34-358B-4DE4-AB7A-44BC6198F5C9"), TypeIdentifier]
	public interface CADdyUserAttTypeString : ICADdyUserAttTypeString { }

	[ComImport, Guid("0DCEEF08-77F8-4C57-81AD-93BD6BA1CCEB"), TypeIdentifier]
	public interface CADdyUserAttTypeManager : ICADdyUserAttTypeManager { }

	[ComImport, Guid("36A2A34B-8B42-43D9-A9F9-10CC45703EE1"), TypeIdentifier]
	public interface CADdyOpFont : ICADdyOpFont { }

	[ComImport, Guid("891D61B0-559F-4B7B-BE05-94FD3EB9F32F"), TypeIdentifier]
	public interface CADdyOpFontManager : ICADdyOpFontManager { }

	[ComImport, Guid("3E1A192E-FFB1-4B61-901A-739C9492376C"), TypeIdentifier]
	public interface CADdyOpTextStyle : ICADdyOpTextStyle { }

	[ComImport, Guid("FE8FA81D-5E89-47C4-9F1C-C9464DAEDEA0"), TypeIdentifier]
	public interface CADdyOp2DText : ICADdyOp2DText { }

	[ComImport, Guid("AB4CECE0-7BCA-403E-A47A-CE24D797B0CA"), TypeIdentifier]
	public interface CADdyOp2DSymbol : ICADdyOp2DSymbol { }

	[ComImport, Guid("4C98FA20-737C-46AF-BC3E-02FD7EC7B16D"), TypeIdentifier]
	public interface CADdyOp2DSymbols : ICADdyOp2DSymbols { }

	[ComImport, Guid("A757C179-EF06-4D30-8FFC-F40F2A996005"), TypeIdentifier]
	public interface CADdyOpSymbolManager : ICADdyOpSymbolManager { }

	[ComImport, Guid("7FE17C74-C194-4921-8650-C1BA122155CB"), TypeIdentifier]
	public interface CADdy2DFactory : ICADdy2DFactory { }

	[ComImport, Guid("9F0F1E51-25B1-450E-A6B3-3D231088C5AA"), TypeIdentifier]
	public interface CADdy3DFactory : ICADdy3DFactory { }
}
