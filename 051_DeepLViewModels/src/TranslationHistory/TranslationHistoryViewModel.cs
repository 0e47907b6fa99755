using System.Linq;
using DeepL.Models.SavedTranslations;
using DeepL.Models.Statistics.Domain;
using DeepL.Utilities.Events;

namespace DeepL.ViewModels.TranslationHistory;

/// <summary>
/// The translation history: the translations the user saved.
/// </summary>
internal sealed class TranslationHistoryViewModel(ISavedTranslationsHandling savedTranslationsHandling, IEventPublisher eventPublisher)
    : ITranslationHistoryViewModel
{
    /// <summary>
    /// Counts the saved translations and the characters of their source texts.
    /// </summary>
    public void PublishTranslationHistoryAmountStatistic()
    {
        var items = savedTranslationsHandling.SavedTranslations;
        eventPublisher.Publish(new TranslationHistoryAmountStatistic(items.Count, items.Sum(i => i.SourceText.Length)));
    }
}
