using DeepL.Models.Oidc.Api;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace DeepL.Models.Oidc
{
    /// <summary>
    /// Represents a DeepL Account.
    /// </summary>
    public sealed class AccountInformation
    {
        public Guid UserId { get; }
        public string Name { get; }
        public string Email { get; }
        public AccountSubscriptionType AccountSubscriptionType { get; }
        public AccountProduct AccountProduct { get; }
        public IReadOnlyCollection<AccountProduct> AvailableUpgrades { get; }
        public SubscriptionStatus SubscriptionStatus { get; }


        /// <summary>
        /// Initializes a new instance of the <see cref="AccountInformation"/> class.
        /// </summary>
        /// <param name="userId">The id of the user.</param>
        /// <param name="name">The account's name.</param>
        /// <param name="eMail">The account's email.</param>
        /// <param name="type">The account's type.</param>
        /// <param name="product">The account's product.</param>
        /// <param name="subscriptionStatus">The account's subscription status.</param>
        /// <param name="availableUpgrades">Available upgrades of the account's product.</param>
        public AccountInformation(
            Guid userId,
            string name,
            string eMail,
            AccountSubscriptionType type,
            AccountProduct product,
            SubscriptionStatus subscriptionStatus,
            IEnumerable<AccountProduct> availableUpgrades)
        {
            UserId = userId;
            Name = name;
            Email = eMail;
            AccountSubscriptionType = type;
            AccountProduct = product;
            SubscriptionStatus = subscriptionStatus;
            // ToList copies the sequence once, so later changes to the caller's collection never
            // show here, and the wrapper blocks edits through this property. Duplicates and order
            // are kept as given. A null availableUpgrades throws ArgumentNullException.
            AvailableUpgrades = new ReadOnlyCollection<AccountProduct>(availableUpgrades.ToList());
        }

        /// <inheritdoc />
        public override string ToString()
        {
            // Only the subscription type, product and status appear. UserId, Name and Email stay
            // out of this text, so adding them would put them in log output.
            return $"{nameof(AccountInformation)} (sub={AccountSubscriptionType}, prod={AccountProduct}, status={SubscriptionStatus})";
        }
    }
}
