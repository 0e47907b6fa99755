using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Forms.Integration;
using DeepL.Utilities.DI;
using DeepL.Utilities.Logging;
using DeepL.Utilities.Scheduling;
using DeepL.ViewModels.DocumentTranslation;
using DeepL.ViewModels.MainWindow;
using DeepL.ViewModels.Translator.Browser;
using DeepL.Views.Browser.Initialization;
using DeepL.Views.Translator.Browser;

namespace DeepL.Views.Translator;

/// <summary>
/// The translator tab's page host the main window places: the translator browser in a WinForms
/// host, with the file drop and focus handling of the window it is shown in, and the survey balloon
/// above it. When the browser could not start, the tab stays empty and no browser is created.
/// </summary>
public class WebView : System.Windows.Controls.UserControl, IContainerInstance
{
    private readonly Lazy<TextTranslatorDeepLBrowser> browser;
    private readonly IFileDropAcceptor fileDropAcceptor;
    private readonly IDocTransMigrationViewModel docTransMigrationViewModel;
    private readonly IHaveMainScheduler haveMainScheduler;
    private readonly ILogger logger;
    private WindowsFormsHost? host;

    public WebView(
        Lazy<TextTranslatorDeepLBrowser> browser,
        ICefWrapper cefWrapper,
        IFileDropAcceptor fileDropAcceptor,
        IDocTransMigrationViewModel docTransMigrationViewModel,
        IHaveMainScheduler haveMainScheduler,
        ILogger logger,
        IWebSurveyBaloonViewModel surveyBaloon)
    {
        this.browser = browser;
        this.fileDropAcceptor = fileDropAcceptor;
        this.docTransMigrationViewModel = docTransMigrationViewModel;
        this.haveMainScheduler = haveMainScheduler;
        this.logger = logger;

        if (cefWrapper.IsInitialized && !cefWrapper.IsError)
        {
            host = new WindowsFormsHost { Child = browser.Value };
            Content = new DockPanel { Children = { SurveyBaloon(surveyBaloon), host } };
            Loaded += OnLoaded;
        }
        else
        {
            logger.Warning("The translator page is not shown: the browser could not start.");
        }
    }

    /// <summary>
    /// The survey balloon: shown above the page (the page's window hides what lies over it) while its
    /// view model makes it visible.
    /// </summary>
    private static Border SurveyBaloon(IWebSurveyBaloonViewModel surveyBaloon)
    {
        var balloon = new Border
        {
            Padding = new Thickness(8),
            Child = new StackPanel
            {
                Orientation = Orientation.Horizontal,
                Children =
                {
                    new TextBlock { Text = "Tell us what you think of the app.", VerticalAlignment = VerticalAlignment.Center },
                    new Button { Content = "Survey", Command = surveyBaloon.ShowSurveyCommand, Margin = new Thickness(8, 0, 0, 0) },
                    new Button { Content = "Close", Command = surveyBaloon.CloseSurveyBaloonCommand, Margin = new Thickness(8, 0, 0, 0) }
                }
            }
        };
        balloon.SetBinding(VisibilityProperty, new Binding(nameof(IWebSurveyBaloonViewModel.IsSurveyBaloonVisible))
        {
            Source = surveyBaloon,
            Converter = new BooleanToVisibilityConverter()
        });
        DockPanel.SetDock(balloon, Dock.Top);
        return balloon;
    }

    /// <summary>
    /// The drop and focus handlers need the window, known once the control is placed in it.
    /// </summary>
    private void OnLoaded(object sender, RoutedEventArgs e)
    {
        if (host == null || Window.GetWindow(this) is not { } window)
        {
            return;
        }
        Loaded -= OnLoaded;
        browser.Value.DragHandler = new TextTranslatorDragHandler(window, fileDropAcceptor, haveMainScheduler, docTransMigrationViewModel, logger);
        browser.Value.FocusHandler = new TextTranslatorFocusHandler(window, host, haveMainScheduler);
    }
}
