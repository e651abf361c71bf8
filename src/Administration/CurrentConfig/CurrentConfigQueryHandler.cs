/*
 * Answers the configuration query by wrapping the injected configuration in a response and
 * returning it as an already completed success.
 */
using GallaTor.Application.Messaging.Abstractions;
using GallaTor.Domain.Administration.DTOs;
using GallaTor.Domain.Primitives;
using Microsoft.Extensions.Configuration;

namespace GallaTor.Administration.CurrentConfig;

public sealed class CurrentConfigQueryHandler(IConfiguration config)
    : IAppQueryHandler<CurrentConfigQuery, CurrentConfigResponse>
{
    public Task<AppResult<CurrentConfigResponse>> HandleAsync(
        CurrentConfigQuery query,
        CancellationToken cancellationToken
    )
    {
        // Throws InvalidCastException, not a failure result, if the injected configuration is not
        // an IConfigurationRoot.
        var result = new CurrentConfigResponse((IConfigurationRoot)config);

        return Task.FromResult(AppResult.Success(result));
    }
}
