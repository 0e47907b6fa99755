using System.Runtime.CompilerServices;
#if ! InternalForTest
[assembly: InternalsVisibleTo("DeepL.WindowsClient.UnitTests")]
[assembly: InternalsVisibleTo("DeepL.MacClient.UnitTests")]
#else
	#warning Internal stuff public for unit tests
#endif

namespace DeepL.Models.Statistics.Domain;

internal class AssemblyInfo
{
}
