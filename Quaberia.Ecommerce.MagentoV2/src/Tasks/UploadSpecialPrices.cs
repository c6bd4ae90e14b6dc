/*
 * Imports special prices. Each record's sku is confirmed with a GET on products/{sku}, and its
 * price_from and price_to strings are rewritten as "yyyy-MM-dd HH:mm:ss". The record is then sent,
 * wrapped in a one-element prices array, to products/special-price by POST for both create and
 * update. Only an empty JSON array in the reply counts as success.
 */
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Globalization;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.MagentoV2.ApiClient;
using Quaberia.Ecommerce.MagentoV2.Objects;

namespace Quaberia.Ecommerce.MagentoV2.Tasks
{
	[Task("Import Special Prices", "Workflow")]
	[HelpLink("magento-v2/import-special-prices.html")]
	public class UploadSpecialPrices : BaseMagentoV2UpsertTask<SpecialPrice>
	{
		public UploadSpecialPrices(): base("magento_import_special_prices_success.xml", "magento_import_special_prices_fail.xml")
		{
			Name = "Import Special Prices";
		}

		protected override string RecordTypeName => "special_price";

		protected override string GetCreateResource(SpecialPrice record)
		{
			return "products/special-price";
		}

		protected override RestSharp.Method GetUpdateMethod()
		{
			return RestSharp.Method.Post;
		}

		protected override string GetUpdateResource(SpecialPrice record)
		{
			return "products/special-price";
		}

		/// <summary>
		/// Every check runs and logs, so one record can report several problems. A missing sku
		/// skips the product lookup.
		/// </summary>
		protected override bool PreValidateRecord(SpecialPrice record)
		{
			bool rtnVal = true;

			if (string.IsNullOrEmpty(record.sku))
			{
				LogError(record, "A sku must be provided for the special price.", "Pre-Validation");

				rtnVal = false;
			}
			else
			{
				MagentoRestRequest request = new MagentoRestRequest();
				request.Resource = "products/" + record.sku;

				// A null response or null Data is treated as an unknown sku.
				var response = ApiClient.Execute<Product>(request);

				if(response != null && response.Data != null)
				{
					_log.Debug(string.Format("Setting special price for product id '{0}' / sku '{1}' to '{2}'.",
						response.Data.id,
						record.sku,
						record.price), 
						LogLevelEnum.Task);
				}
				else
				{
					LogError(record, "The sku could not be found in Magento v2.", "Pre-Validation");

					rtnVal = false;
				}
			}
			
			if (!string.IsNullOrEmpty(record.price_from))
			{
				// TryParse reads the text in the current culture. A parsed value is rewritten in
				// invariant culture with a 24-hour clock, while an empty or missing date is left
				// as is.
				if (DateTime.TryParse(record.price_from, out DateTime result))
				{
					record.price_from = result.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
				}
				else
				{
					LogError(record, "The price could not be updated because the price_from date (" + record.price_from + ") could not be parsed.", "Error");

					rtnVal = false;
				}
			}

			if (!string.IsNullOrEmpty(record.price_to))
			{
				if (DateTime.TryParse(record.price_to, out DateTime result))
				{
					record.price_to = result.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
				}
				else
				{
					LogError(record, "The price could not be updated because the price_to date (" + record.price_to + ") could not be parsed.", "Error");

					rtnVal = false;
				}
			}

			return rtnVal;
		}

		/// <summary>
		/// Wraps the single record in SpecialPriceInfo.prices, so each request carries exactly one
		/// price.
		/// </summary>
		protected override object GetRecordBody(SpecialPrice record)
		{
			SpecialPriceInfo rtnVal = new SpecialPriceInfo();

			rtnVal.prices = new SpecialPrice[] { record };

			return rtnVal;
		}

		/// <summary>
		/// Serialises the body without Json.NET type metadata.
		/// </summary>
		protected override TypeNameHandling GetTypeNameHandling()
		{
			return TypeNameHandling.None;
		}

		protected override SpecialPrice ProcessResponse(ref SpecialPrice record, RestSharp.RestResponse<SpecialPrice> response, ref bool rtnVal, string externalId)
		{
			// Any other content, including null, goes to ParseErrorResponse and fails the record.
			if (response.Content != null && response.Content.Equals("[]"))
			{
				//success
				rtnVal = true;

				Core.RunTime.Truth.InsertRecord(record, record.unique_id.ToString(), record.external_id, this.Parent.Id);
			}
			else
			{
				LogError(record, ApiClient.ParseErrorResponse(response), "Error");

				rtnVal = false;
			}

			return record;
		}
	}
}
