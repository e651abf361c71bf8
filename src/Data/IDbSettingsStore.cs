namespace GallaTor.Data;

/// <summary>
/// Holds the settings of the databases; the library's caller implements it and registers it.
/// </summary>
public interface IDbSettingsStore
{
    /// <summary>
    /// Returns the settings of the given database, or null when the store has none.
    /// </summary>
    IDbSettings? RetrieveDbSettings(DBId dbUid);
}
