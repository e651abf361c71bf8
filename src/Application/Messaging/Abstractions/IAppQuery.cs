namespace GallaTor.Application.Messaging.Abstractions;

/// <summary>
/// Marks a file query, whose handler returns an AppFileResult.
/// </summary>
public interface IAppQuery;

/// <summary>
/// Marks a query whose handler returns an AppResult carrying a TResponse.
/// </summary>
/// <typeparam name="TResponse">The type of the value that the handler returns.</typeparam>
public interface IAppQuery<TResponse>;
