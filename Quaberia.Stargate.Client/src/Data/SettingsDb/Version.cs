/*
 * Nullable version number and timestamp; inside this namespace the name Version refers to this
 * class, not System.Version.
 */
using System;

namespace Quaberia.Stargate.Client.Data.SettingsDb;

public class Version
{
    public int? VersionNumber { get; set; }

    public DateTime? LastUpdatedAt { get; set; }
}
