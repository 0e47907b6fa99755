using DeepL.Models.Oidc.Api;

namespace DeepL.Models.Glossary;

/// <summary>
/// Reads the account's glossaries (termbases) from the glossary service.
/// </summary>
public interface IGlossaryRequester
{
    Task<IEnumerable<Termbase>> GetTermbasesAsync(UserProduct userProduct, CancellationToken cancellationToken = default);

    Task<Termbase> GetTermbaseAsync(UserProduct userProduct, Guid id, CancellationToken cancellationToken = default);
}
