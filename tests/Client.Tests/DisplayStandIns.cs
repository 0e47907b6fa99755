using System.Collections.Concurrent;
using System.Reflection;
using Autofac;
using Autofac.Builder;
using Autofac.Core;

namespace Client.Tests;

/// <summary>
/// The test's stand-ins for the displays (views) the App adds: any IDisplay… interface that Core does
/// not implement resolves to a proxy that keeps each call in the container's <see cref="DisplayCalls"/>.
/// </summary>
public sealed class DisplayCalls : ConcurrentQueue<(Type Display, string Method, object?[] Arguments)>
{
    public bool Any(string method) => this.Any(c => c.Method == method);
}

public class DisplayStandIn : DispatchProxy
{
    internal DisplayCalls Calls = null!;
    internal Type Display = null!;

    protected override object? Invoke(MethodInfo? method, object?[]? args)
    {
        Calls.Enqueue((Display, method!.Name, args ?? []));
        Type type = method.ReturnType;
        if (type == typeof(void)) return null;
        if (type == typeof(Task)) return Task.CompletedTask;
        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Task<>))
            return typeof(Task).GetMethod(nameof(Task.FromResult))!.MakeGenericMethod(type.GenericTypeArguments[0])
                .Invoke(null, [type.GenericTypeArguments[0].IsValueType ? Activator.CreateInstance(type.GenericTypeArguments[0]) : null]);
        return type.IsValueType ? Activator.CreateInstance(type) : null;
    }
}

internal sealed class DisplayStandInSource : IRegistrationSource
{
    public bool IsAdapterForIndividualComponents => false;

    public IEnumerable<IComponentRegistration> RegistrationsFor(Service service, Func<Service, IEnumerable<ServiceRegistration>> registrationAccessor)
    {
        if (service is not TypedService { ServiceType: { IsInterface: true } type } || !type.Name.StartsWith("IDisplay") || registrationAccessor(service).Any())
            return [];
        return [RegistrationBuilder.ForDelegate(type, (c, _) =>
            {
                var proxy = (DisplayStandIn) DispatchProxy.Create(type, typeof(DisplayStandIn));
                proxy.Calls = c.Resolve<DisplayCalls>();
                proxy.Display = type;
                return proxy;
            })
            .As(service).SingleInstance().CreateRegistration()];
    }
}
