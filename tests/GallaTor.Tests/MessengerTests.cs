/*
 * Defines small messages and handlers, one for each kind the messenger dispatches: plain commands,
 * a value-returning command, a typed query and a file query. SendAsync is then checked to hand
 * back what the matching handler produced. These types sit in the test assembly, whose file name
 * matches the pattern TestMessenger passes, so the registration picks up their handlers. The last
 * test sends a command no handler serves and expects an exception.
 */
using GallaTor.Application.Messaging.Abstractions;
using GallaTor.Domain.Primitives;
using System.Text;

namespace GallaTor.Tests;

public sealed record SaveCommand(string Name) : IAppCommand;

public sealed class SaveCommandHandler : IAppCommandHandler<SaveCommand>
{
    /// <summary>
    /// One shared instance, so Assert.Same can prove the messenger returns the handler's own
    /// object.
    /// </summary>
    public static readonly AppResult Result = AppResult.Success();

    public Task<AppResult> HandleAsync(SaveCommand command, CancellationToken cancellationToken = default) =>
        Task.FromResult(Result);
}

public sealed record OpenCommand : IAppCommand;

public sealed record CloseCommand : IAppCommand;

/// <summary>
/// One class serving two commands; each must reach its own overload, which the test sees as one
/// success and one failure.
/// </summary>
public sealed class DoorCommandHandler : IAppCommandHandler<OpenCommand>, IAppCommandHandler<CloseCommand>
{
    public Task<AppResult> HandleAsync(OpenCommand command, CancellationToken cancellationToken = default) =>
        Task.FromResult(AppResult.Success());

    public Task<AppResult> HandleAsync(CloseCommand command, CancellationToken cancellationToken = default) =>
        Task.FromResult(AppResult.Failure(new AppError("Door.Closed", "closed")));
}

public sealed record DoubleCommand(int Number) : IAppCommand<int>;

public sealed class DoubleCommandHandler : IAppCommandHandler<DoubleCommand, int>
{
    /// <summary>
    /// The test's 21 comes back as 42.
    /// </summary>
    public Task<AppResult<int>> HandleAsync(DoubleCommand command, CancellationToken cancellationToken = default) =>
        Task.FromResult(AppResult.Success(command.Number * 2));
}

public sealed record EchoQuery(string Text) : IAppQuery<string>;

public sealed class EchoQueryHandler : IAppQueryHandler<EchoQuery, string>
{
    public Task<AppResult<string>> HandleAsync(EchoQuery query, CancellationToken cancellationToken = default) =>
        Task.FromResult(AppResult.Success(query.Text));
}

/// <summary>
/// IAppQuery without a type argument marks a file query, answered by an IAppFileQueryHandler with
/// an AppFileResult.
/// </summary>
public sealed record ReportQuery(string Name) : IAppQuery;

public sealed class ReportQueryHandler : IAppFileQueryHandler<ReportQuery>
{
    public Task<AppFileResult> HandleAsync(ReportQuery query, CancellationToken cancellationToken = default) =>
        Task.FromResult(AppFileResult.Success(Encoding.UTF8.GetBytes("report " + query.Name), query.Name + ".txt", "text/plain"));
}

/// <summary>
/// No handler in the test assembly implements IAppCommandHandler for this command, so sending it
/// must throw.
/// </summary>
public sealed record UnhandledCommand : IAppCommand;

public class MessengerTests
{
    [Fact]
    public async Task A_command_returns_its_handlers_result()
    {
        var messenger = TestMessenger.Create();

        // Covers a command without a value, one with a value, and the two commands served by one
        // class.
        Assert.Same(SaveCommandHandler.Result, await messenger.SendAsync(new SaveCommand("a")));
        Assert.Equal(42, (await messenger.SendAsync(new DoubleCommand(21))).Value);
        Assert.True((await messenger.SendAsync(new OpenCommand())).IsSuccess);
        Assert.Equal("Door.Closed", (await messenger.SendAsync(new CloseCommand())).Error?.Code);
    }

    [Fact]
    public async Task A_typed_query_returns_its_handlers_value()
    {
        var result = await TestMessenger.Create().SendAsync(new EchoQuery("hello"));

        Assert.True(result.IsSuccess);
        Assert.Equal("hello", result.Value);
    }

    [Fact]
    public async Task A_file_query_returns_its_handlers_file()
    {
        var result = await TestMessenger.Create().SendAsync(new ReportQuery("sales"));

        Assert.True(result.IsSuccess);
        Assert.Equal("report sales", Encoding.UTF8.GetString(result.Content));
        Assert.Equal("sales.txt", result.FileName);
    }

    [Fact]
    public async Task A_message_without_handler_throws_naming_the_handler_type()
    {
        var exception = await Assert.ThrowsAsync<InvalidOperationException>(
            () => TestMessenger.Create().SendAsync(new UnhandledCommand()));

        // The expected text embeds the handler interface's type name, so it checks both the French
        // wording and which handler type was looked up.
        Assert.Equal(
            $"Aucun gestionnaire enregistré pour le type '{typeof(IAppCommandHandler<UnhandledCommand>)}'.",
            exception.Message);
    }
}
