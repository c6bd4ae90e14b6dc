namespace WeltaFen.Objects
{
	/// <summary>
	/// A collection of price lists.
	/// </summary>
	public class PriceListCollection : BaseCollection<PriceList>
	{
	}
}
