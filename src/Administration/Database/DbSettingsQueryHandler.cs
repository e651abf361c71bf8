/*
 * Looks up database settings by identifier in the injected store and wraps them in an already
 * completed result, with no awaiting.
 */
using GallaTor.Application.Messaging.Abstractions;
using GallaTor.Data;
using GallaTor.Domain.Administration.Errors;
using GallaTor.Domain.Primitives;

namespace GallaTor.Administration.Database;

public sealed class DbSettingsQueryHandler(IDbSettingsStore dbSettingsStore)
    : IAppQueryHandler<DbSettingsQuery, IDbSettings>
{
    public Task<AppResult<IDbSettings>> HandleAsync(DbSettingsQuery query, CancellationToken cancellationToken)
    {
        var settings = dbSettingsStore.RetrieveDbSettings(query.DbUid);

        // A null from the store becomes a not-found failure that carries the requested identifier.
        if (settings is not null)
            return Task.FromResult(AppResult.Success(settings));
        else
            return Task.FromResult(AppResult.Failure<IDbSettings>(
                AdministrationErrors.Database.DbSettingNotFound(query.DbUid)));
    }
}
