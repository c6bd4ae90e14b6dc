namespace Quaberia.Tasks.Objects
{
    /// <summary>
    /// How a connection repeater picks its connections: those chosen by hand, or all of one type.
    /// </summary>
    public enum SelectionTypeEnum
    {
        Manual,
        All
    }
}
