using System.Linq;
using Autofac;
using DeepL.Utilities.UiTest;

namespace DeepL.Models.ABExperimentation;

/// <summary>
/// Registers what each static experiment chooser creates as the chosen implementation of its
/// interface, and the generic experiment wrapper. The experiments, choices and overwrites are kept
/// once for the app; the UI-test overwrites replace the user's only in UI-test mode.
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

        builder.RegisterType<AbManageExperiments>().As<IAbManageExperiments>().SingleInstance();
        builder.RegisterType<AbManageChoosers>().As<IAbManageChoosers>().SingleInstance();
        builder.RegisterType<AbFlagSystem>().As<IAbFlagSystem>().SingleInstance();
        builder.RegisterType<AbFlagSystemOverwriteContainer>().SingleInstance();
        builder.Register<IAbFlagSystemOverwriteContainer>(c => c.Resolve<IUiTestManager>().IsUiTestActive
                ? c.Resolve<UiTestAbFlagSystemOverrideContainer>()
                : c.Resolve<AbFlagSystemOverwriteContainer>())
            .SingleInstance();

        builder.RegisterGeneric(typeof(ViewModels.Experiments.StaticExperiment<>)).As(typeof(ViewModels.Experiments.IStaticExperiment<>));
    }
}
