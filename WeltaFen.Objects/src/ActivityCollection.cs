namespace WeltaFen.Objects
{
    /// <summary>
    /// A list of Activity objects.
    /// </summary>
    public class ActivityCollection : BaseCollection<Activity>
    {
    }
}
