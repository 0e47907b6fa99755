using System.Runtime.CompilerServices;
using DeepL.Utilities;

[assembly: InternalsVisibleTo(Target.ModelsTest)]

namespace DeepL.Models.ABExperimentation;

internal class AssemblyInfo
{
}
