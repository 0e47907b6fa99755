using System.Threading;
using System.Threading.Tasks;

namespace DeepL.Models.Oidc;

/// <summary>
/// The signed-in user's account as the account service knows it.
/// </summary>
public interface IAccountInformationProvider
{
    Task<AccountInformation> GetAccountInformationAsync(CancellationToken cancellationToken = default);
}
