using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Translator.Tests")]
[assembly: InternalsVisibleTo("StatisticsManager.Tests")]

namespace DeepL.Rpc.Statistics {
    internal class AssemblyInfo {
    }
}
