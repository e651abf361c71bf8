/*
 * Routes commands and queries to handlers resolved from the injected service provider. Each
 * overload builds a closed generic handler interface from the message's runtime type and, for the
 * generic overloads, the response type. It resolves that handler, throwing when none is
 * registered, then awaits HandleAsync through a dynamic call and casts the result. The service
 * provider is the only shared state.
 */
using GallaTor.Application.Messaging.Abstractions;
using GallaTor.Domain.Primitives;
using GallaTor.Extensions;


namespace GallaTor.Application.Messaging;

/// <summary>
/// Represents the default implementation of the messenger.
/// </summary>
/// <param name="serviceProvider">The service provider used to resolve message handlers.</param>
public sealed class AppMessenger(IServiceProvider serviceProvider) : IAppMessenger
{
    /// <inheritdoc />
    public async Task<AppResult> SendAsync(
        IAppCommand command,
        CancellationToken cancellationToken = default)
    {
        // Rejecting null here throws ArgumentNullException before GetType would throw a
        // NullReferenceException.
        ArgumentNullException.ThrowIfNull(command);

        // The runtime type is used, not the declared interface, so a command of class X resolves
        // IAppCommandHandler<X>.
        var commandType = command.GetType();

        var handlerType = typeof(IAppCommandHandler<>).MakeGenericType(commandType);

        // GetService returns null when nothing is registered; the handler type's name is put into
        // the exception message.
        var handler = serviceProvider.GetService(handlerType) ?? throw new InvalidOperationException(
            CB_Application_Messaging.AppMessenger_NoHandlerFound.ToFormatInvariant(handlerType.ToString()));

        // The dynamic call binds HandleAsync at runtime against the concrete handler type and, the
        // message being dynamic too, against its runtime type; a method with another name or
        // signature fails at runtime, not at compile time.
        return (AppResult)await ((dynamic)handler).HandleAsync((dynamic)command, cancellationToken);
    }

    /// <inheritdoc />
    public async Task<AppFileResult> SendAsync(
        IAppQuery query,
        CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(query);

        var queryType = query.GetType();

        // Non-generic queries go to file query handlers and yield an AppFileResult, whereas
        // non-generic commands yield a plain AppResult.
        var handlerType = typeof(IAppFileQueryHandler<>).MakeGenericType(queryType);

        var handler = serviceProvider.GetService(handlerType) ?? throw new InvalidOperationException(
            CB_Application_Messaging.AppMessenger_NoHandlerFound.ToFormatInvariant(handlerType.ToString()));

        // The cast is checked only at runtime, so a handler returning another result type fails
        // here.
        return (AppFileResult)await ((dynamic)handler).HandleAsync((dynamic)query, cancellationToken);
    }

    /// <inheritdoc />
    public async Task<AppResult<TResponse>> SendAsync<TResponse>(
        IAppCommand<TResponse> command,
        CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(command);

        var commandType = command.GetType();

        // TResponse comes from the static type argument, so the handler must be registered with
        // exactly that response type, not a base type.
        var handlerType = typeof(IAppCommandHandler<,>).MakeGenericType(commandType, typeof(TResponse));

        var handler = serviceProvider.GetService(handlerType) ?? throw new InvalidOperationException(
            CB_Application_Messaging.AppMessenger_NoHandlerFound.ToFormatInvariant(handlerType.ToString()));

        return (AppResult<TResponse>)await ((dynamic)handler).HandleAsync((dynamic)command, cancellationToken);
    }

    /// <inheritdoc />
    public async Task<AppResult<TResponse>> SendAsync<TResponse>(
        IAppQuery<TResponse> query,
        CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(query);

        var queryType = query.GetType();

        // Uses the same resolution as commands with a response, but against the query handler
        // interface.
        var handlerType = typeof(IAppQueryHandler<,>).MakeGenericType(queryType, typeof(TResponse));

        var handler = serviceProvider.GetService(handlerType) ?? throw new InvalidOperationException(
            CB_Application_Messaging.AppMessenger_NoHandlerFound.ToFormatInvariant(handlerType.ToString()));

        return (AppResult<TResponse>)await ((dynamic)handler).HandleAsync((dynamic)query, cancellationToken);
    }
}
