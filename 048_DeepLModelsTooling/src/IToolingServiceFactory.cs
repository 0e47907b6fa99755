namespace DeepL.Models.Tooling;

/// <summary>
/// Implementations may return a cached instance, so the returned service should not be treated as
/// owned by the caller or disposed by it.
/// </summary>
public interface IToolingServiceFactory
{
    /// <summary>
    ///     Get a <see cref="IToolingService" /> that will use the specified <paramref name="languageDetectionServiceType" /> and
    ///     <paramref name="writeServiceType" />.
    /// </summary>
    /// <param name="languageDetectionServiceType">What service type to use for language detection.</param>
    /// <param name="writeServiceType">What service type to use for rewriting.</param>
    /// <returns>A tooling service using specified service types for its parts of its functionality.</returns>
    IToolingService Create(ToolingServiceType languageDetectionServiceType, ToolingServiceType writeServiceType);
}
