/*
 * Import task for Bluepark products that creates, updates and searches through the products
 * resource. It matches existing products by the sku field against the record's SKU.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Quaberia.Core.Attributes;
using Quaberia.Ecommerce.Bluepark.API.Model.Products;

namespace Quaberia.Ecommerce.Bluepark.Tasks
{
	[Task("Import Products")]
	[HelpLink("Import Products")]
	public class ImportProducts : BaseBlueparkImportTask<Product>
	{
		public ImportProducts() : base("products")
		{
			Name = "Import Products";
		}

		protected override string CreateResource => "products";

		protected override string UpdateResource => CreateResource;
		protected override string SearchElementName => "SKU";

		protected override string SearchField => "sku";

		protected override string SearchResource => CreateResource;

		protected override string GetFriendlyIdentifier()
		{
			// Uses the SKU, falling back to the external ID and then to the Bluepark ID.
			if (string.IsNullOrEmpty(CurrentRecord.SKU))
			{
				if (!string.IsNullOrEmpty(CurrentRecord.ExternalID))
				{
					return CurrentRecord.ExternalID;
				}
				return CurrentRecord.ID;
			}
			return CurrentRecord.SKU;
		}

		protected override string GetSearchValue()
		{
			return CurrentRecord.SKU;
		}

		/// <summary>
		/// Checks apply only to new records (Exists false). Both checks run, so every reason is
		/// collected: a new product with neither SKU nor Title returns false with two messages,
		/// while an existing one passes even without them.
		/// </summary>
		protected override (bool, List<string>) PreImportProcessRecord()
		{
			var result = true;
			var invalidReasons = new List<string>();
			if (!CurrentRecord.Exists && string.IsNullOrEmpty(CurrentRecord.SKU))
			{
				result = false;
				invalidReasons.Add($"You must provide a SKU value when creating a new {GetFriendlyTypeName()}.");
			}
			if (!CurrentRecord.Exists && string.IsNullOrEmpty(CurrentRecord.Title))
			{
				result = false;
				invalidReasons.Add($"You must provide a Title value when creating a new {GetFriendlyTypeName()}.");
			}
			return (result,  invalidReasons);
		}
	}
}
