using System.Collections.Concurrent;
using System.Reflection;
using System.Runtime.InteropServices;
using Autofac;
using Autofac.Builder;
using Autofac.Core;

namespace Client.Tests;

/// <summary>
/// The test's stand-ins for the displays (views) the App adds: an IDisplay… interface that Core does
/// not implement and a class of the App does resolves to a proxy that keeps each call in the container's
/// <see cref="DisplayCalls"/>; any other is not registered.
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
        if (service is not TypedService { ServiceType: { IsInterface: true } type } || !type.Name.StartsWith("IDisplay") || registrationAccessor(service).Any()
            || !AppMetadata.ImplementedInterfaces.Value.Contains(type.FullName!))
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

/// <summary>
/// The classes of the built App (Client.App.dll, net10.0-windows), read as metadata: beside it its own
/// references, the runtime's and the Windows Desktop reference pack's.
/// </summary>
internal static class AppMetadata
{
    public static readonly Lazy<Type[]> Classes = new(() =>
    {
        string Metadata(string key) => typeof(AppMetadata).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().Single(a => a.Key == key).Value!;
        string app = Metadata("AppAssembly");
        var paths = Directory.GetFiles(Path.GetDirectoryName(app)!, "*.dll")
            .Concat(Directory.GetFiles(RuntimeEnvironment.GetRuntimeDirectory(), "*.dll"))
            .Concat(Directory.GetFiles(Path.Combine(Metadata("NuGetPackageRoot"), "microsoft.windowsdesktop.app.ref"), "*.dll", SearchOption.AllDirectories));
        return new MetadataLoadContext(new PathAssemblyResolver(paths)).LoadFromAssemblyPath(app).GetTypes().Where(t => t.IsClass && !t.IsAbstract).ToArray();
    });

    public static readonly Lazy<HashSet<string>> ImplementedInterfaces = new(() => Classes.Value.SelectMany(c => c.GetInterfaces()).Select(i => i.FullName!).ToHashSet());
}
