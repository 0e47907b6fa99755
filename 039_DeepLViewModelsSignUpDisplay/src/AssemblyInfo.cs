namespace DeepL.ViewModels.SignUp.Display;

internal class AssemblyInfo
{
}
