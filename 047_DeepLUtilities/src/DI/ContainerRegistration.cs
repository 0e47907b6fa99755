using System;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Autofac;

namespace DeepL.Utilities.DI
{
    /// <summary>
    /// Registers the program's classes on Autofac: every class of the given assemblies as itself and as
    /// its interfaces. Classes marked <see cref="IContainerInstance"/>, [Singleton], [Instance] or
    /// [Register(Singleton: true)] are single instances, <see cref="IScopeInstance"/> classes one per
    /// scope, and each <see cref="ITransientScopeRoot"/> is created in a scope of its own. Autofac gives
    /// Lazy, Func, Owned and IEnumerable; of two registrations of one service the later one wins. The
    /// special cases of a part are an Autofac module in it.
    /// </summary>
    public static class ContainerRegistration
    {
        private static readonly object scopeRootKey = new();

        public static ContainerBuilder RegisterAssemblies(this ContainerBuilder builder, params Assembly[] assemblies)
        {
            Type[] types = assemblies.SelectMany(a => a.GetTypes()).Where(IsRegistrable).ToArray();

            builder.RegisterTypes(types.Where(t => IsSingle(t) && !IsScopeRoot(t)).ToArray())
                .AsImplementedInterfaces().AsSelf().SingleInstance();
            builder.RegisterTypes(types.Where(t => IsPerScope(t) && !IsSingle(t)).ToArray())
                .AsImplementedInterfaces().AsSelf().InstancePerLifetimeScope();
            builder.RegisterTypes(types.Where(t => !IsSingle(t) && !IsPerScope(t) && !IsScopeRoot(t)).ToArray())
                .AsImplementedInterfaces().AsSelf();

            foreach (Type root in types.Where(IsScopeRoot))
            {
                builder.RegisterType(root).Keyed(scopeRootKey, root);
                builder.Register(c => c.Resolve<ILifetimeScope>().BeginLifetimeScope().ResolveKeyed(scopeRootKey, root))
                    .As(root.GetInterfaces().Append(root).ToArray());
            }

            // The few special cases of a part stand in an Autofac module of its own.
            builder.RegisterAssemblyModules(assemblies);

            return builder;
        }

        private static bool IsRegistrable(Type type) =>
            type.IsClass
            && !type.IsAbstract
            && !type.IsGenericTypeDefinition
            && !type.IsNestedPrivate
            && type.GetConstructors().Length > 0
            && !type.IsDefined(typeof(CompilerGeneratedAttribute), false)
            && !typeof(Exception).IsAssignableFrom(type)
            && !typeof(Attribute).IsAssignableFrom(type)
            && !typeof(Delegate).IsAssignableFrom(type);

        private static bool IsSingle(Type type) =>
            typeof(IContainerInstance).IsAssignableFrom(type)
            || type.IsDefined(typeof(SingletonAttribute), false)
            || type.IsDefined(typeof(InstanceAttribute), false)
            || type.GetCustomAttribute<RegisterAttribute>()?.Singleton == true;

        private static bool IsPerScope(Type type) => typeof(IScopeInstance).IsAssignableFrom(type);

        private static bool IsScopeRoot(Type type) => typeof(ITransientScopeRoot).IsAssignableFrom(type);
    }
}
