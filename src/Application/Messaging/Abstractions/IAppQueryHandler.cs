using GallaTor.Domain.Primitives;

namespace GallaTor.Application.Messaging.Abstractions;

/// <summary>
/// Defines a handler for processing queries that return a typed response.
/// </summary>
/// <remarks>
/// Queries represent read-only operations in the application's domain.
/// </remarks>
/// <typeparam name="TQuery">The type of the query to handle. Must implement IAppQuery&lt;TResponse&gt;.</typeparam>
/// <typeparam name="TResponse">The type of the response returned after processing the query.</typeparam>
public interface IAppQueryHandler<in TQuery, TResponse> where TQuery : IAppQuery<TResponse>
{
    // Returns Task<AppResult<TResponse>> to support standardized responses.
    Task<AppResult<TResponse>> HandleAsync(TQuery query, CancellationToken cancellationToken = default);
}
