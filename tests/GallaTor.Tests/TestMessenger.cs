using GallaTor.Application.Messaging;
using GallaTor.Application.Startup;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Abstractions;

namespace GallaTor.Tests;

/// <summary>
/// Does what a caller's start-up does: hands in its own services, registers the library's
/// messaging from this assembly and resolves the messenger from a scope.
/// </summary>
internal static class TestMessenger
{
    public static IAppMessenger Create(Action<IServiceCollection>? callerServices = null)
    {
        var services = new ServiceCollection();
        callerServices?.Invoke(services);
        services.RegisterAppMessaging(NullLoggerFactory.Instance, "GallaTor*.dll");
        return services.BuildServiceProvider().CreateScope().ServiceProvider.GetRequiredService<IAppMessenger>();
    }
}
