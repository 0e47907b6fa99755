/*
 * Exposes the custom translate-text shortcut flag, read-only, from the repository's current
 * options entity; nothing here saves.
 */
using DeepL.Models.OptionsHandling;
using DeepL.Persistence.Option.Entities;
using DeepL.Utilities.DI;

namespace DeepL.Persistence.Option.Handling;

internal sealed class ShortcutPreferencesHandling : IShortcutPreferencesHandling, IContainerInstance
{
    private readonly IRepository<Options> repository;

    public ShortcutPreferencesHandling(IRepository<Options> repository) => this.repository = repository;

    public bool IsCustomTranslateTextKeyEnabled => repository.Entity.IsCustomTranslateTextKeyEnabled;
}
