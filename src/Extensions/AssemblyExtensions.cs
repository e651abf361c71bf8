using System.Reflection;

namespace GallaTor.Extensions;

public static class AssemblyExtensions
{
    /// <summary>
    /// The assembly's name, followed by its version when <paramref name="withVersion"/> is true.
    /// </summary>
    public static string GetCompactName(this Assembly assembly, bool withVersion)
    {
        var name = assembly.GetName();
        return withVersion ? $"{name.Name} v{name.Version}" : name.Name ?? string.Empty;
    }

    /// <summary>
    /// The .NET assemblies (.dll) in the folder of <paramref name="assembly"/> whose file names match
    /// any filter ('*' stands for any run of characters), each once. An assembly already loaded comes
    /// back as the loaded one; files that are no .NET assembly are skipped.
    /// </summary>
    public static IEnumerable<Assembly> GetSameDirectoryAssemblies(this Assembly assembly, params string[] filters)
    {
        var directory = Path.GetDirectoryName(assembly.Location) ?? AppContext.BaseDirectory;
        var files = filters
            .SelectMany(filter => Directory.EnumerateFiles(directory, filter))
            .Where(file => file.EndsWith(".dll", StringComparison.OrdinalIgnoreCase))
            .Distinct();

        var loaded = AppDomain.CurrentDomain.GetAssemblies();
        var assemblies = new List<Assembly>();
        foreach (var file in files)
        {
            AssemblyName name;
            try
            {
                name = AssemblyName.GetAssemblyName(file);
            }
            catch (BadImageFormatException)
            {
                continue;
            }

            assemblies.Add(
                loaded.FirstOrDefault(a => a.FullName == name.FullName)
                ?? Assembly.LoadFrom(file));
        }

        return assemblies;
    }
}
