using System.Globalization;

namespace GallaTor.Extensions;

public static class StringExtensions
{
    /// <summary>
    /// Formats the string with the invariant culture.
    /// </summary>
    public static string ToFormatInvariant(this string format, params object?[] args) =>
        string.Format(CultureInfo.InvariantCulture, format, args);
}
