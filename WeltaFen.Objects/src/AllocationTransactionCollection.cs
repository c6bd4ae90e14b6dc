namespace WeltaFen.Objects
{
	/// <summary>
	/// Summary description for AllocationTransactionCollection.
	/// </summary>
	public class AllocationTransactionCollection : BaseCollection<AllocationTransaction>
	{
	}
}
