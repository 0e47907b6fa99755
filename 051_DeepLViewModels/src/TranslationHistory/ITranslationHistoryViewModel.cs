namespace DeepL.ViewModels.TranslationHistory;

/// <summary>
/// The translation history tab.
/// </summary>
public interface ITranslationHistoryViewModel
{
    void PublishTranslationHistoryAmountStatistic();
}
