using DeepL.Models.App;
using DeepL.Utilities.DI;
using DeepL.Utilities.Logging;

namespace DeepL.Persistence.Option;

/// <summary>
/// The options file under the app's folder, loaded once when the repository is created.
/// </summary>
internal sealed class OptionsRepository : RepositoryBase<Entities.Options>, IContainerInstance
{
    public override Entities.Options Entity { get; set; } = new();

    public OptionsRepository(IAppSpecificPaths appSpecificPaths,
                             Func<string, IStreamProvider> streamProviderFactory,
                             ISerializer serializer,
                             ILogger logger)
        : base(streamProviderFactory(appSpecificPaths.OptionsFile), serializer, logger)
    {
        Load();
    }
}
