namespace DeepL.Models.Oidc.Api;

/// <summary>
/// The features of the current user, one entry per product.
/// </summary>
public sealed record UserFeatures
{
    /// <summary>
    /// The free features, used while no one is signed in or no features came from the backend.
    /// </summary>
    public static UserFeatures OfflineDefault { get; } = new()
    {
        Translator = new UserFeaturesTranslator { ServiceLevel = UserFeaturesServiceLevel.Free, MaxCharacterCountPerRequest = 2000 },
        Write = new UserFeaturesWrite { ServiceLevel = UserFeaturesServiceLevel.Free, MaxCharactersCountPerRequest = 2000 },
        DocumentTranslation = new UserFeaturesDocumentTranslation
        {
            ServiceLevel = UserFeaturesServiceLevel.Free,
            CanUseFormality = false,
            FileSizeLimitsInBytes =
            {
                [".docx"] = 5 * 1024 * 1024,
                [".pdf"] = 5 * 1024 * 1024,
                [".pptx"] = 5 * 1024 * 1024,
                [".txt"] = 1 * 1024 * 1024,
            }
        },
        Voice = new UserFeaturesVoice()
    };

    public UserFeaturesTranslator Translator { get; init; } = new();

    public UserFeaturesWrite Write { get; init; } = new();

    public UserFeaturesDocumentTranslation DocumentTranslation { get; init; } = new();

    public UserFeaturesVoice Voice { get; init; } = new();

    /// <summary>
    /// A product can be used unless its service level is Unknown.
    /// </summary>
    public bool CanAccessProduct(UserProduct product)
    {
        return ServiceLevelOf(product) != UserFeaturesServiceLevel.Unknown;
    }

    /// <summary>
    /// Pro access is any paid level: Pro, Premium or a trial.
    /// </summary>
    public bool IsUsingProAccessForProduct(UserProduct product)
    {
        return IsPro(ServiceLevelOf(product));
    }

    public bool UsesAtLeastOneProProduct()
    {
        return IsPro(Translator.ServiceLevel) || IsPro(Write.ServiceLevel) || IsPro(DocumentTranslation.ServiceLevel);
    }

    public bool UsesOnlyFreeProducts()
    {
        return Translator.ServiceLevel == UserFeaturesServiceLevel.Free
               && Write.ServiceLevel == UserFeaturesServiceLevel.Free
               && DocumentTranslation.ServiceLevel == UserFeaturesServiceLevel.Free;
    }

    private UserFeaturesServiceLevel ServiceLevelOf(UserProduct product)
    {
        return product switch
        {
            UserProduct.TextTranslation or UserProduct.Translator or UserProduct.OneSubscriptionTranslator => Translator.ServiceLevel,
            UserProduct.Write => Write.ServiceLevel,
            UserProduct.DocumentTranslation => DocumentTranslation.ServiceLevel,
            _ => UserFeaturesServiceLevel.Unknown
        };
    }

    private static bool IsPro(UserFeaturesServiceLevel level)
    {
        return level is UserFeaturesServiceLevel.Pro or UserFeaturesServiceLevel.Premium or UserFeaturesServiceLevel.Trial;
    }
}
