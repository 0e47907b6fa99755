using System.Reactive.Disposables;
using Autofac;

namespace DeepL.ViewModels.MainWindow
{
    /// <summary>
    /// The view models that take a CompositeDisposable (the menu bar's) get one a lifetime scope, disposed with it.
    /// </summary>
    internal sealed class MainWindowModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.Register(_ => new CompositeDisposable()).AsSelf().InstancePerLifetimeScope();
        }
    }
}
