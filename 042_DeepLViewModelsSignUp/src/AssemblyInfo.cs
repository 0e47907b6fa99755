using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("ViewModels.SignUp.Test")]

namespace DeepL.ViewModels.SignUp;

internal class AssemblyInfo
{
}
