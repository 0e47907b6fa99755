namespace DeepL.ViewModels.QuickTranslate
{
    internal class AssemblyInfo { }
}
