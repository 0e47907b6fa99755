using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Rpc.Tooling.Tests")]
[assembly: InternalsVisibleTo("Rpc.Tooling.Tests.Unit")]
[assembly: InternalsVisibleTo("Rpc.Tooling.Tests.Specification")]
[assembly: InternalsVisibleTo("DynamicProxyGenAssembly2")]
[assembly: InternalsVisibleTo("Rpc.TestHelpers")]
[assembly: InternalsVisibleTo("Rpc.TestHelpers.Data")]
[assembly: InternalsVisibleTo("Mappers.TestHelpers")]
namespace DeepL.Rpc.Tooling;

internal class AssemblyInfo
{
}
