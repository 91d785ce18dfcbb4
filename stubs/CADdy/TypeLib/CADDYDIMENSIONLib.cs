// Stand-in for the host's type library (CADDYDIMENSIONLib and CADDYACISLib): managers the add-ins
// hold but call nothing on.
using System.Runtime.InteropServices;

namespace CADDYDIMENSIONLib
{
	[ComImport, Guid("3FA7A74D-70D3-4267-B7D2-3ACF95C414DD"), TypeIdentifier]
	public interface ICADdyDimensionManager { }
}

namespace CADDYACISLib
{
	[ComImport, Guid("67B6E0E7-71AB-4959-8459-6917097DC6F6"), TypeIdentifier]
	public interface ICADdyAcisManager { }

	[ComImport, Guid("7014E1C2-DF01-44D9-BDD5-0068AEBF5F1D"), TypeIdentifier]
	public interface ICADdyAcisHelper { }
}
