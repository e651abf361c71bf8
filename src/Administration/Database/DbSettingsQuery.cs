/*
 * Asks for the stored settings of the database with the given identifier.
 */
using GallaTor.Application.Messaging.Abstractions;
using GallaTor.Data;

namespace GallaTor.Administration.Database;

public sealed record DbSettingsQuery(DBId DbUid) : IAppQuery<IDbSettings>;
