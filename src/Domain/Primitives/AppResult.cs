namespace GallaTor.Domain.Primitives;

/// <summary>
/// The outcome of a command or query: a success, or a failure with its error.
/// </summary>
/// <param name="error">The error of a failure; null for a success.</param>
public class AppResult(AppError? error)
{
    public bool IsSuccess => Error is null;

    public AppError? Error { get; } = error;

    public static AppResult Success() => new(null);

    public static AppResult Failure(AppError error) => new(error);

    public static AppResult<T> Success<T>(T value) => new(value, null);

    public static AppResult<T> Failure<T>(AppError error) => new(default!, error);
}

/// <summary>
/// The outcome of a command or query that returns a value on success.
/// </summary>
public sealed class AppResult<T>(T value, AppError? error) : AppResult(error)
{
    /// <summary>
    /// The returned value; the type's default on a failure.
    /// </summary>
    public T Value { get; } = value;
}
