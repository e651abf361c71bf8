/*
 * Checks what RegisterAppMessaging and RegisterMediatR add to a service collection for given
 * file-name patterns. The messaging tests inspect only the registered descriptors, while the
 * MediatR test builds a provider and sends a real request end to end.
 */
using GallaTor.Administration.CurrentConfig;
using GallaTor.Application.Messaging;
using GallaTor.Application.Messaging.Abstractions;
using GallaTor.Application.Startup;
using GallaTor.Domain.Administration.DTOs;
using MediatR;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Abstractions;

namespace GallaTor.Tests;

/// <summary>
/// A MediatR request and handler placed in the test assembly, so they can only be reached once that
/// assembly's file is matched.
/// </summary>
public sealed record PingRequest(string Text) : IRequest<string>;

public sealed class PingRequestHandler : IRequestHandler<PingRequest, string>
{
    public Task<string> Handle(PingRequest request, CancellationToken cancellationToken) =>
        Task.FromResult("pong " + request.Text);
}

public class RegistrationTests
{
    [Fact]
    public void RegisterAppMessaging_registers_the_messenger_and_the_handlers_of_the_matching_assemblies()
    {
        var services = new ServiceCollection();

        services.RegisterAppMessaging(NullLoggerFactory.Instance, "GallaTor*.dll");

        // The messenger must be scoped, which is why callers resolve it from a scope.
        Assert.Contains(services, d => d.ServiceType == typeof(IAppMessenger)
            && d.ImplementationType == typeof(AppMessenger) && d.Lifetime == ServiceLifetime.Scoped);
        // One handler comes from the library and one from the test assembly, so the pattern must
        // match both files.
        Assert.Contains(services, d => d.ServiceType == typeof(IAppQueryHandler<CurrentConfigQuery, CurrentConfigResponse>)
            && d.ImplementationType == typeof(CurrentConfigQueryHandler));
        Assert.Contains(services, d => d.ServiceType == typeof(IAppCommandHandler<SaveCommand>)
            && d.ImplementationType == typeof(SaveCommandHandler));
    }

    [Fact]
    public void RegisterAppMessaging_registers_nothing_when_no_assembly_matches()
    {
        var services = new ServiceCollection();

        services.RegisterAppMessaging(NullLoggerFactory.Instance, "NoSuchAssembly*.dll");

        // Not even the messenger is added when no file matches, so the collection stays empty.
        Assert.Empty(services);
    }

    [Fact]
    public async Task RegisterMediatR_registers_the_request_handlers_of_the_matching_assemblies()
    {
        var services = new ServiceCollection();

        // Only the test assembly's file is named, and it holds PingRequestHandler.
        services.RegisterMediatR(NullLoggerFactory.Instance, false, "GallaTor.Tests.dll");
        using var provider = services.BuildServiceProvider();

        Assert.Equal("pong hello", await provider.GetRequiredService<IMediator>().Send(new PingRequest("hello")));
    }
}
