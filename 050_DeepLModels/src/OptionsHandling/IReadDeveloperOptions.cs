using System.Collections.Immutable;
using System.Reactive;

namespace DeepL.Models.OptionsHandling;

/// <summary>
/// Options for developers and testers, set in the hidden menu.
/// </summary>
public interface IReadDeveloperOptions
{
    /// <summary>
    /// Emits after any developer option has changed.
    /// </summary>
    IObservable<Unit> ObserveChanges { get; }

    TimeSpan AbExperimentsUpdateInterval { get; }

    bool GrpcDebugLogging { get; }

    /// <summary>
    /// 0 or less means the program's own limit applies.
    /// </summary>
    int QuickTranslateProMaxCharacterCount { get; }

    /// <summary>
    /// "user:password" for test servers behind basic authentication; empty for none.
    /// </summary>
    string TestBrowserAuthentication { get; }

    /// <summary>
    /// Makes the embedded browser's start fail, to see the app without it.
    /// </summary>
    bool SimulateCefError { get; }

    /// <summary>
    /// Name and value pairs appended to the translator page's address.
    /// </summary>
    ImmutableList<Tuple<string, string>> TranslatorUrlQueryParameters { get; }
}
