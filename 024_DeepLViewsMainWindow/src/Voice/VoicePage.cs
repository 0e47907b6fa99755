/*
 * Builds the voice tab entirely in code, with no markup. Every control is bound by property name
 * to the view model set as DataContext. Three helpers produce the stacked pieces: wrapped text
 * blocks, benefit lists and buttons. A private converter uses the view model's IsVariantB to
 * decide which of the two banner buttons is visible.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using DeepL.ViewModels.MainWindow;

namespace DeepL.Views.MainWindow.Voice;

/// <summary>
/// The voice tab in its plainest form, bound to the voice page view model: heading, the meetings and
/// conversations sections with their benefits, and the banner with the download button (variant A) or
/// the try-now button (variant B).
/// </summary>
public sealed class VoicePage : UserControl
{
    public VoicePage(IVoicePageViewModel viewModel)
    {
        // DataContext is set before any binding is created. Each path below is a plain string,
        // resolved against this view model. The nameof calls tie those strings to real interface
        // members, so a renamed member fails at compile time.
        DataContext = viewModel;
        var panel = new StackPanel { Margin = new Thickness(16) };
        panel.Children.Add(Text(nameof(IVoicePageViewModel.Heading), 20));
        AddSection(panel, nameof(IVoicePageViewModel.MeetingsEyebrow), nameof(IVoicePageViewModel.MeetingsTitle),
                   nameof(IVoicePageViewModel.MeetingsDescription), nameof(IVoicePageViewModel.MeetingsBenefits));
        AddSection(panel, nameof(IVoicePageViewModel.ConversationsEyebrow), nameof(IVoicePageViewModel.ConversationsTitle),
                   nameof(IVoicePageViewModel.ConversationsDescription), nameof(IVoicePageViewModel.ConversationsBenefits));
        panel.Children.Add(Text(nameof(IVoicePageViewModel.BannerTitle), 16));
        panel.Children.Add(Text(nameof(IVoicePageViewModel.BannerText), 12));
        // Both banner buttons are always added. Only their visibility bindings decide which one
        // shows.
        panel.Children.Add(Button(nameof(IVoicePageViewModel.DownloadButtonText), nameof(IVoicePageViewModel.DownloadCommand), variantB: false));
        panel.Children.Add(Button(nameof(IVoicePageViewModel.TryNowButtonText), nameof(IVoicePageViewModel.TryNowCommand), variantB: true));
        Content = new ScrollViewer { Content = panel };
    }

    private static void AddSection(Panel panel, string eyebrow, string title, string description, string benefits)
    {
        panel.Children.Add(Text(eyebrow, 11));
        panel.Children.Add(Text(title, 16));
        panel.Children.Add(Text(description, 12));
        var list = new ItemsControl();
        // Binding with a plain string path shows each benefit through the ItemsControl's default
        // presentation, because no item template is set.
        list.SetBinding(ItemsControl.ItemsSourceProperty, benefits);
        panel.Children.Add(list);
    }

    private static TextBlock Text(string property, double fontSize)
    {
        var text = new TextBlock { FontSize = fontSize, TextWrapping = TextWrapping.Wrap, Margin = new Thickness(0, 8, 0, 0) };
        text.SetBinding(TextBlock.TextProperty, property);
        return text;
    }

    private static Button Button(string textProperty, string commandProperty, bool variantB)
    {
        var button = new Button { HorizontalAlignment = HorizontalAlignment.Left, Margin = new Thickness(0, 8, 0, 0) };
        button.SetBinding(ContentProperty, textProperty);
        button.SetBinding(System.Windows.Controls.Primitives.ButtonBase.CommandProperty, commandProperty);
        // The converter receives the variant the button belongs to. For example, with IsVariantB
        // true the download button (false) collapses and the try-now button (true) shows.
        button.SetBinding(VisibilityProperty, new Binding(nameof(IVoicePageViewModel.IsVariantB))
        {
            Converter = new VariantVisibilityConverter(variantB),
        });
        return button;
    }

    private sealed class VariantVisibilityConverter(bool visibleForVariantB) : IValueConverter
    {
        /// <summary>
        /// A value that is not a bool, such as null, collapses both buttons.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) =>
            value is bool isVariantB && isVariantB == visibleForVariantB ? Visibility.Visible : Visibility.Collapsed;

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) => Binding.DoNothing;
    }
}
