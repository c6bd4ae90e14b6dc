namespace WeltaFen.Objects
{
	/// <summary>
	/// Collection of Price objects.
	/// </summary>
	public class PriceCollection : BaseCollection<Price>
	{
		/// <summary>
		/// Removes and returns all prices whose external reference matches the price list reference.
		/// </summary>
		public static PriceCollection FilterByPriceList(ref PriceCollection prices, string priceListReference)
		{
			// Matching uses an ordinal, case-sensitive comparison, and null equals null. The input
			// collection is changed through the ref argument.
			var filteredRecords = new PriceCollection();
			for (var priceCounter = 0; priceCounter < prices.Count; priceCounter++)
			{
				if (string.Equals(prices[priceCounter].ExternalReference, priceListReference))
					filteredRecords.Add(prices[priceCounter]);
			}
			// Removal happens after the scan so the index loop isn't disturbed while it runs.
			foreach (var filteredRecord in filteredRecords)
			{
				prices.Remove(filteredRecord);
			}
			return filteredRecords;
		}

		/// <summary>
		/// Extracts special prices from the collection.
		/// </summary>
		public static PriceCollection GetSpecialPrices(ref PriceCollection prices)
		{
			// Special prices are moved out of the input collection. A null Type never matches.
			var specialPrices = new PriceCollection();
			for (var priceCounter = 0; priceCounter < prices.Count; priceCounter++)
			{
				if (prices[priceCounter].Type == PriceListType.Special)
					specialPrices.Add(prices[priceCounter]);
			}
			// Removal is done after collecting, so that indexes stay valid during the scan.
			foreach (var specialPrice in specialPrices)
			{
				prices.Remove(specialPrice);
			}
			return specialPrices;
		}
	}
}
