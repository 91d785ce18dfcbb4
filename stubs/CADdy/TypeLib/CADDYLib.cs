// Stand-in for the host's type library (CADDYLib): the host object's coclass, which the add-ins'
// embedded declarations name but do not declare.
using System.Runtime.InteropServices;

namespace CADDYLib
{
	/// <summary>
	/// The host object handed to IMelraLor.Init; its Guid is the one XCADdy looks for in the running
	/// object table.
	/// </summary>
	[ComImport, Guid("D330F3E1-0F91-11D4-AC6E-00105A4925FC"), TypeIdentifier]
	public interface CoCADdy : ICADdy { }
}
