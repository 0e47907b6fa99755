using System.Linq;
using Autofac;

namespace DeepL.Models.ABExperimentation;

/// <summary>
/// Registers what each static experiment chooser creates as the chosen implementation of its
/// interface, and the generic experiment wrapper.
/// </summary>
internal sealed class AbExperimentationModule : Module
{
    protected override void Load(ContainerBuilder builder)
    {
        foreach (var chooser in ThisAssembly.GetTypes().Where(t => t is { IsClass: true, IsAbstract: false }))
        {
            var chooserInterface = chooser.GetInterfaces()
                .FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IAbStaticExperimentationChooser<>));
            if (chooserInterface is not null)
            {
                var create = chooserInterface.GetMethod(nameof(IAbStaticExperimentationChooser<object>.Create))!;
                builder.Register(c => create.Invoke(c.Resolve(chooser), null)!).As(chooserInterface.GenericTypeArguments[0]);
            }
        }

        builder.RegisterGeneric(typeof(ViewModels.Experiments.StaticExperiment<>)).As(typeof(ViewModels.Experiments.IStaticExperiment<>));
    }
}
