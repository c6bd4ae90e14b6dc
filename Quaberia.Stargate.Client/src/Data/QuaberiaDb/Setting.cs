/*
 * Holds a key and value as nullable strings, with no behavior.
 */
namespace Quaberia.Stargate.Client.Data.QuaberiaDb;

public class Setting
{
    public string? Key { get; set; }
    public string? Value { get; set; }
}
