/*
 * Entity for one Setting row: a string Key, which is its primary key, and a string Value.
 */
namespace Quaberia.Stargate.Client.Data.LogDb;

public class Setting
{
    public string Key { get; set; } = null!;

    public string Value { get; set; } = null!;
}
