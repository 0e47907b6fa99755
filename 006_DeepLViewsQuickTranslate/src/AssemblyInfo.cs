using System.Windows;

#if DEBUG
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
#else
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.None)]
#endif

namespace DeepL.Views.QuickTranslate;

internal class AssemblyInfo
{
}
