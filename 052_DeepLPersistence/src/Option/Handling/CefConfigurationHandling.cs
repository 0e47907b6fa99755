/*
 * Keeps the version of the embedded browser that last started in the shared options entity. The
 * whole entity is saved only when the stored value actually changes.
 */
using DeepL.Models.OptionsHandling;
using DeepL.Persistence.Option.Entities;
using DeepL.Utilities.DI;

namespace DeepL.Persistence.Option.Handling;

/// <summary>
/// Each change is saved at once; setting the stored value again saves nothing.
/// </summary>
internal sealed class CefConfigurationHandling : ICefConfigurationHandling, IContainerInstance
{
    private readonly IRepository<Options> repository;

    private Options Options => repository.Entity;

    public CefConfigurationHandling(IRepository<Options> repository) => this.repository = repository;

    public string LastStartedCefVersion
    {
        get => Options.LastStartedCefVersion;
        set
        {
            // Strings compare ordinally and case-sensitively, so a version that differs only in
            // case is still saved.
            if (Options.LastStartedCefVersion != value)
            {
                Options.LastStartedCefVersion = value;
                repository.Save();
            }
        }
    }
}
