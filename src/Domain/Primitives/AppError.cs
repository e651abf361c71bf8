namespace GallaTor.Domain.Primitives;

/// <summary>
/// Tells why an operation failed: a stable code and a readable message.
/// </summary>
public sealed record AppError(string Code, string Message);
