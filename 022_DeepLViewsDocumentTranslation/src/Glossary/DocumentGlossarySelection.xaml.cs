/*
 * Code-behind for a glossary picker that filters the bound `Glossaries` by source and target
 * language filters into `FilteredGlossaries`. It marks the selected glossary with a checkmark. All
 * filtering and checkmark updates are skipped until the control is loaded. The Loaded handler
 * therefore does the first filtering and checkmark pass, then drops a selection that the filters
 * exclude. Later changes to the glossaries, either filter or the selection re-run the matching
 * update through property-changed callbacks. Picking a glossary or "no glossary" sets
 * `SelectedGlossary`, executes `GlossaryItemClickedCommand` and closes `ParentPopup` if one is
 * set.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using DeepL.ViewModels.DocumentTranslation.Glossary;
using DeepL.ViewModels.Helper;
using DeepL.Views.Helper;
using DeepL.Views.Icons;
using MrMeeseeks.ResXToViewModelGenerator;
using Button = System.Windows.Controls.Button;

namespace DeepL.Views.DocumentTranslation.Glossary;

public partial class DocumentGlossarySelection
{
    public static readonly DependencyProperty ParentPopupProperty = DependencyProperty.Register(
        nameof(ParentPopup),
        typeof(Popup),
        typeof(DocumentGlossarySelection),
        new PropertyMetadata(default(Popup))
    );

    /// <summary>
    /// Every change of the selection re-runs `UpdateCheckmarks`, including the reset to null done
    /// by the Loaded handler.
    /// </summary>
    public static readonly DependencyProperty SelectedGlossaryProperty = DependencyProperty.Register(
        nameof(SelectedGlossary),
        typeof(GlossaryViewModel),
        typeof(DocumentGlossarySelection),
        new PropertyMetadata(
            null,
            OnGlossarySelectionChanged
        )
    );

    public static readonly DependencyProperty IsGlossarySelectedProperty = DependencyProperty.Register(
        nameof(IsGlossarySelected),
        typeof(bool),
        typeof(DocumentGlossarySelection),
        new PropertyMetadata(default(bool))
    );

    /// <summary>
    /// Starts true to match the initial null `SelectedGlossary` before the first checkmark pass
    /// runs.
    /// </summary>
    public static readonly DependencyProperty IsNoGlossarySelectedProperty = DependencyProperty.Register(
        nameof(IsNoGlossarySelected),
        typeof(bool),
        typeof(DocumentGlossarySelection),
        new PropertyMetadata(true)
    );

    public static readonly DependencyProperty ShowLoadingProperty = DependencyProperty.Register(
        nameof(ShowLoading),
        typeof(bool),
        typeof(DocumentGlossarySelection),
        new PropertyMetadata(default(bool))
    );

    /// <summary>
    /// The default is an empty read-only collection, so filtering never iterates a null
    /// `Glossaries`.
    /// </summary>
    public static readonly DependencyProperty GlossariesProperty = DependencyProperty.Register(
        nameof(Glossaries),
        typeof(ReadOnlyObservableCollection<GlossaryViewModel>),
        typeof(DocumentGlossarySelection),
        new PropertyMetadata(
            new ReadOnlyObservableCollection<GlossaryViewModel>(new ObservableCollection<GlossaryViewModel>()),
            OnGlossariesChanged
        )
    );

    public static readonly DependencyProperty SourceLanguageFilterProperty = DependencyProperty.Register(
        nameof(SourceLanguageFilter),
        typeof(string),
        typeof(DocumentGlossarySelection),
        new PropertyMetadata(string.Empty, OnSourceLanguageFilterChanged)
    );

    public static readonly DependencyProperty TargetLanguageFilterProperty = DependencyProperty.Register(
        nameof(TargetLanguageFilter),
        typeof(string),
        typeof(DocumentGlossarySelection),
        new PropertyMetadata(string.Empty, OnTargetLanguageFilterChanged)
    );

    public static readonly DependencyProperty IsFilteredProperty = DependencyProperty.Register(
            nameof(IsFiltered),
            typeof(bool),
            typeof(DocumentGlossarySelection),
            new PropertyMetadata(default(bool))
        );

    public static readonly DependencyProperty HasFilteredGlossariesProperty = DependencyProperty.Register(
        nameof(HasFilteredGlossaries),
        typeof(bool),
        typeof(DocumentGlossarySelection),
        new PropertyMetadata(default(bool))
    );

    public static readonly DependencyProperty ShowProMessageProperty = DependencyProperty.Register(
        nameof(ShowProMessage),
        typeof(bool),
        typeof(DocumentGlossarySelection),
        new PropertyMetadata(default(bool))
    );

    public static readonly DependencyProperty ProCommandProperty = DependencyProperty.Register(
        nameof(ProCommand),
        typeof(System.Windows.Input.ICommand),
        typeof(DocumentGlossarySelection),
        new PropertyMetadata(null)
    );

    /// <summary>
    /// The default `SimpleCommand` in the metadata is a single instance shared by every control
    /// that does not set this property.
    /// </summary>
    public static readonly DependencyProperty GlossaryItemClickedCommandProperty = DependencyProperty.Register(
        nameof(GlossaryItemClickedCommand),
        typeof(System.Windows.Input.ICommand),
        typeof(DocumentGlossarySelection),
        new PropertyMetadata(
            new SimpleCommand()
        )
    );

    public static readonly DependencyProperty ShowNoGlossarySeparatorProperty = DependencyProperty.Register(
        nameof(ShowNoGlossarySeparator),
        typeof(bool),
        typeof(DocumentGlossarySelection),
        new PropertyMetadata(false)
    );

    public static readonly DependencyProperty CurrentTextsViewModelProperty = DependencyProperty.Register(
        nameof(CurrentTextsViewModel),
        typeof(ICurrentTextsViewModel),
        typeof(DocumentGlossarySelection),
        new PropertyMetadata(
            null
        )
    );

    /// <summary>
    /// Maps each glossary to the checkmark element realized for it in the list. Entries are added
    /// and removed as item checkmarks load and unload, and `UpdateCheckmarks` only reaches
    /// checkmarks currently in this map.
    /// </summary>
    private readonly IDictionary<GlossaryViewModel, Checkmark> checkmarks = new Dictionary<GlossaryViewModel, Checkmark>();

    public DocumentGlossarySelection()
    {
        InitializeComponent();
        // Callbacks that fire before loading skip their work, so this handler does the first
        // filtering and checkmark pass. A selection missing from the filtered list is then set to
        // null, which re-runs the checkmark pass through the selection callback.
        Loaded += (_, _) =>
        {
            UpdateFilteredGlossaries();
            UpdateCheckmarks();
            if (SelectedGlossary is not null
                && !FilteredGlossaries.Contains(SelectedGlossary))
            {
                SelectedGlossary = null;
            }
        };
    }

    public Popup? ParentPopup
    {
        get { return (Popup?)GetValue(ParentPopupProperty); }
        set { SetValue(ParentPopupProperty, value); }
    }

    public GlossaryViewModel? SelectedGlossary
    {
        get { return (GlossaryViewModel?)GetValue(SelectedGlossaryProperty); }
        set { SetValue(SelectedGlossaryProperty, value); }
    }

    public bool IsGlossarySelected
    {
        get { return (bool)GetValue(IsGlossarySelectedProperty); }
        private set { SetValue(IsGlossarySelectedProperty, value); }
    }

    public bool IsNoGlossarySelected
    {
        get { return (bool)GetValue(IsNoGlossarySelectedProperty); }
        private set { SetValue(IsNoGlossarySelectedProperty, value); }
    }

    public bool ShowLoading
    {
        get { return (bool)GetValue(ShowLoadingProperty); }
        set { SetValue(ShowLoadingProperty, value); }
    }

    public ReadOnlyObservableCollection<GlossaryViewModel> Glossaries
    {
        get { return (ReadOnlyObservableCollection<GlossaryViewModel>)GetValue(GlossariesProperty); }
        set { SetValue(GlossariesProperty, value); }
    }

    /// <summary>
    /// Rebuilt in place by `UpdateFilteredGlossaries` rather than replaced, so anything bound to
    /// this instance sees clear and add notifications.
    /// </summary>
    public ObservableCollection<GlossaryViewModel> FilteredGlossaries { get; } = new();

    public string SourceLanguageFilter
    {
        get => (string)GetValue(SourceLanguageFilterProperty);
        set => SetValue(SourceLanguageFilterProperty, value);
    }

    public string TargetLanguageFilter
    {
        get => (string)GetValue(TargetLanguageFilterProperty);
        set => SetValue(TargetLanguageFilterProperty, value);
    }

    public bool IsFiltered
    {
        get => (bool)GetValue(IsFilteredProperty);
        private set => SetValue(IsFilteredProperty, value);
    }

    public bool HasFilteredGlossaries
    {
        get { return (bool)GetValue(HasFilteredGlossariesProperty); }
        private set { SetValue(HasFilteredGlossariesProperty, value); }
    }

    public bool ShowProMessage
    {
        get { return (bool)GetValue(ShowProMessageProperty); }
        set { SetValue(ShowProMessageProperty, value); }
    }

    public System.Windows.Input.ICommand? ProCommand
    {
        get { return (System.Windows.Input.ICommand?)GetValue(ProCommandProperty); }
        set { SetValue(ProCommandProperty, value); }
    }

    public System.Windows.Input.ICommand GlossaryItemClickedCommand
    {
        get { return (System.Windows.Input.ICommand)GetValue(GlossaryItemClickedCommandProperty); }
        set { SetValue(GlossaryItemClickedCommandProperty, value); }
    }

    public bool ShowNoGlossarySeparator
    {
        get { return (bool)GetValue(ShowNoGlossarySeparatorProperty); }
        set { SetValue(ShowNoGlossarySeparatorProperty, value); }
    }

    public ICurrentTextsViewModel? CurrentTextsViewModel
    {
        get { return (ICurrentTextsViewModel?)GetValue(CurrentTextsViewModelProperty); }
        set { SetValue(CurrentTextsViewModelProperty, value); }
    }

    /// <summary>
    /// Clearing the selection hides every checkmark through the selection callback and sets
    /// `IsNoGlossarySelected` to true.
    /// </summary>
    private void NoGlossaryButton_OnClick(object sender, RoutedEventArgs e)
    {
        SelectedGlossary = null;
        GlossaryItemClickedCommand.Execute(null);
        CloseParentPopup();
    }

    /// <summary>
    /// Only a button whose `Tag` is a `GlossaryViewModel` changes the selection and runs the
    /// command. The popup is closed in every case.
    /// </summary>
    private void GlossaryItemButton_OnClick(object sender, RoutedEventArgs e)
    {
        if (sender is Button { Tag: GlossaryViewModel glossaryViewModel })
        {
            SelectedGlossary = glossaryViewModel;
            GlossaryItemClickedCommand.Execute(null);
        }

        CloseParentPopup();
    }

    private static void OnGlossarySelectionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is DocumentGlossarySelection selection)
        {
            selection.UpdateCheckmarks();
        }
    }

    /// <summary>
    /// This pass hides all registered checkmarks, then shows only the one for the selected glossary
    /// and recomputes both selection flags. For example, if glossary A is selected but its
    /// checkmark is not realized, every checkmark stays hidden, yet `IsGlossarySelected` is still
    /// true. Before loading, the flags keep their previous values.
    /// </summary>
    private void UpdateCheckmarks()
    {
        if (IsLoaded is false)
        {
            return;
        }

        foreach (var checkmark in checkmarks.Values)
        {
            checkmark.Visibility = Visibility.Collapsed;
        }

        if (SelectedGlossary is not null
            && checkmarks.TryGetValue(SelectedGlossary, out var selectedCheckmark))
        {
            selectedCheckmark.Visibility = Visibility.Visible;
        }

        IsGlossarySelected = SelectedGlossary is not null;
        IsNoGlossarySelected = SelectedGlossary is null;
    }
    /// <summary>
    /// The new collection is filtered at once. If it raises collection-change notifications, a
    /// handler re-filters on each of its later changes.
    /// </summary>
    private static void OnGlossariesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is DocumentGlossarySelection selection)
        {
            selection.UpdateFilteredGlossaries();

            if (e.NewValue is INotifyCollectionChanged notifyCollectionChanged)
            {
                notifyCollectionChanged.CollectionChanged += (_, _) =>
                {
                    selection.UpdateFilteredGlossaries();
                };
            }
        }
    }

    /// <summary>
    /// `IsFiltered` is taken from the new source value alone, and an empty or whitespace-only value
    /// counts as unfiltered.
    /// </summary>
    private static void OnSourceLanguageFilterChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is DocumentGlossarySelection selection)
        {
            selection.UpdateFilteredGlossaries();
            selection.UpdateCheckmarks();
            selection.IsFiltered = !string.IsNullOrWhiteSpace(e.NewValue as string);
        }
    }

    /// <summary>
    /// As with the source filter, `IsFiltered` comes from the new target value only.
    /// </summary>
    private static void OnTargetLanguageFilterChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is DocumentGlossarySelection selection)
        {
            selection.UpdateFilteredGlossaries();
            selection.UpdateCheckmarks();
            selection.IsFiltered = !string.IsNullOrWhiteSpace(e.NewValue as string);
        }
    }

    /// <summary>
    /// A glossary is kept when at least one of its language pairs passes `IsFiltered` with the
    /// current source and target filters. An empty `Glossaries` leaves `FilteredGlossaries` empty
    /// and `HasFilteredGlossaries` false.
    /// </summary>
    private void UpdateFilteredGlossaries()
    {
        if (IsLoaded)
        {
            FilteredGlossaries.Clear();

            foreach (var glossary in Glossaries
                         .Where(
                             glossary => glossary.LanguagePairs
                                 .Any(pair => pair.IsFiltered(SourceLanguageFilter, TargetLanguageFilter))
                         ))
            {
                FilteredGlossaries.Add(glossary);
            }

            HasFilteredGlossaries = FilteredGlossaries.Any();
        }
    }

    private void CloseParentPopup()
    {
        if (ParentPopup is not null)
        {
            ParentPopup.IsOpen = false;
        }
    }

    /// <summary>
    /// Item checkmarks register themselves, keyed by the glossary in their `Tag`. When a key is
    /// already present, the first registered checkmark is kept. Each load re-runs the checkmark
    /// pass so a newly realized item shows the current selection.
    /// </summary>
    private void BlueCheckmark_OnLoaded(object sender, RoutedEventArgs e)
    {
        if (sender is Checkmark { Tag: GlossaryViewModel glossaryViewModel } checkmark)
        {
            if (!checkmarks.ContainsKey(glossaryViewModel))
            {
                checkmarks[glossaryViewModel] = checkmark;
            }

            UpdateCheckmarks();
        }
    }

    /// <summary>
    /// Removing the entry keeps `UpdateCheckmarks` from touching elements that are no longer in the
    /// visual tree.
    /// </summary>
    private void BlueCheckmark_OnUnloaded(object sender, RoutedEventArgs e)
    {
        if (sender is Checkmark { Tag: GlossaryViewModel glossaryViewModel })
        {
            checkmarks.Remove(glossaryViewModel);
            UpdateCheckmarks();
        }
    }
}
