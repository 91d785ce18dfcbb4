// Stand-in for System.Runtime.InteropServices.TypeIdentifierAttribute inside this assembly only.
// The C# compiler hides every type that carries the framework's attribute (with its () or
// (string, string) constructor) from assemblies that reference this one, taking them for embedded
// interop types. The declarations keep their [TypeIdentifier] as written; the extra optional
// parameter gives the constructors other signatures, so the types stay visible to the add-ins.
namespace System.Runtime.InteropServices
{
	[AttributeUsage(AttributeTargets.Interface | AttributeTargets.Enum | AttributeTargets.Delegate | AttributeTargets.Struct)]
	internal sealed class TypeIdentifierAttribute : Attribute
	{
		public TypeIdentifierAttribute(int local = 0) { }
		public TypeIdentifierAttribute(string scope, string identifier, int local = 0) { }
	}
}
