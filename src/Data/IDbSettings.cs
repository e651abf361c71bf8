namespace GallaTor.Data;

/// <summary>
/// The settings of one database, as the caller's store holds them.
/// </summary>
public interface IDbSettings;
