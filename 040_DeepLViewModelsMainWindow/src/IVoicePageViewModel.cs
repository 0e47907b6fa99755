/*
 * Exposes the voice page's texts, benefit lists and two commands as get-only members, so the page
 * can read and bind them but set none of them.
 */
using System.Collections.Generic;
using System.Windows.Input;

namespace DeepL.ViewModels.MainWindow;

/// <summary>
/// What the voice page binds to.
/// </summary>
public interface IVoicePageViewModel
{
    /// <summary>
    /// A single flag, so the page has two banner variants to choose from.
    /// </summary>
    bool IsVariantB { get; }

    string Heading { get; }

    string MeetingsEyebrow { get; }

    string MeetingsTitle { get; }

    string MeetingsDescription { get; }

    IReadOnlyList<string> MeetingsBenefits { get; }

    string ConversationsEyebrow { get; }

    string ConversationsTitle { get; }

    string ConversationsDescription { get; }

    IReadOnlyList<string> ConversationsBenefits { get; }

    string BannerTitle { get; }

    string BannerText { get; }

    string DownloadButtonText { get; }

    string TryNowButtonText { get; }

    ICommand DownloadCommand { get; }

    ICommand TryNowCommand { get; }
}
