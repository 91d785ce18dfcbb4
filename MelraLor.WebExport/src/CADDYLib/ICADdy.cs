/*
 * Declares the host's root COM interface and the add-in contract it talks to. ICADdy hands out its
 * frame, model and UI managers as late-bound IDispatch objects and reports its directories as BSTR
 * strings. IMelraLor receives the host's CoCADdy object through Init and exposes identifying
 * strings.
 */
using CADDYDATATYPESLib;
using CADDYFRAMELib;
using CADDYMODELLib;
using CADDYPARTSLib;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CADDYLib
{
	[ComImport]
	[Guid("D330F3E0-0F91-11D4-AC6E-00105A4925FC")]
	[TypeIdentifier]
	public interface ICADdy
	{
		/// <summary>
		/// Returned as object through IDispatch, so callers must cast or bind late to reach a typed
		/// manager.
		/// </summary>
		object FrameManager
		{
			[DispId(1)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}

		object ModelManager
		{
			[DispId(2)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}

		object UIManager
		{
			[DispId(3)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}

		/// <summary>
		/// IndexerName exposes this indexer as "Manager" to other .NET languages; it looks a
		/// manager up by a BSTR key through DispId 4.
		/// </summary>
		[IndexerName("Manager")]
		object this[[In] [MarshalAs(UnmanagedType.BStr)] string __MIDL__ICADdy0000]
		{
			[DispId(4)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}

		string ExeDirectory
		{
			[DispId(5)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		string HomeDirectory
		{
			[DispId(6)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		string DataDirectory
		{
			[DispId(11)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}
	}
	[ComImport]
	[Guid("14F65AE1-4671-11D4-8B1A-00105A49278B")]
	[TypeIdentifier]
	public interface IMelraLor
	{
		/// <summary>
		/// Nothing in the interface itself enforces that Init runs before Exit or before the string
		/// properties are read.
		/// </summary>
		[DispId(1)]
		void Init([In] [MarshalAs(UnmanagedType.Interface)] CoCADdy theCADdy);

		[DispId(2)]
		void Exit();

		string CLSID
		{
			[DispId(3)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		string ProgId
		{
			[DispId(4)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		string Description
		{
			[DispId(5)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}
	}
}
