using System;
using DeepL.Models.Statistics;
namespace DeepL.Models.Statistics.Domain;

/// <summary>
/// The statistic that gets set when the burger menu is closed. There will be a new statistic created each time this occurs.
/// </summary>
public class BurgerMenuStatistic : ViewTrackingStatistic
{
    #region Values and Properties

    /// <summary>
    /// What was the user action for this statistic? What item was clicked and does it belong to another statistic query (URL etc.)?
    /// </summary>
    public BurgerMenuItem Item { get; }

    #endregion

    #region Constructor

    /// <summary>
    /// One statistic is made for each closing of the burger menu, with the item clicked and the
    /// view.
    /// </summary>
    public BurgerMenuStatistic(BurgerMenuItem item, ViewOpenedKind viewOpenedKind) : base(viewOpenedKind)
    {
        Item = item;
    }

    #endregion

    /// <summary>
    ///     Each Burger Menu item has an Enum value that connects it to the statistic query later on
    /// </summary>
    public enum BurgerMenuItem
    {
        /// <summary>
        /// Later statistic queries rely on these item values, so renaming or reordering them
        /// changes the data sent.
        /// </summary>
        About,
        BurgerMenu,
        Privacy,
        Quit,
        Support,
        MobileAppsCrossPromotion,
        ShareWithFriends,
        FeaturesModal,
        Preferences,
        Account,
        Logout,
        AboutLegal,
        UpgradeMyPlan,
        OtherApps,
        WhatsNew,
        Feedback,
        Settings,
        KeyboardShortcuts,
        Tutorial,
        ChangeFormality,
        PrivacyPolicy,
    }
}
