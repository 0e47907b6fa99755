using System.Linq;
using System.Reactive.Disposables;
using Autofac;
using DeepL.Utilities.Ipc;

namespace DeepL.Views
{
    /// <summary>
    /// The start's special cases: the app's disposables live as long as the container, and the IPC
    /// pipe is named after the program's instance id.
    /// </summary>
    internal sealed class StartModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.Register(_ => new CompositeDisposable()).AsSelf().SingleInstance();
            // A name given by the caller (Func<string, IpcPipeConfig>) comes first.
            builder.Register((c, p) => new IpcPipeConfig(
                                 p.OfType<TypedParameter>().FirstOrDefault(t => t.Type == typeof(string))?.Value as string
                                 ?? c.Resolve<IProgram>().ApplicationInstanceId))
                   .AsSelf();
        }
    }
}
