// What an application's start-up does with GallaTor: hand in its configuration and its own
// database settings store, register the messaging, then send the Administration queries.
using GallaTor.Administration.CurrentConfig;
using GallaTor.Administration.CurrentUser;
using GallaTor.Administration.Database;
using GallaTor.Application.Messaging;
using GallaTor.Application.Startup;
using GallaTor.Data;
using GallaTor.Domain.Primitives;
using GallaTor.Security;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System.Security.Claims;

// Command-line arguments become the configuration registered below; with no arguments the
// configuration query reports an empty configuration.
var config = new ConfigurationBuilder().AddCommandLine(args).Build();
using var loggerFactory = LoggerFactory.Create(logging => logging.AddConsole());

// A fixed id, so the store below has an entry for it and the first settings lookup succeeds.
var knownDb = new DBId(Guid.Parse("6f1c2a4e-0d3b-4b8e-9a57-1c2d3e4f5a6b"));
var services = new ServiceCollection();
// The caller supplies these two services itself: the configuration and the settings store are what
// the configuration and settings queries report.
services.AddSingleton<IConfiguration>(config);
services.AddSingleton<IDbSettingsStore>(new InMemoryDbSettingsStore(new()
{
    [knownDb] = new DbSettings("Server=localhost;Database=shop"),
}));
// The file-name pattern chooses the assemblies whose handlers get registered; a pattern matching
// no file registers nothing.
services.RegisterAppMessaging(loggerFactory, "GallaTor*.dll");

using var provider = services.BuildServiceProvider();
// The messenger is registered as scoped, so it is resolved from a scope.
using var scope = provider.CreateScope();
var messenger = scope.ServiceProvider.GetRequiredService<IAppMessenger>();

var configResult = await messenger.SendAsync(new CurrentConfigQuery());
Print("Configuration", configResult, value => Environment.NewLine + value.Configuration);

// The authentication type "example" makes the identity authenticated; without one, the user query
// fails.
var user = new ClaimsPrincipal(new ClaimsIdentity(
    [new(ClaimTypes.NameIdentifier, "42"), new(ClaimTypes.Name, "Ada Lovelace"), new(ClaimTypes.Upn, "ada")],
    "example"));
// The three ClaimIds name the claim types read for id, name and login; a missing claim leaves that
// field null.
var userResult = await messenger.SendAsync(new CurrentUserQuery(
    user, new ClaimId(ClaimTypes.NameIdentifier), new ClaimId(ClaimTypes.Name), new ClaimId(ClaimTypes.Upn)));
Print("Current user", userResult, value => value.ToString());

Print("Settings of " + knownDb, await messenger.SendAsync(new DbSettingsQuery(knownDb)), value => value.ToString()!);
// A fresh random Guid is not in the store, so this lookup prints the failure with the not-found
// message naming the id.
var unknownDb = new DBId(Guid.NewGuid());
Print("Settings of " + unknownDb, await messenger.SendAsync(new DbSettingsQuery(unknownDb)), value => value.ToString()!);

// On a failure, describe is never called, since Value then holds only the type's default.
static void Print<T>(string label, AppResult<T> result, Func<T, string> describe) =>
    Console.WriteLine(result.IsSuccess ? $"{label}: {describe(result.Value)}" : $"{label}: failed, {result.Error}");

/// <summary>
/// The settings of one database, as this application keeps them.
/// </summary>
internal sealed record DbSettings(string ConnectionString) : IDbSettings;

/// <summary>
/// Stands for the application's own store of database settings.
/// </summary>
internal sealed class InMemoryDbSettingsStore(Dictionary<DBId, IDbSettings> settings) : IDbSettingsStore
{
    /// <summary>
    /// GetValueOrDefault gives null for an unknown id, which is the store's answer for "no
    /// settings".
    /// </summary>
    public IDbSettings? RetrieveDbSettings(DBId dbUid) => settings.GetValueOrDefault(dbUid);
}
