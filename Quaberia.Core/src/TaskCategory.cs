namespace Quaberia.Core
{
    /// <summary>
    /// The task types that tasks name in their <see cref="Attributes.TaskAttribute"/>.
    /// </summary>
    public static class TaskCategory
    {
        public const string Workflow = "Workflow";
    }
}
