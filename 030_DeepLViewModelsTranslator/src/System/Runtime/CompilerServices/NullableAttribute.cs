/*
 * Defines, inside this assembly, the attribute that records nullable annotations, keeping one flag
 * byte or an array of them in NullableFlags.
 */
namespace System.Runtime.CompilerServices
{
	[AttributeUsage(
		AttributeTargets.Class |
		AttributeTargets.Event |
		AttributeTargets.Field |
		AttributeTargets.GenericParameter |
		AttributeTargets.Parameter |
		AttributeTargets.Property |
		AttributeTargets.ReturnValue,
		AllowMultiple = false,
		Inherited = false
	)]
	#pragma warning disable CA1018 //AttributeUsage is commented above
	internal sealed partial class NullableAttribute : Attribute
	{
		/// <summary>
		/// A single flag becomes a one-element array, so readers handle one shape.
		/// </summary>
		public NullableAttribute(byte flag) => NullableFlags = new[] { flag };

		public NullableAttribute(byte[] flags) => NullableFlags = flags;
	}
	#pragma warning restore CA1018
}
