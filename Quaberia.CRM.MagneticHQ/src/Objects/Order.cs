/*
 * Shared shape for purchase orders and tax invoices: an Account plus a LineItems list that starts
 * empty.
 */
using System;
using System.Collections.Generic;

namespace Quaberia.CRM.MagneticHQ.Objects
{
	[Serializable]
	public class Order : BaseMagneticHQObject
	{
		public Account Account { get; set; }
		public List<LineItem> LineItems { get; set; }

		public Order()
		{
			this.LineItems = new List<LineItem>();
		}
	}
}
