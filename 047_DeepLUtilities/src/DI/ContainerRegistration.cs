using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using System.Reflection;
using System.Runtime.CompilerServices;
using Autofac;

namespace DeepL.Utilities.DI
{
    /// <summary>
    /// Registers the program's classes on Autofac: every class of the given assemblies as itself and as
    /// its interfaces. Classes marked <see cref="IContainerInstance"/>, [Singleton], [Instance] or
    /// [Register(Singleton: true)] are single instances, <see cref="IScopeInstance"/> classes one per
    /// scope, and each <see cref="ITransientScopeRoot"/> is created in a scope of its own (its IDisposable). Autofac gives
    /// Lazy, Func, Owned and IEnumerable; of two registrations of one service the later one wins. Generic
    /// classes are registered open; a class taking the interface it implements decorates it. The special cases of a part are an Autofac module in it.
    /// </summary>
    public static class ContainerRegistration
    {
        private static readonly object scopeRootKey = new();

        public static ContainerBuilder RegisterAssemblies(this ContainerBuilder builder, params Assembly[] assemblies)
        {
            Type[] types = assemblies.SelectMany(a => a.GetTypes()).Where(IsRegistrable).ToArray();

            foreach (Type generic in assemblies.SelectMany(a => a.GetTypes()).Where(t => IsRegistrable(t, generic: true)))
            {
                var registration = builder.RegisterGeneric(generic).AsSelf().As(Services(generic)
                    .Where(i => i.IsGenericType && i.GenericTypeArguments.SequenceEqual(generic.GetGenericArguments()))
                    .Select(i => i.GetGenericTypeDefinition())
                    .ToArray());
                if (IsSingle(generic))
                {
                    registration.SingleInstance();
                }
            }

            builder.RegisterTypes(types.Where(t => IsSingle(t) && !IsScopeRoot(t)).ToArray())
                .As(Services).AsSelf().SingleInstance();
            builder.RegisterTypes(types.Where(t => IsPerScope(t) && !IsSingle(t)).ToArray())
                .As(Services).AsSelf().InstancePerLifetimeScope();
            builder.RegisterTypes(types.Where(t => !IsSingle(t) && !IsPerScope(t) && !IsScopeRoot(t)).ToArray())
                .As(Services).AsSelf();

            foreach (Type root in types.Where(IsScopeRoot))
            {
                builder.RegisterType(root).Keyed(scopeRootKey, root);
                // The factory's arguments are passed on; inside the root's scope, IDisposable is that scope.
                builder.Register((c, p) => c.Resolve<ILifetimeScope>()
                        .BeginLifetimeScope(s => s.Register(x => x.Resolve<ILifetimeScope>()).As<IDisposable>().ExternallyOwned())
                        .ResolveKeyed(scopeRootKey, root, p))
                    .As(Services(root).Append(root).ToArray());
            }

            // A class that takes the interface it implements wraps every other implementation of it.
            foreach (Type decorator in types)
            {
                foreach (Type decorated in Decorated(decorator))
                {
                    builder.RegisterDecorator(decorator, decorated);
                }
            }

            // One CompositeDisposable a lifetime scope, disposed with it.
            builder.Register(_ => new CompositeDisposable()).AsSelf().InstancePerLifetimeScope();

            // The few special cases of a part stand in an Autofac module of its own.
            builder.RegisterAssemblyModules(assemblies);

            return builder;
        }

        /// <summary>
        /// A class's interfaces, but for collections (those Autofac gives itself, of all registrations) and IDisposable.
        /// </summary>
        private static IEnumerable<Type> Services(Type type) =>
            type.GetInterfaces().Where(i => i.Namespace?.StartsWith("System.Collections") != true && i != typeof(IDisposable)).Except(Decorated(type));

        private static IEnumerable<Type> Decorated(Type type) =>
            type.GetInterfaces().Where(i => type.GetConstructors().Any(c => c.GetParameters().Any(p => p.ParameterType == i)));

        private static bool IsRegistrable(Type type) => IsRegistrable(type, generic: false);

        private static bool IsRegistrable(Type type, bool generic) =>
            type.IsClass
            && !type.IsAbstract
            && type.IsGenericTypeDefinition == generic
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
