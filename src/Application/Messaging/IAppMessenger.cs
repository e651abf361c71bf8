using GallaTor.Application.Messaging.Abstractions;
using GallaTor.Domain.Primitives;

namespace GallaTor.Application.Messaging;

/// <summary>
/// Represents a messaging dispatcher for application commands and queries, routing requests to their registered handlers and returning standardized results.
/// </summary>
/// <remarks>Use this interface to send application-level commands and queries, which will be handled asynchronously by corresponding handler implementations registered in the application. All methods return standardized result objects indicating success, failure, or file data, as appropriate.</remarks>
public interface IAppMessenger
{
    /// <summary>
    /// Command without a typed response returns a plain AppResult.
    /// </summary>
    Task<AppResult> SendAsync(IAppCommand command, CancellationToken cancellationToken = default);
    /// <summary>
    /// A query with no typed response is taken as a file query and returns an AppFileResult.
    /// </summary>
    Task<AppFileResult> SendAsync(IAppQuery query, CancellationToken cancellationToken = default);
    Task<AppResult<TResponse>> SendAsync<TResponse>(IAppCommand<TResponse> command, CancellationToken cancellationToken = default);
    /// <summary>
    /// The overloads are picked by the argument's static type, so a typed query must be passed as
    /// IAppQuery&lt;TResponse&gt; to reach this one.
    /// </summary>
    Task<AppResult<TResponse>> SendAsync<TResponse>(IAppQuery<TResponse> query, CancellationToken cancellationToken = default);
}
