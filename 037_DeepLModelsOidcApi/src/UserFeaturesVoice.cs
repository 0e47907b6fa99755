namespace DeepL.Models.Oidc.Api;

/// <summary>
/// The user's voice services; IsFromBackend is false for the offline default.
/// </summary>
public sealed record UserFeaturesVoice
{
    public bool IsFromBackend { get; init; }

    public UserFeaturesServiceLevel MeetingsServiceLevel { get; init; } = UserFeaturesServiceLevel.Unknown;

    public UserFeaturesServiceLevel ConversationsServiceLevel { get; init; } = UserFeaturesServiceLevel.Unknown;

    public UserFeaturesServiceLevel ConversationsTextTranslateServiceLevel { get; init; } = UserFeaturesServiceLevel.Unknown;
}
