using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("ViewModels.DocumentTranslation.Test")]

namespace DeepL.ViewModels.DocumentTranslation;

internal class AssemblyInfo
{
}
