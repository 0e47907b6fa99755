using System.Threading.Tasks;

namespace DeepL.ViewModels.Account;

/// <summary>
/// The signed-in user's actions of the menu bar.
/// </summary>
public interface ILoginViewModel
{
    Task LogoutAsync();
}
