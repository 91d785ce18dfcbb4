// Stand-in for the host's type library (CADDYPARTSLib): the part reference that the add-ins use
// and their embedded declarations lack.
using System.Runtime.InteropServices;
using CADDYDATATYPESLib;

namespace CADDYPARTSLib
{
	[ComImport, Guid("A21AD2FE-DE71-4D78-8877-01651B24649F"), TypeIdentifier]
	public interface ICADdy3DPartReference
	{
		/// <summary>
		/// Name of the referenced part.
		/// </summary>
		string Name { [DispId(1)] [return: MarshalAs(UnmanagedType.BStr)] get; }

		/// <summary>
		/// Placement of the part in the model.
		/// </summary>
		CADdy3DTransform Transformation { [DispId(2)] [return: MarshalAs(UnmanagedType.Interface)] get; }
	}

	[ComImport, Guid("8C06699B-1BB9-4C0D-8265-57C568E96CAE"), TypeIdentifier]
	public interface CADdy3DPartReference : ICADdy3DPartReference { }
}
