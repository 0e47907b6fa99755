using System.Reflection;
using DeepL.Persistence;
using DeepL.Persistence.Option.Entities;
using DeepL.Utilities.DI;

namespace DeepL.Models.App;

/// <summary>
/// Reads name and versions from the program's assembly and the system. The instance id is made on
/// the first start and kept in the options.
/// </summary>
public sealed class AppInfo : IAppInfo, IContainerInstance
{
    private static readonly Assembly assembly = Assembly.GetEntryAssembly() ?? typeof(AppInfo).Assembly;

    public AppInfo(IRepository<Options> repository)
    {
        if (repository.Entity.InstanceId == Guid.Empty)
        {
            repository.Entity.InstanceId = Guid.NewGuid();
            repository.Save();
        }

        InstanceId = repository.Entity.InstanceId;
    }

    public string AppName => Utilities.Constants.Constants.DeepL;

    public Version Version { get; } = assembly.GetName().Version ?? new Version();

    public string SemanticVersion { get; } = assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion
                                             ?? assembly.GetName().Version?.ToString() ?? string.Empty;

    public string OsVersion { get; } = Environment.OSVersion.VersionString;

    public string OSVersion => OsVersion;

    public Version EnvironmentVersion { get; } = Environment.Version;

    public Guid InstanceId { get; }
}
