namespace DeepL.Views.DocumentTranslation;

internal class AssemblyInfo
{
}
