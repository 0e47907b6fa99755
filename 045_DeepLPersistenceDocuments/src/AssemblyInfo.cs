using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("DeepL.DependencyInjection")]
[assembly: InternalsVisibleTo("DeepL.DependencyInjection.Investigation")]
[assembly: InternalsVisibleTo("DeepL.Factory")]
[assembly: InternalsVisibleTo("DeepL.Persistence.Documents.Test")]

[assembly: SuppressMessage("Minor Code Smell", "S1118:Utility classes should not have public constructors", Justification = "Intended for mocking", Scope = "type", Target = "~T:AssemblyInfo")]

namespace DeepL.Persistence.Documents;

internal class AssemblyInfo
{
}
