// Stand-in for the host's type library (CADDYFRAMELib): the frame manager, command and option
// pools, actions and action events that the add-ins use and their embedded declarations lack.
using System.Collections;
using System.Runtime.InteropServices;

namespace CADDYFRAMELib
{
	[ComImport, Guid("A4BCFE23-DD23-46DC-BF2D-BD286CC35102"), TypeIdentifier]
	public interface ICADdyFrameManager
	{
		CADdyCommandPool RootCommandPool { [DispId(1)] [return: MarshalAs(UnmanagedType.Interface)] get; }

		CADdyOptionsPools OptionsPools { [DispId(2)] [return: MarshalAs(UnmanagedType.Interface)] get; }

		CADdyTargetManager TargetManager { [DispId(3)] [return: MarshalAs(UnmanagedType.Interface)] get; }

		CADdyUndoRedoManager UndoRedoManager { [DispId(4)] [return: MarshalAs(UnmanagedType.Interface)] get; }

		/// <summary>
		/// Queues the command line; it runs after the running command has returned.
		/// </summary>
		[DispId(5)]
		void SendCommand([In] [MarshalAs(UnmanagedType.BStr)] string sCommandLine);

		/// <summary>
		/// Runs the command line at once.
		/// </summary>
		[DispId(6)]
		void ExecuteCommand([In] [MarshalAs(UnmanagedType.BStr)] string sCommandLine);

