/*
 * Shows one of five modal "file too large" dialogs and returns the user's choice as a
 * FileTooLargeAnswer. Each Show method runs the same steps. A factory builds a fresh view model,
 * and a second factory wraps that same instance in its window. ShowDialog then blocks until the
 * window closes, and the answer is read back from the view model. Because factories are injected
 * rather than instances, every call gets a new window and view model, so no state carries over
 * between calls.
 */
namespace DeepL.Views.DocumentTranslation.FileSize;

using System;
using ViewModels.DocumentTranslation.Display.FileSize;
using ViewModels.DocumentTranslation.FileSize;

using IDisplayFileTooLargeView = ViewModels.DocumentTranslation.Display.FileSize.IDisplayFileTooLargeView;

internal class DisplayFileTooLargeView : IDisplayFileTooLargeView
{
    /// <summary>
    /// The factories come in pairs: the first of each pair makes the view model and the second
    /// builds the window around it. Passing the one instance through both means the window works on
    /// the very object whose Answer is read afterwards.
    /// </summary>
    private readonly Func<IFileTooLargePdfFreeViewModel> pdfFreeViewModelFactory;
    private readonly Func<IFileTooLargePdfFreeViewModel, FileTooLargePdfFreeView> pdfFreeViewFactory;
    private readonly Func<IFileTooLargePdfProViewModel> pdfProViewModelFactory;
    private readonly Func<IFileTooLargePdfProViewModel, FileTooLargePdfProView> pdfProViewFactory;
    private readonly Func<IFileTooLargeGenericFreeViewModel> genericFreeViewModelFactory;
    private readonly Func<IFileTooLargeGenericFreeViewModel, FileTooLargeGenericFreeView> genericFreeViewFactory;
    private readonly Func<IFileTooLargeGenericProViewModel> genericProViewModelFactory;
    private readonly Func<IFileTooLargeGenericProViewModel, FileTooLargeGenericProView> genericProViewFactory;
    private readonly Func<IFileTooLargeUpgradeViewModel> upgradeViewModelFactory;
    private readonly Func<IFileTooLargeUpgradeViewModel, FileTooLargeUpgradeView> upgradeViewFactory;

    /// <summary>
    /// Only stores the factories and calls none of them; nothing is created until a Show method
    /// runs.
    /// </summary>
    public DisplayFileTooLargeView(
        Func<IFileTooLargePdfFreeViewModel> pdfFreeViewModelFactory,
        Func<IFileTooLargePdfFreeViewModel, FileTooLargePdfFreeView> pdfFreeViewFactory,
        Func<IFileTooLargePdfProViewModel> pdfProViewModelFactory,
        Func<IFileTooLargePdfProViewModel, FileTooLargePdfProView> pdfProViewFactory,
        Func<IFileTooLargeGenericFreeViewModel> genericFreeViewModelFactory,
        Func<IFileTooLargeGenericFreeViewModel, FileTooLargeGenericFreeView> genericFreeViewFactory,
        Func<IFileTooLargeGenericProViewModel> genericProViewModelFactory,
        Func<IFileTooLargeGenericProViewModel, FileTooLargeGenericProView> genericProViewFactory,
        Func<IFileTooLargeUpgradeViewModel> upgradeViewModelFactory,
        Func<IFileTooLargeUpgradeViewModel, FileTooLargeUpgradeView> upgradeViewFactory)
    {
        this.pdfFreeViewModelFactory = pdfFreeViewModelFactory;
        this.pdfFreeViewFactory = pdfFreeViewFactory;
        this.pdfProViewModelFactory = pdfProViewModelFactory;
        this.pdfProViewFactory = pdfProViewFactory;
        this.genericFreeViewModelFactory = genericFreeViewModelFactory;
        this.genericFreeViewFactory = genericFreeViewFactory;
        this.genericProViewModelFactory = genericProViewModelFactory;
        this.genericProViewFactory = genericProViewFactory;
        this.upgradeViewModelFactory = upgradeViewModelFactory;
        this.upgradeViewFactory = upgradeViewFactory;
    }

    /// <summary>
    /// Answer is read only after ShowDialog returns, so it holds whatever the view model set while
    /// the dialog was open.
    /// </summary>
    public FileTooLargeAnswer ShowPdfForFree()
    {
        var viewModel = pdfFreeViewModelFactory();
        pdfFreeViewFactory(viewModel).ShowDialog();
        return viewModel.Answer;
    }

    public FileTooLargeAnswer ShowPdfForPro()
    {
        var viewModel = pdfProViewModelFactory();
        pdfProViewFactory(viewModel).ShowDialog();
        return viewModel.Answer;
    }

    public FileTooLargeAnswer ShowGenericForFree()
    {
        var viewModel = genericFreeViewModelFactory();
        genericFreeViewFactory(viewModel).ShowDialog();
        return viewModel.Answer;
    }

    public FileTooLargeAnswer ShowGenericForPro()
    {
        var viewModel = genericProViewModelFactory();
        genericProViewFactory(viewModel).ShowDialog();
        // This variant always reports Cancel to the caller; its view model is only handed to the
        // window and its Answer is not read.
        return FileTooLargeAnswer.Cancel;
    }

    public FileTooLargeAnswer ShowUpgrade()
    {
        // Same create, show and read sequence as the other methods, for the upgrade prompt.
        var viewModel = upgradeViewModelFactory();
        upgradeViewFactory(viewModel).ShowDialog();
        return viewModel.Answer;
    }
}
