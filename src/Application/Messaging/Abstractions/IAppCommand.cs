namespace GallaTor.Application.Messaging.Abstractions;

/// <summary>
/// Marks a command whose handler returns a plain AppResult.
/// </summary>
public interface IAppCommand;

/// <summary>
/// Marks a command whose handler returns an AppResult carrying a TResponse.
/// </summary>
/// <typeparam name="TResponse">The type of the value that the handler returns.</typeparam>
public interface IAppCommand<TResponse>;
