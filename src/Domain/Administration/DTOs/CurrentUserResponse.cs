using GallaTor.Security;
using System.Security.Claims;

namespace GallaTor.Domain.Administration.DTOs;

/// <summary>
/// The current user's id, name and login; each is null when the principal has no such claim.
/// </summary>
public sealed record CurrentUserResponse(string? UserId, string? UserName, string? Login)
{
    public CurrentUserResponse(ClaimsPrincipal user, ClaimId userIdClaim, ClaimId userNameClaim, ClaimId loginClaim)
        : this(
            user.FindFirst(userIdClaim.ClaimType)?.Value,
            user.FindFirst(userNameClaim.ClaimType)?.Value,
            user.FindFirst(loginClaim.ClaimType)?.Value)
    {
    }
}
