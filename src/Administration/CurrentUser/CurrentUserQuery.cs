/*
 * Carries the caller's principal, which may be null, and three claim identifiers that the handler
 * passes unchanged into the response.
 */
using GallaTor.Application.Messaging.Abstractions;
using GallaTor.Domain.Administration.DTOs;
using GallaTor.Security;
using System.Security.Claims;

namespace GallaTor.Administration.CurrentUser;

public sealed record CurrentUserQuery(
    ClaimsPrincipal? User,
    ClaimId UserIdClaim,
    ClaimId UserNameClaim,
    ClaimId LoginClaim
) : IAppQuery<CurrentUserResponse>;
