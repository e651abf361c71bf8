/*
 * Builds a fresh AppError for each Administration failure on every call, grouped by query into
 * nested classes, each pairing a fixed dotted code with a French message.
 */
using GallaTor.Data;
using GallaTor.Domain.Primitives;
using GallaTor.Extensions;

namespace GallaTor.Domain.Administration.Errors;

/// <summary>
/// The errors that the Administration queries return.
/// </summary>
public static class AdministrationErrors
{
    public static class CurrentUser
    {
        public static AppError NotAuthenticated() =>
            new("Administration.CurrentUser.NotAuthenticated", "L'utilisateur n'est pas authentifié.");
    }

    public static class Database
    {
        /// <summary>
        /// The id goes into the message with the invariant culture, so the message holds the Guid's
        /// text, which the settings test looks for.
        /// </summary>
        public static AppError DbSettingNotFound(DBId dbUid) =>
            new("Administration.Database.DbSettingNotFound",
                "Aucun paramétrage de base de données pour l'id '{0}'.".ToFormatInvariant(dbUid));
    }
}
