using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Rpc.DocumentTranslation.IntegrationTests")]
[assembly: InternalsVisibleTo("Rpc.DocumentTranslation.Tests")]

namespace DeepL.Rpc.DocumentTranslation;

internal class AssemblyInfo
{
}
