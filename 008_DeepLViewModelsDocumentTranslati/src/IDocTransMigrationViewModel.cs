/*
 * Exposes which document translation view kind is to be shown.
 */
namespace DeepL.ViewModels.DocumentTranslation;

public interface IDocTransMigrationViewModel
{
    DocumentTranslationViewType ViewType { get; }
}
