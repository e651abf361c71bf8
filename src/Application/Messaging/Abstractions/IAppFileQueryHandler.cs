using GallaTor.Domain.Primitives;

namespace GallaTor.Application.Messaging.Abstractions;

/// <summary>
/// Defines a handler for processing application queries that produce file-based results, encapsulating the logic required to execute a query and return a file-centric outcome.
/// </summary>
/// <remarks>Use this interface when implementing handlers for queries that retrieve, generate, or manipulate files as part of an application's use case. Implementations should return a result that conveys both success and relevant file data, enabling standardized handling of file responses across the application.</remarks>
/// <typeparam name="TQuery">The type of query that this handler processes. Must implement IAppQuery.</typeparam>
public interface IAppFileQueryHandler<in TQuery> where TQuery : IAppQuery
{
    // Returns Task<AppFileResult> because queries produce file-based outcomes.
    Task<AppFileResult> HandleAsync(TQuery query, CancellationToken cancellationToken = default);
}
