using System.ComponentModel;
using System.Threading.Tasks;

namespace DeepL.ViewModels.Account;

/// <summary>
/// The signed-in user's actions of the menu bar, and whether a user is signed in (the menu bar
/// offers log-out then, else log-in).
/// </summary>
public interface ILoginViewModel : INotifyPropertyChanged
{
    bool IsLoggedIn { get; }

    Task LogoutAsync();
}
