/*
 * Imports product stock levels. Each record is checked for a product reference and a stock value,
 * matched to a product Id by product code when no Id is given, then sent as a PUT to that
 * product's stock endpoint. MatchRecord writes the Id it finds back onto the record's product, and
 * UploadRecord puts the submitted product back onto the response.
 */
using System;
using Quaberia.Core.Attributes;
using Quaberia.Ecommerce.Ekm.Objects;

namespace Quaberia.Ecommerce.Ekm.Tasks
{
	[Task("Import Stock Levels", "Workflow")]
	[HelpLink("ekm/import-stock-levels.html")]
	public class ImportStockLevels : EkmImportBase<ProductStock>
	{
		public ImportStockLevels() : base("stock_levels")
		{
			Name = "Import Stock Levels";
		}

		protected override string GetResource()
		{
			return "products";
		}

		/// <summary>
		/// Both checks always run, so every problem with a record is logged, not only the first
		/// one.
		/// </summary>
		protected override bool PreValidateRecord(ProductStock record)
		{
			var isValid = true;

			if (record.Product == null || (!record.Product.Id.HasValue && string.IsNullOrEmpty(record.Product.ProductCode)))
			{
				LogError(record, "The Id or ProductCode of the product to update must be provided.");
				isValid = false;
			}

			if (!record.Stock.HasValue && !record.TotalProductStock.HasValue)
			{
				LogError(record, "The Stock or TotalProductStock value must be provided.");
				isValid = false;
			}

			return isValid;
		}

		protected override long? MatchRecord(ProductStock record)
		{
			if (!record.Product.Id.HasValue)
			{
				var criteria = $"product_code eq '{record.Product.ProductCode}'";
				var existingRecord = Search<Product>(GetResource(), criteria, out var existing);
				if (existingRecord.HasValue)
				{
					record.Product.Id = existingRecord;
					return existingRecord;
				}
				
				throw new Exception($"No matching product was found where {criteria}");
			}
			return record.Product.Id;
		}

		protected override ProductStock UploadRecord(ProductStock record)
		{
			var originalProduct = record.Product;
			var result = Client.Put<ProductStock, ProductStock>($"{GetResource()}/{record.Id}/stock", record);
			// The response's Product is replaced with the submitted one, which keeps any Id that
			// MatchRecord set.
			result.Product = originalProduct;
			return result;
		}
	}
}
