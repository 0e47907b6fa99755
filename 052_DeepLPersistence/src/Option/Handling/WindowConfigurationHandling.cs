/*
 * Exposes the last main-window state, position and size from the options entity of the injected
 * repository, and writes all five back with one save. Each read goes through repository.Entity
 * again, so if the repository swaps in a newly loaded entity, the next read sees it without this
 * class holding a stale copy.
 */
using DeepL.Models.OptionsHandling;
using DeepL.Persistence.Option.Entities;
using DeepL.Utilities.DI;

namespace DeepL.Persistence.Option.Handling;

internal sealed class WindowConfigurationHandling : IWindowConfigurationHandling, IContainerInstance
{
    private readonly IRepository<Options> repository;

    private Options Options => repository.Entity;

    public WindowConfigurationHandling(IRepository<Options> repository) => this.repository = repository;

    public MainWindowState LastWindowState => Options.LastWindowState;

    public double? WindowLeft => Options.WindowLeft;

    public double? WindowTop => Options.WindowTop;

    public double? WindowWidth => Options.WindowWidth;

    public double? WindowHeight => Options.WindowHeight;

    /// <summary>
    /// Stores state, position and size together with one save.
    /// </summary>
    public void SetPosition(MainWindowState windowState, double left, double top, double width, double height)
    {
        // All five values are assigned before the single Save, so a stored file never pairs this
        // call's new state with an older position or size.
        Options.LastWindowState = windowState;
        Options.WindowLeft = left;
        Options.WindowTop = top;
        Options.WindowWidth = width;
        Options.WindowHeight = height;
        repository.Save();
    }
}
