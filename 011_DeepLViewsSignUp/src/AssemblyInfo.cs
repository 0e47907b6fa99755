namespace DeepL.Views.SignUp;

internal class AssemblyInfo
{
}
