/*
 * Declares an empty internal marker attribute in the Microsoft.CodeAnalysis namespace.
 */
namespace Microsoft.CodeAnalysis
{
	#pragma warning disable CA1018
	internal sealed class EmbeddedAttribute : global::System.Attribute { }
	#pragma warning restore CA1018
}
