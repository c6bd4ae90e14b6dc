/*
 * Plain data holders for the assignment block of a record. current groups the owner, department,
 * lead source, channel, project and account reference values.
 */
namespace Quaberia.SAAS.Brightpearl.Objects;

public class Assignment
{
    public CurrentAssignment current { get; set; }
}

public class CurrentAssignment
{
    public int? staffOwnerContactId { get; set; }
    public int? departmentId { get; set; }
    public int? leadSourceId { get; set; }
    public int? channelId { get; set; }
    public int? projectId { get; set; }
    public string accountReference { get; set; }
}
