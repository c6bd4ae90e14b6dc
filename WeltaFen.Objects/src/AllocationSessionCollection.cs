namespace WeltaFen.Objects
{
    /// <summary>
    /// Summary description for AllocationSessionCollection.
    /// </summary>
    public class AllocationSessionCollection : BaseCollection<AllocationSession>
    {
    }
}
