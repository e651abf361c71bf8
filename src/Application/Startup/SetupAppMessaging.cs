using System.Reflection;
using GallaTor.Application.Messaging;
using GallaTor.Application.Messaging.Abstractions;
using GallaTor.Extensions;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace GallaTor.Application.Startup;

/// <summary>
/// Regroupe les codes relatif au bootstrapping de l'application pour le messaging d'application
/// </summary>
public static class SetupAppMessaging
{
    /// <summary>
    /// Enregistre toutes les classes qui implémentent :
    /// <br/>- IAppCommandHandler{TCommand}
    /// <br/>- IAppCommandHandler{TCommand, TResult}
    /// <br/>- IAppQueryHandler{TIn, TOut}
    /// <br/>- IAppFileQueryHandler{TQuery}
    /// </summary>
    /// <param name="services">La collection de services</param>
    /// <param name="loggerFactory">LoggerFactory</param>
    /// <param name="assemblyNameFilters">
    /// Filtre sur les noms d'assembly où chercher les services (ex : Plateforme.*.dll)
    /// <br />- '*' joker pour une séquence de n'importe quel caractère
    /// </param>
    public static IServiceCollection RegisterAppMessaging(this IServiceCollection services,
        ILoggerFactory loggerFactory, params string[] assemblyNameFilters)
    {
        ArgumentNullException.ThrowIfNull(services);
        ArgumentNullException.ThrowIfNull(loggerFactory);

        // With no filters given, the single pattern "*.*" is used so every assembly in the
        // directory is scanned.
        if (assemblyNameFilters.Length == 0)
            assemblyNameFilters = ["*.*"];

        var logger = loggerFactory.CreateLogger("RegisterAppMessaging");
        logger.LogInformation(
            "AppMessaging => Recherche des modules dans les assembly nommés '{AssemblyNameFilter}'",
            string.Join(",", assemblyNameFilters));

        // Uses the assembly that called this method as the anchor for the directory scan, so this
        // must be invoked directly from the startup assembly and not through a helper in another
        // assembly.
        var assemblies = Assembly.GetCallingAssembly().GetSameDirectoryAssemblies(assemblyNameFilters);

        logger.LogDebug("AppMessaging => {Count} assembly trouvés", assemblies.Count());
        if (!assemblies.Any())
            return services;

        // The messenger is registered only when at least one assembly matched, even if no handler
        // is found later.
        services.AddScoped<IAppMessenger, AppMessenger>();
        foreach (var ass in assemblies)
        {
            var assName = ass.GetCompactName(true);
            var nbAssServices = 0;
            logger.LogDebug(
                "AppMessaging => Recherche de classes liées au processus de messaging d'application au niveau de l'assembly '{AssName}'",
                assName);

            nbAssServices +=
                RegisterForType(typeof(IAppCommandHandler<>), services, ass, logger);
            nbAssServices +=
                RegisterForType(typeof(IAppCommandHandler<,>), services, ass, logger);
            nbAssServices +=
                RegisterForType(typeof(IAppQueryHandler<,>), services, ass, logger);
            nbAssServices +=
                RegisterForType(typeof(IAppFileQueryHandler<>), services, ass, logger);

            // A warning per assembly with no handler, so broad filters can log many warnings.
            if (nbAssServices == 0)
                logger.LogWarning(
                    "AppMessaging => Aucune classe de messaging d'application n'a été enregistrée dans l'injection de dépendance.");
            else
            {
                logger.LogInformation(
                    "AppMessaging => {NbAssServices} classes de messaging d'application ont été enregistrées dans l'injection de dépendance.",
                    nbAssServices);
            }
        }

        return services;
    }

    /// <summary>
    /// Scans one assembly for classes closing the given open generic interface and returns how many
    /// were registered.
    /// </summary>
    private static int RegisterForType(Type type, IServiceCollection services, Assembly ass, ILogger logger)
    {
        var nbAssServices = 0;
        var assName = ass.GetCompactName(true);
        // Only sealed classes qualify, so abstract or open base handlers are skipped; GetTypes
        // throws ReflectionTypeLoadException if any type in the assembly fails to load.
        var types = ass.GetTypes()
            .Where(t => t.IsClass && t.IsSealed && t.GetInterfaces().Any(i =>
                i.IsGenericType && i.GetGenericTypeDefinition() == type)).ToList();
        foreach (var serviceType in types)
        {
            // Every matching closed interface is registered, so a sealed class implementing the
            // same generic definition for several messages is reachable through each of them.
            foreach (var serviceInterfaceType in serviceType.GetInterfaces()
                .Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == type))
                // Each handler gets a new instance per resolution, while the messenger is scoped.
                services.AddTransient(serviceInterfaceType, serviceType);
            
            logger.LogTrace(
                "AppMessaging => Found '{Classe}' in assembly '{AssName}' (Namespace : {Namespace})",
                serviceType.Name, assName, serviceType.Namespace);

            nbAssServices++;
        }

        return nbAssServices;
    }
}
