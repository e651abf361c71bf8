namespace GallaTor.Domain.Primitives;

/// <summary>
/// The outcome of a file query: a success carrying the file, or a failure with its error.
/// </summary>
public sealed class AppFileResult(byte[] content, string fileName, string contentType, AppError? error)
    : AppResult(error)
{
    public byte[] Content { get; } = content;

    public string FileName { get; } = fileName;

    public string ContentType { get; } = contentType;

    public static AppFileResult Success(byte[] content, string fileName, string contentType) =>
        new(content, fileName, contentType, null);

    public static new AppFileResult Failure(AppError error) => new([], string.Empty, string.Empty, error);
}
