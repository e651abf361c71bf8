/*
 * Tests the three Administration queries through a messenger built as a caller's start-up builds
 * it. The configuration and settings tests hand in their own IConfiguration or store; the user
 * tests hand in nothing, because the principal travels inside the query. The user and settings
 * queries are each checked on both a success and a failure path.
 */
using GallaTor.Administration.CurrentConfig;
using GallaTor.Administration.CurrentUser;
using GallaTor.Administration.Database;
using GallaTor.Data;
using GallaTor.Domain.Administration.Errors;
using GallaTor.Security;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using System.Security.Claims;

namespace GallaTor.Tests;

/// <summary>
/// Minimal settings type, so a test can check that the query returns the store's own object.
/// </summary>
public sealed record TestDbSettings(string ConnectionString) : IDbSettings;

/// <summary>
/// The caller's store, as a test hands it in.
/// </summary>
public sealed class TestDbSettingsStore(Dictionary<DBId, IDbSettings> settings) : IDbSettingsStore
{
    /// <summary>
    /// Returns null for an id not in the dictionary, which the settings query turns into its
    /// not-found error.
    /// </summary>
    public IDbSettings? RetrieveDbSettings(DBId dbUid) => settings.GetValueOrDefault(dbUid);
}

public class AdministrationTests
{
    /// <summary>
    /// The claim types read for id, name and login, shared by both user tests.
    /// </summary>
    private static readonly ClaimId IdClaim = new(ClaimTypes.NameIdentifier);
    private static readonly ClaimId NameClaim = new(ClaimTypes.Name);
    private static readonly ClaimId LoginClaim = new(ClaimTypes.Upn);

    [Fact]
    public async Task CurrentConfigQuery_returns_the_configurations_keys_and_values()
    {
        // The debug view writes a nested key as its section line and its child line apart, so the
        // test checks "Shop:" and "Name=Corner" separately.
        var config = new ConfigurationBuilder()
            .AddInMemoryCollection(new Dictionary<string, string?> { ["Shop:Name"] = "Corner" })
            .Build();
        var messenger = TestMessenger.Create(services => services.AddSingleton<IConfiguration>(config));

        var result = await messenger.SendAsync(new CurrentConfigQuery());

        Assert.True(result.IsSuccess);
        Assert.Contains("Shop:", result.Value.Configuration);
        Assert.Contains("Name=Corner", result.Value.Configuration);
    }

    [Fact]
    public async Task CurrentUserQuery_reads_the_claims_of_an_authenticated_user()
    {
        // The authentication type "test" is what makes IsAuthenticated true.
        var identity = new ClaimsIdentity(
            [new(ClaimTypes.NameIdentifier, "42"), new(ClaimTypes.Name, "Ada Lovelace"), new(ClaimTypes.Upn, "ada")],
            "test");

        var result = await TestMessenger.Create().SendAsync(
            new CurrentUserQuery(new ClaimsPrincipal(identity), IdClaim, NameClaim, LoginClaim));

        Assert.True(result.IsSuccess);
        Assert.Equal(("42", "Ada Lovelace", "ada"), (result.Value.UserId, result.Value.UserName, result.Value.Login));
    }

    [Fact]
    public async Task CurrentUserQuery_fails_without_an_authenticated_user()
    {
        var messenger = TestMessenger.Create();
        // With no authentication type this identity is not authenticated despite its Name claim;
        // it and a null user must both fail.
        var anonymous = new ClaimsPrincipal(new ClaimsIdentity([new Claim(ClaimTypes.Name, "x")]));

        foreach (var user in new[] { null, anonymous })
        {
            var result = await messenger.SendAsync(new CurrentUserQuery(user, IdClaim, NameClaim, LoginClaim));

            Assert.False(result.IsSuccess);
            // AppError is a record, so Equal compares code and message by value against a newly
            // built error.
            Assert.Equal(AdministrationErrors.CurrentUser.NotAuthenticated(), result.Error);
        }
    }

    [Fact]
    public async Task DbSettingsQuery_returns_the_stores_settings_or_names_the_missing_id()
    {
        // Two random ids; only the first is put in the store.
        var known = new DBId(Guid.NewGuid());
        var unknown = new DBId(Guid.NewGuid());
        var settings = new TestDbSettings("Server=local");
        var messenger = TestMessenger.Create(services => services.AddSingleton<IDbSettingsStore>(
            new TestDbSettingsStore(new() { [known] = settings })));

        var found = await messenger.SendAsync(new DbSettingsQuery(known));
        var missing = await messenger.SendAsync(new DbSettingsQuery(unknown));

        // Same checks that the store's very instance comes back, not a copy.
        Assert.Same(settings, found.Value);
        Assert.False(missing.IsSuccess);
        Assert.Equal("Administration.Database.DbSettingNotFound", missing.Error!.Code);
        // The message must name the missing id by its Guid text.
        Assert.Contains(unknown.Value.ToString(), missing.Error.Message);
    }
}
