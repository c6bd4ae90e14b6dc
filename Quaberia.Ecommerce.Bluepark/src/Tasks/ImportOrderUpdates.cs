/*
 * Import task that updates existing Bluepark orders from OrderUpdate records. It uses the orders
 * resource both to find an order, matching the order_number field against the record's Number, and
 * to update it.
 */
using System.Threading.Tasks;
using Quaberia.Core.Attributes;
using Quaberia.Ecommerce.Bluepark.API.Model.Orders;
using Quaberia.Ecommerce.Bluepark.Model;

namespace Quaberia.Ecommerce.Bluepark.Tasks
{
	[Task("Import Order Updates")]
	[HelpLink("bluepark/import-order-updates.html")]
	public class ImportOrderUpdates : BaseBlueparkImportUpdatesTask<OrderUpdate>
	{
		public ImportOrderUpdates() : base("order_updates")
		{
			Name = "Import Order Updates";
		}

		protected override string UpdateResource => "orders";

		protected override string SearchElementName => "Number";

		protected override string SearchField => "order_number";

		protected override string SearchResource => UpdateResource;

		protected override string GetFriendlyIdentifier()
		{
			// Names the record by its order number, falling back to the external ID and then to
			// the Bluepark ID.
			if (string.IsNullOrEmpty(CurrentRecord.Number))
			{
				if (!string.IsNullOrEmpty(CurrentRecord.ExternalID))
				{
					return CurrentRecord.ExternalID;
				}
				return CurrentRecord.ID;
			}
			return CurrentRecord.Number;
		}

		protected override string GetSearchValue()
		{
			return CurrentRecord.Number;
		}
	}
}
