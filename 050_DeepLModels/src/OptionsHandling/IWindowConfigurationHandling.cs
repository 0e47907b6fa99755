namespace DeepL.Models.OptionsHandling;

/// <summary>
/// The main window's last position, size and state; null until a position has been saved.
/// </summary>
public interface IWindowConfigurationHandling
{
    MainWindowState LastWindowState { get; }

    double? WindowLeft { get; }

    double? WindowTop { get; }

    double? WindowWidth { get; }

    double? WindowHeight { get; }

    void SetPosition(MainWindowState windowState, double left, double top, double width, double height);
}
