/*
 * Registers MediatR handlers by scanning assemblies that sit next to the calling assembly and
 * whose names match the given filters. Each matching assembly gets its own AddMediatR call. The
 * service count is saved before each call so that the descriptors it appended can be inspected
 * afterwards. Those whose implementation type lies outside the "MediatR" namespace are counted,
 * traced and summed, and the total decides between the final information and warning messages.
 */
using GallaTor.Extensions;
using MediatR;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

using System.Reflection;

namespace GallaTor.Application.Startup;
public static class SetupMediatR
{
    public static IServiceCollection RegisterMediatR(
        this IServiceCollection services,
        ILoggerFactory loggerFactory,
        bool registerGenericHandlers,
        params string[] assemblyNameFilters)
    {
        // Both checks run before any defaulting or logging, so a null argument fails before the
        // collection is touched.
        ArgumentNullException.ThrowIfNull(services, nameof(services));
        ArgumentNullException.ThrowIfNull(loggerFactory, nameof(loggerFactory));

        // default : pas de filtres de noms pour les assemblies
        if (assemblyNameFilters.Length == 0)
        {
            // With no filters given, a single "*.*" pattern is passed to the assembly search.
            assemblyNameFilters = ["*.*"];
        }

        ILogger logger = loggerFactory.CreateLogger("RegisterMediatR");
        logger.LogInformation(
                "MediatR => Recherche des modules dans les assembly nommés '{AssemblyNameFilter}' (Options : registerGenericHandlers = {RegisterGenericHandlers})",
                string.Join(",", assemblyNameFilters),
                registerGenericHandlers);
        // on cherche les classes dans le même dossier que le projet courant (appelant) :
        IEnumerable<Assembly> assemblies = Assembly.GetCallingAssembly().GetSameDirectoryAssemblies(assemblyNameFilters);
        logger.LogDebug("MediatR => {Count} assembly trouvés", assemblies.Count());

        if (!assemblies.Any())
        {
            // With no matching assembly the collection comes back unchanged and the final warning
            // is not logged.
            return services;
        }

        int totalAddedServices = 0;

        foreach (Assembly ass in assemblies)
        {
            string assName = ass.GetCompactName(true);
            // The saved count marks where this assembly's additions begin: for example, 10
            // descriptors before and 14 after means indices 10 to 13 came from this call.
            int currentCount = services.Count;
            logger.LogDebug("MediatR => Recherche de classes MediatR au niveau de l'assembly '{AssName}'", assName);
            services.AddMediatR(cfg =>
            {
                cfg.RegisterServicesFromAssembly(ass);
                cfg.RegisterGenericHandlers = registerGenericHandlers;
            });

            int newCountAdded = services.Count - currentCount;
            int nbClasses = 0;
            if (newCountAdded > 0)
            {
                // Comptage des classes ajoutées, hors namespace MediatR
                for (int i = currentCount; i < services.Count; i++)
                {
                    // Descriptors registered through a factory or an instance have no
                    // implementation type, so they are not counted.
                    Type? implementationType = services[i].ImplementationType;
                    // Only the exact "MediatR" namespace is excluded, so types in its
                    // sub-namespaces would still be counted.
                    if (implementationType is not null
                        && implementationType.Namespace != "MediatR")
                    {
                        nbClasses++;
                        logger.LogTrace(
                                "MediatR => Found '{Classe}' in assembly '{AssName}' (Namespace : {Namespace})",
                                implementationType.Name,
                                assName,
                                implementationType.Namespace);
                    }
                }
                if (nbClasses > 0)
                {
                    logger.LogDebug(
                            "MediatR => Enregistrement des {AddedServices} classes MediatR : Assembly '{AssName}'",
                            nbClasses,
                            assName);
                }
            }
            totalAddedServices += nbClasses;
        }

        // The total leaves out MediatR's own types, so the warning still appears when the library
        // added only its infrastructure services.
        if (totalAddedServices == 0)
        {
            logger.LogWarning("MediatR => Aucune classe MediatR n'a été enregistré dans l'injection de dépendance.");
        }
        else
        {
            logger.LogInformation(
                    "MediatR => {NbServices} classes MediatR ont été enregistrées dans l'injection de dépendance.",
                    totalAddedServices);
        }

        return services;
    }
}
