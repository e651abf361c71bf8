namespace GallaTor.Security;

/// <summary>
/// Names the type of a claim, such as ClaimTypes.Name.
/// </summary>
public readonly record struct ClaimId(string ClaimType);
