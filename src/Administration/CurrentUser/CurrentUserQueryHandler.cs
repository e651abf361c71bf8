/*
 * Checks that the query's principal exists and is authenticated, then builds a response from it
 * and the claim identifiers; every path returns an already completed task.
 */
using GallaTor.Application.Messaging.Abstractions;
using GallaTor.Domain.Administration.DTOs;
using GallaTor.Domain.Administration.Errors;
using GallaTor.Domain.Primitives;

namespace GallaTor.Administration.CurrentUser;

public sealed class CurrentUserQueryHandler : IAppQueryHandler<CurrentUserQuery, CurrentUserResponse>
{
    public Task<AppResult<CurrentUserResponse>> HandleAsync(
        CurrentUserQuery query,
        CancellationToken cancellationToken
    )
    {
        var user = query.User;

        if (user is null)
            return Task.FromResult(AppResult.Failure<CurrentUserResponse>(AdministrationErrors.CurrentUser.NotAuthenticated()));

        // A principal with no identity, or whose identity reports IsAuthenticated false, gets the
        // same failure as a null user.
        if (user.Identity is null || user.Identity.IsAuthenticated == false)
            return Task.FromResult(AppResult.Failure<CurrentUserResponse>(AdministrationErrors.CurrentUser.NotAuthenticated()));

        var response = new CurrentUserResponse(user, query.UserIdClaim, query.UserNameClaim, query.LoginClaim);

        return Task.FromResult(AppResult.Success(response));
    }
}
