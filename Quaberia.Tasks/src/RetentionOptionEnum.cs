namespace Quaberia.Tasks
{
    /// <summary>
    /// What happens to each XML split file once the repeated tasks have run on it.
    /// </summary>
    public enum RetentionOptionEnum
    {
        None,
        Archive,
        Delete
    }
}
