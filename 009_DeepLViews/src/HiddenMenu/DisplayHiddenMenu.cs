/*
 * Builds the hidden menu window in code from a new view model each time it is shown. It shows a
 * button per dialog action, then per experiment a text with its choice and a row of radio buttons,
 * one per overwrite value. Choosing a radio button sets the experiment's overwrite and refreshes
 * its text.
 */
using System.Windows;
using System.Windows.Controls;
using DeepL.Utilities.DI;
using DeepL.ViewModels.HiddenMenu;
using DeepL.ViewModels.HiddenMenu.Display;

namespace DeepL.Views.HiddenMenu
{
    /// <summary>
    /// The hidden menu in its plainest form: a button per dialog action and, per A/B experiment, its
    /// choice and the overwrite (not overwritten, A, B).
    /// </summary>
    internal sealed class DisplayHiddenMenu : IDisplayHiddenMenu, IContainerInstance
    {
        private readonly Func<HiddenMenuViewModel> viewModelFactory;

        public DisplayHiddenMenu(Func<HiddenMenuViewModel> viewModelFactory)
        {
            this.viewModelFactory = viewModelFactory;
        }

        public void Show()
        {
            var viewModel = viewModelFactory();
            var panel = new StackPanel { Margin = new Thickness(8) };

            foreach (var dialogAction in viewModel.DialogActions)
            {
                var button = new Button { Content = dialogAction.Caption, Margin = new Thickness(0, 0, 0, 4) };
                // The action runs on each click, and the window stays open.
                button.Click += (_, _) => dialogAction.Action();
                panel.Children.Add(button);
            }

            foreach (var experiment in viewModel.Experiments)
            {
                var choice = new TextBlock { Text = $"{experiment.Name} ({experiment.Id}): {experiment.ChoiceAndReason}", Margin = new Thickness(0, 8, 0, 0) };
                panel.Children.Add(choice);
                var overwrites = new StackPanel { Orientation = Orientation.Horizontal };
                foreach (var overwrite in Enum.GetValues<AbExperimentOverwrite>())
                {
                    // The group name holds the experiment id, so each experiment's radio buttons
                    // exclude only one another. The button matching the current overwrite starts
                    // checked.
                    var radio = new RadioButton
                    {
                        Content = overwrite.ToString(),
                        GroupName = "experiment" + experiment.Id,
                        IsChecked = experiment.Overwrite == overwrite,
                        Margin = new Thickness(0, 0, 8, 0),
                    };
                    // The handler is added after IsChecked is set, so the initial check does not
                    // write the overwrite back.
                    radio.Checked += (_, _) =>
                    {
                        experiment.Overwrite = overwrite;
                        // The text is rebuilt so that ChoiceAndReason is read again after the
                        // overwrite changes.
                        choice.Text = $"{experiment.Name} ({experiment.Id}): {experiment.ChoiceAndReason}";
                    };
                    overwrites.Children.Add(radio);
                }

                panel.Children.Add(overwrites);
            }

            // The window is shown non-modally, so Show returns at once, and the scroll viewer caps
            // its height at 800.
            new Window
            {
                Title = "Hidden menu",
                SizeToContent = SizeToContent.WidthAndHeight,
                Content = new ScrollViewer { Content = panel, MaxHeight = 800 },
            }.Show();
        }
    }
}
