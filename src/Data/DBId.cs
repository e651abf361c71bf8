namespace GallaTor.Data;

/// <summary>
/// Identifies a database.
/// </summary>
public readonly record struct DBId(Guid Value)
{
    public override string ToString() => Value.ToString();
}
