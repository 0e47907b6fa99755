using System.Runtime.CompilerServices;

[assembly:InternalsVisibleTo("ViewModels.Ocr.Windows")]

namespace DeepL.ViewModels.Ocr.Display;

internal class AssemblyInfo {
}
