using System;

namespace Quaberia.Stargate.Client.Data.SettingsDb;

/// <summary>
/// Row of the scoped settings store, keyed by name together with an optional scope.
/// </summary>
public class Setting
{
    public string? Name { get; set; }

    public string? ScopeName { get; set; }

    public string? ScopeValue { get; set; }

    public string? Value { get; set; }

    public DateTime? LastUpdatedAt { get; set; }
}
