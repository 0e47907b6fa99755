/*
 * Flags that tell the view whether to show file-type icons, including the Excel icon.
 */
namespace DeepL.ViewModels.DocumentTranslation;

public interface IFileIconsViewModel
{
    bool IsIconsVisible { get; }
    bool IsExcelIconVisible { get; }
}
