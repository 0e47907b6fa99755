namespace DeepL.ViewModels.B2B.BlockUsage;

/// <summary>
/// Tells the user that the organisation blocks the free use of the app.
/// </summary>
public interface IDisplayBlockUsageView
{
    void Show();
}
