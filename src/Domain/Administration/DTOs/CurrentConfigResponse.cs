using Microsoft.Extensions.Configuration;

namespace GallaTor.Domain.Administration.DTOs;

/// <summary>
/// The whole current configuration: every key with its value and the provider that supplies it.
/// </summary>
/// <param name="Configuration">The configuration as the root's debug view writes it.</param>
public sealed record CurrentConfigResponse(string Configuration)
{
    public CurrentConfigResponse(IConfigurationRoot config)
        : this(config.GetDebugView())
    {
    }
}
