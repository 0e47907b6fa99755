using System.Windows.Controls;

namespace DeepL.Views.Oidc;

/// <summary>
/// The place of the banner about a sign-out the user did not ask for, at the top of a page; pages
/// put it into their banner slot.
/// </summary>
public class InvoluntarilyLogoutBanner : UserControl
{
}
