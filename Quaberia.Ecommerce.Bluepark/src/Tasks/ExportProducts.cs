/*
 * Export task for Bluepark products. It adds optional filters to the base task's query parameters:
 * a comma-separated SKU list and separate active and discontinued flags. Each record is named by
 * its SKU through GetFriendlyIdentifier.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Bluepark.API.Model.Products;
using Quaberia.Ecommerce.Bluepark.Enums;

namespace Quaberia.Ecommerce.Bluepark.Tasks
{
	[Task("Export Products")]
	[HelpLink("bluepark/export-products.html")]
	public class ExportProducts : BaseBlueparkExportModifiedTask<Product>
	{

		[Category("Bluepark Settings")]
		[DisplayName("Active")]
		[Description("You can optionally set the value to true to only return records marked as active in Bluepark. Alternatively, set the value to false to only return inactive records.")]
		public Nullable<Boolean> Active { get; set; }

		[Category("Bluepark Settings")]
		[DisplayName("Discontinued")]
		[Description("You can optionally set the value to false to only return records that have not been discontinued in Bluepark. Alternatively, set the value to true to only return discontinued records")]
		public Nullable<Boolean> Discontinued { get; set; }

		[Category("Bluepark Settings")]
		[DisplayName("SKUs")]
		[Description("You can optionally specify one or several SKU to filter the export from Bluepark. Please note, if you are specifying more than one SKU, then comma separate the values (e.g, PROD1, PROD2 etc.).")]
		public QuaberiaObject SKUs { get; set; } = new QuaberiaObject(QuaberiaObjectType.StaticValue);

		public ExportProducts() : base("products")
		{
			Name = "Export Products";
		}

		protected override string Resource => "products";

		protected override string GetFriendlyIdentifier()
		{
			return CurrentRecord.SKU;
		}

		/// <summary>
		/// Dictionary.Add throws on any key the base method already added.
		/// </summary>
		protected override Dictionary<string, string> GetQueryParameters()
		{
			var queryParameters = base.GetQueryParameters();
			var isValidIDs = GetIDListFromQuaberiaObject(SKUs);
			// The tuple holds a validity flag, the values and a message. SKUs PROD1 and PROD2
			// become skus=PROD1,PROD2. Invalid input only logs a warning and adds no skus filter.
			if (isValidIDs.Item1 && isValidIDs.Item2.Any())
			{
				queryParameters.Add("skus", string.Join(",", isValidIDs.Item2));
			}
			else if (!string.IsNullOrEmpty(isValidIDs.Item3))
			{
				Parent.Log.Warning(isValidIDs.Item3);
			}
			// Each flag is sent only when set. bool.ToString gives True or False, which is lowered
			// to true or false for the query.
			if (Active.HasValue)
			{
				queryParameters.Add("active", Active.Value.ToString().ToLower());
			}
			if (Discontinued.HasValue)
			{
				queryParameters.Add("discontinued", Discontinued.Value.ToString().ToLower());
			}

			return queryParameters;
		}
	}
}
