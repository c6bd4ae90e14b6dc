/*
 * Pairs a warehouse with a bin as a serializable stock location record.
 */
using System;

namespace WeltaFen.Objects
{
	[Serializable]
	public class StockItemLocation : BaseObject
	{
		public StockItemLocation() : base()
		{
		}

		public string Warehouse { get; set; }

		public string Bin { get; set; }
	}
}
