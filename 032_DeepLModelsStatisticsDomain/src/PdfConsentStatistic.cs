namespace DeepL.Models.Statistics.Domain;

/// <summary>
/// Contains the statistic of a button clicked in the PDF translation consent dialog.
/// </summary>
public sealed class PdfConsentStatistic : Statistic
{
    public ConsentType Type { get; }

    public ClickedButton Button { get; }

    public PdfConsentStatistic(ConsentType type, ClickedButton button)
    {
        Type = type;
        Button = button;
    }

    public enum ConsentType
    {
        Applicable,
    }

    public enum ClickedButton
    {
        AskTeamAdmin,
        CancelPdfTranslation,
        ConfirmAUser,
        ConfirmWaiting,
        Continue,
        DoesNotConfirm,
        GoToTranslationSettings,
        MaybeLater,
        MaybeLaterSales,
        Undo,
        VisitSalesPage,
    }
}
