namespace DeepL.ViewModels.Dialogs;

internal class AssemblyInfo
{
}
