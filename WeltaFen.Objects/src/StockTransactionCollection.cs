namespace WeltaFen.Objects
{
	/// <summary>
	/// A stock collection that contains a list of StockTransaction objects.
	/// </summary>
	public class StockTransactionCollection : BaseCollection<StockTransaction>
	{
		/// <summary>
		/// Adds nothing to the base collection; it exists as a named type for stock transactions.
		/// </summary>
		public StockTransactionCollection() : base()
		{
		}
    }
}
