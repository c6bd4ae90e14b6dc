// Stand-in for the Sage 200 SDK (Sage.Accounting): price bands and stock item prices, written by
// hand over the company store. A new band gets a price row for every stock item; a price of zero
// is refused (free of charge) unless the caller allowed that warning.
using System;
using System.Linq;
using Sage.Accounting.Stock;
using Sage.ObjectStore;

namespace Sage.Accounting.PriceBook
{
	public partial class PriceBand
	{
		/// <summary>Adds a price row on this band for every stock item that has none.</summary>
		public void CreateStockItemPrices()
		{
			foreach (StockItem item in new StockItems())
			{
				StockItemPrices prices = item.StockItemPrices;
				prices.Query.Filters.Add(new Filter("PriceBand", this));
				if (prices.IsEmpty)
				{
					StockItemPrice price = prices.AddNew();
					price.Row["PriceBandID"] = KeyValue;
					price.Price = 0m;
					price.UseStandard = false;
					Sage.Accounting.Application.AllowableWarnings.Add(price, typeof(Sage.Accounting.Exceptions.PriceStructureStockItemFreeOfChargeException));
					price.Update();
				}
			}
		}

		/// <summary>Sets this band's prices as the terms say: zero, or linked to the item's price on the standard band.</summary>
		public void SetPrices(NewSellingPriceTerms terms, object selection)
		{
			PriceBand standard = new PriceBands().FirstOrDefault(b => b.ThisIsTheStandardBand);
			foreach (StockItem item in new StockItems())
			{
				StockItemPrices prices = item.StockItemPrices;
				prices.Query.Filters.Add(new Filter("PriceBand", this));
				StockItemPrice price = prices.First;
				if (price == null) continue;
				if (terms == NewSellingPriceTerms.LinkToStandardPrice && standard != null)
				{
					StockItemPrices standardPrices = item.StockItemPrices;
					standardPrices.Query.Filters.Add(new Filter("PriceBand", standard));
					price.UseStandard = true;
					price.Price = standardPrices.First?.Price ?? 0m;
				}
				else
				{
					price.UseStandard = false;
					price.Price = 0m;
				}
				if (price.Price == 0m)
					Sage.Accounting.Application.AllowableWarnings.Add(price, typeof(Sage.Accounting.Exceptions.PriceStructureStockItemFreeOfChargeException));
				price.Update();
			}
		}
	}
}

namespace Sage.Accounting.Stock
{
	public partial class StockItemPrice
	{
		/// <summary>A price of zero makes the item free of charge: refused unless that warning was allowed.</summary>
		protected override void Validate()
		{
			if (Price == 0m && !Sage.Accounting.Application.AllowableWarnings.IsAllowed(this, typeof(Sage.Accounting.Exceptions.PriceStructureStockItemFreeOfChargeException)))
				throw new Sage.Accounting.Exceptions.PriceStructureStockItemFreeOfChargeException("The stock item would be free of charge on this price band.");
		}
	}
}