		/// <summary>
		/// Token lIndex of the command line of the running command that got lData (0 = the command);
		/// fails past the last token.
		/// </summary>
		[DispId(7)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string ScanCmdLine([In] int lData, [In] int lIndex);

		[DispId(8)]
		[return: MarshalAs(UnmanagedType.Interface)]
		CADdyAction CreateAction([In] int lCmd, [In] int lData, [In] [MarshalAs(UnmanagedType.Interface)] ICADdyActionEventSink pSink);

		/// <summary>
		/// Adds a message with its default text to the pool.
		/// </summary>
		[DispId(9)]
		[return: MarshalAs(UnmanagedType.Interface)]
		CADdyMessage CreateMessage([In] [MarshalAs(UnmanagedType.BStr)] string sPool, [In] [MarshalAs(UnmanagedType.BStr)] string sKey, [In] [MarshalAs(UnmanagedType.BStr)] string sText);

		/// <summary>
		/// The translated text of the message, or its default text.
		/// </summary>
		[DispId(10)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetMessage([In] [MarshalAs(UnmanagedType.BStr)] string sPool, [In] [MarshalAs(UnmanagedType.BStr)] string sKey);

		/// <summary>
		/// Replaces the texts of the pool by the translations the user keeps in the home directory.
		/// </summary>
		[DispId(11)]
		void ReplaceMessagesInPool([In] [MarshalAs(UnmanagedType.BStr)] string sPool);

		/// <summary>
		/// Writes the texts of the pool to its message file in the home directory.
		/// </summary>
		[DispId(12)]
		void SaveMessagesOfPool([In] [MarshalAs(UnmanagedType.BStr)] string sPool);

		/// <summary>
		/// Shows the running action's prompt.
		/// </summary>
		[DispId(13)]
		void Prompt([In] [MarshalAs(UnmanagedType.BStr)] string sText);

		/// <summary>
		/// The object that keeps the placement of an add-in's window under its key (Left, Top,
		/// Width, Height; a width of 0 until it is saved).
		/// </summary>
		[DispId(14)]
		[return: MarshalAs(UnmanagedType.Interface)]
		CADDYMODELLib.ICADdyObject AuxWindow([In] [MarshalAs(UnmanagedType.BStr)] string sKey);
	}

	[ComImport, Guid("EBD378CA-0B52-48A0-9B30-E05D32AB5345"), TypeIdentifier]
	public interface ICADdyCommandPools : IEnumerable
	{
		int Count { [DispId(1)] get; }

		/// <summary>
		/// The sub pool of that name, or null.
		/// </summary>
		[DispId(2)]
		[return: MarshalAs(UnmanagedType.Interface)]
		CADdyCommandPool Find([In] [MarshalAs(UnmanagedType.BStr)] string sName);
	}

	[ComImport, Guid("509A6A39-EB9D-49DA-84DC-0A8710461308"), TypeIdentifier]
	public interface ICADdyCommands : IEnumerable
	{
		int Count { [DispId(1)] get; }
	}

	/// <summary>
	/// The event the host raises when the command runs, with the data value of that run.
	/// </summary>
	[ComVisible(false), TypeIdentifier("9c3bb403-114d-11d4-ac72-00105a4925fc", "CADDYFRAMELib._ICADdyCommandEvents_Event")]
	public interface _ICADdyCommandEvents_Event
	{
		event _ICADdyCommandEvents_ExecuteEventHandler Execute;
	}

	[ComImport, Guid("232D1419-2531-418C-92EA-E18A3150211D"), TypeIdentifier]
	public interface ICADdyOptionsPools : IEnumerable
	{
		/// <summary>
		/// The options pool of that name, or null.
		/// </summary>
		[DispId(2)]
		[return: MarshalAs(UnmanagedType.Interface)]
		CADdyOptionsPool Find([In] [MarshalAs(UnmanagedType.BStr)] string sName);
	}

	[ComImport, Guid("623CADE2-E67D-4048-A2C0-EE009E350FE3"), TypeIdentifier]
	public interface ICADdyAction { }

	[ComImport, Guid("7FF4AFDB-8053-4CD2-B27D-CEDC0C258E41"), TypeIdentifier]
	public interface ICADdyUndoRedoManager { }

	[ComImport, Guid("FB4EE13B-E590-4235-895E-0A9E01509528"), TypeIdentifier]
	public interface ICADdyGraficRefreshManager { }

	[ComImport, Guid("6E17F168-F0D2-49DA-98FD-78B44E84F794"), TypeIdentifier]
	public interface ICADdyBreakEvent { }

	[ComImport, Guid("F2BD5BB2-DF8E-4839-9488-C71CB50CFBBF"), TypeIdentifier]
	public interface ICADdyCommandEvent { }

	[ComImport, Guid("4BE46CCE-89FE-47D3-B799-263F859BED15"), TypeIdentifier]
	public interface ICADdyDynamic2DEvent { }

	[ComImport, Guid("27FA50A4-79CD-4883-B634-56B1A4769FE8"), TypeIdentifier]
	public interface ICADdyDynamic3DEvent { }

	[ComImport, Guid("C2739B01-8BCC-41B2-945C-CC2CAEF9AE1E"), TypeIdentifier]
	public interface ICADdyGenericEvent { }

	[ComImport, Guid("E0771391-3AF6-41D6-8934-4344183F8D19"), TypeIdentifier]
	public interface ICADdyPoint2DEvent { }

	[ComImport, Guid("510C178F-4DF2-4D58-AE87-72CED3B7C9F7"), TypeIdentifier]
	public interface ICADdyValueEvent { }

	[ComImport, Guid("1844BDD9-06AF-4EAC-8B59-71D217BA9F22"), TypeIdentifier]
	public interface ICADdySketchBoardChangeEvent { }

	[ComImport, Guid("23C71DA8-1EA3-4200-B08C-BF840243645B"), TypeIdentifier]
	public interface ICADdyCondition2DEvent { }

	// coclasses
	[ComImport, Guid("AED5866A-7200-4224-95EF-21CB18BEB694"), TypeIdentifier]
	public interface CADdyCommandPool : ICADdyCommandPool { }

	[ComImport, Guid("4DDA757C-0288-467F-8892-52C6129FE196"), TypeIdentifier]
	public interface CADdyCommandPools : ICADdyCommandPools { }

	[ComImport, Guid("CE95BAF6-55A0-488F-91DE-DA15A512755E"), TypeIdentifier]
	public interface CADdyCommand : ICADdyCommand, _ICADdyCommandEvents_Event { }

	[ComImport, Guid("7C46AFB0-3855-4E1B-B245-39026E1ECCD1"), TypeIdentifier]
	public interface CADdyCommands : ICADdyCommands { }

	[ComImport, Guid("22BD1D99-3A3B-4077-B607-DFDB6D9D2467"), TypeIdentifier]
	public interface CADdyMessage : ICADdyMessage { }

	[ComImport, Guid("52C74990-D0E6-4634-A2FE-F0A6C26C2D27"), TypeIdentifier]
	public interface CADdyOptionsPools : ICADdyOptionsPools { }

	[ComImport, Guid("1053E8ED-43DC-41E9-962D-FEFB565D672B"), TypeIdentifier]
	public interface CADdyOptionsPool : ICADdyOptionsPool { }

	/// <summary>
	/// An option set; its values are read and written by name through ICADdyObject.
	/// </summary>
	[ComImport, Guid("313ADC08-803A-4C26-8C8A-15EABF724F80"), TypeIdentifier]
	public interface CADdyOptions : ICADdyOptions { }

	[ComImport, Guid("1B54BD8A-25F7-4786-AAA5-529675A8326E"), TypeIdentifier]
	public interface CADdyAction : ICADdyAction { }

	[ComImport, Guid("F45B07FA-A7B0-4BE0-BBD0-B43586A40497"), TypeIdentifier]
	public interface CADdyTargetManager : ICADdyTargetManager { }

	[ComImport, Guid("11DFF803-9B0F-42CD-90B8-60334AB4D19E"), TypeIdentifier]
	public interface CADdyUndoRedoManager : ICADdyUndoRedoManager { }
}
