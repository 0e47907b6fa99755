/*
 * Defines, inside this assembly, the attribute that records a default nullable annotation for a
 * class, struct, interface, method or delegate, keeping its one flag byte in Flag.
 */
namespace System.Runtime.CompilerServices
{
	[AttributeUsage(
		AttributeTargets.Class |
		AttributeTargets.Method |
		AttributeTargets.Interface |
		AttributeTargets.Delegate |
		AttributeTargets.Struct,
		AllowMultiple = false,
		Inherited = false
	)]
	#pragma warning disable CA1018 //AttributeUsage is commented above
	internal sealed partial class NullableContextAttribute : Attribute
	{
		public NullableContextAttribute(byte flag) => Flag = flag;
	}
	#pragma warning restore CA1018
}
