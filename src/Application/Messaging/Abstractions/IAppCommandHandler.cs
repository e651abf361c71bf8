using GallaTor.Domain.Primitives;

namespace GallaTor.Application.Messaging.Abstractions;

/// <summary>
/// Defines a handler for processing application commands, encapsulating the logic required to execute a command and produce a result. Implementations determine how commands are interpreted and processed within the application.
/// </summary>
/// <remarks>Use this interface to implement command handling logic in a CQRS-style architecture, where
/// commands represent user intent or requests for application state changes. Handlers encapsulate the business logic and coordinate the execution of commands, returning an AppResult to indicate success, failure, or additional information. This abstraction helps decouple command definitions from their handling implementations, supporting extensibility and testability. All methods are asynchronous and support cancellation.</remarks>
/// <typeparam name="TCommand">The type of command that this handler processes. Must implement the IAppCommand interface.</typeparam>
public interface IAppCommandHandler<in TCommand> where TCommand : IAppCommand
{
    // Returns Task<AppResult> to mirror controller-style flows.
    Task<AppResult> HandleAsync(TCommand command, CancellationToken cancellationToken = default);
}

/// <summary>
/// Defines a handler for processing application commands that return a typed response, encapsulating the logic required to execute a command and produce a result of type TResponse.
/// </summary>
/// <remarks>Use this interface to implement command and response patterns in application architectures, such as CQRS, where commands are processed by dedicated handlers that return strongly-typed results. Implementations of this interface allow decoupling command execution logic from the command definition and response delivery, promoting testability and separation of concerns.</remarks>
/// <typeparam name="TCommand">The type of command to handle. Must implement the IAppCommand interface.</typeparam>
/// <typeparam name="TResponse">The type of response returned after handling the command.</typeparam>
public interface IAppCommandHandler<in TCommand, TResponse> where TCommand : IAppCommand<TResponse>
{
    // Returns Task<AppResult<TResponse>> to standardize application results and flow.
    Task<AppResult<TResponse>> HandleAsync(TCommand command, CancellationToken cancellationToken = default);
}
