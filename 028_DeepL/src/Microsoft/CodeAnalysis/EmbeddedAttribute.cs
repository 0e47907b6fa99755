/*
 * Declares an empty sealed attribute type with no members.
 */
using System ;


namespace Microsoft.CodeAnalysis
{

    sealed class EmbeddedAttribute : Attribute { }

} // namespace Microsoft.CodeAnalysis
