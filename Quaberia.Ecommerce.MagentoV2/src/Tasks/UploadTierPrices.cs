/*
 * Imports tier prices by POSTing to products/{sku}/group-prices/{group}/tiers/{qty}/price/{value}
 * with no body, so every value travels in the URL. The group segment comes from customer_group_id,
 * from the literal "all" for the name "all groups", or from a name looked up through
 * customerGroups/search. Lookups are cached for the run: found names go in _customerGroupIdCache
 * and missing ones in _invalidCustomerGroupNames, and Initialise recreates both. A reply whose
 * body parses as true marks success.
 */
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Web;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.MagentoV2.ApiClient;
using Quaberia.Ecommerce.MagentoV2.Objects;

namespace Quaberia.Ecommerce.MagentoV2.Tasks
{
	[Task("Import Tier Prices", "Workflow")]
	[HelpLink("magento-v2/import-tier-prices.html")]
	public class UploadTierPrices : BaseMagentoV2UpsertTask<TierPrice>
	{
		/// <summary>
		/// Maps a customer group name, exactly as given and case-sensitive as a key, to its Magento
		/// id.
		/// </summary>
		private Dictionary<string, int> _customerGroupIdCache;
		/// <summary>
		/// Holds names that a search already showed not to exist, so repeats throw without another
		/// request.
		/// </summary>
		private HashSet<string> _invalidCustomerGroupNames;

		public UploadTierPrices(): base("magento_import_tier_prices_success.xml", "magento_import_tier_prices_fail.xml")
		{
			Name = "Import Tier Prices";
		}
		protected override string RecordTypeName => "tier_price";

		protected override RestSharp.Method GetUpdateMethod()
		{
			return RestSharp.Method.Post;
		}

		protected override string GetUpdateResource(TierPrice record)
		{
			return GetResource(record);
		}

		protected override string GetCreateResource(TierPrice record)
		{
			return GetResource(record);
		}

		/// <summary>
		/// Shared by create and update. For example, sku "A B" with group id 3, qty 5 and value 9
		/// gives products/A%20B/group-prices/3/tiers/5/price/9. Any exception from the group lookup
		/// is logged against the record, and an empty string is returned.
		/// </summary>
		private string GetResource(TierPrice record)
		{
			string rtnVal = string.Empty;

			try
			{
				//first get the customer group id.
				string customerGroupId = GetCustomerGroupId(record);

				//group-prices/{customerGroupId}/tiers/{qty}/price/{value}
				rtnVal = string.Format("products/{0}/group-prices/{1}/tiers/{2}/price/{3}", Uri.EscapeDataString(record.sku), customerGroupId, record.qty, record.value);
			}
			catch (Exception ex)
			{
				LogError(record, ex, "Error");
			}

			return rtnVal;
		}

		protected override void Initialise()
		{
			base.Initialise();

			_customerGroupIdCache = new Dictionary<string, int>();

			_invalidCustomerGroupNames = new HashSet<string>();
		}

		/// <summary>
		/// Each check logs on its own, so a record with several gaps reports them all. value may be
		/// 0 but not negative.
		/// </summary>
		protected override bool PreValidateRecord(TierPrice record)
		{
			bool rtnVal = true;

			if (string.IsNullOrEmpty(record.sku))
			{
				LogError(record, "A sku must be provided for the tier price", "Pre-Validation");

				rtnVal = false;
			}

			if (record.customer_group_id == null && string.IsNullOrEmpty(record.customer_group_name))
			{
				LogError(record, "An customer_group_id or customer_group_name must be provided for the tier price", "Pre-Validation");

				rtnVal = false;
			}

			if (record.qty == null)
			{
				LogError(record, "A qty must be provided for the tier price", "Pre-Validation");

				rtnVal = false;
			}

			if (record.value != null)
			{
				if (record.value < 0)
				{
					// The message names the group by id when present, otherwise by name.
					LogError(record, "Please provide a value greater than or equal to 0 for product '" + record.sku + "' in customer group '" + (record.customer_group_id == null ? record.customer_group_name : record.customer_group_id.ToString()) + "'", "Pre-Validation");

					rtnVal = false;
				}
			}
			else
			{
				LogError(record, "A value must be provided for the tier price", "Pre-Validation");

				rtnVal = false;
			}

			return rtnVal;
		}

		/// <summary>
		/// Returns the group segment for the URL and writes a looked-up id back to
		/// record.customer_group_id. The order of checks matters: an explicit id wins, then "all
		/// groups", then the cache, then the invalid set, then a search.
		/// </summary>
		private string GetCustomerGroupId(TierPrice record)
		{
			if (record.customer_group_id != null)
			{
				return record.customer_group_id.ToString();
			}
			else if (record.customer_group_name.ToLower().Trim() == "all groups")
			{
				return "all";
			}
			else if (_customerGroupIdCache.ContainsKey(record.customer_group_name))
			{
				record.customer_group_id = _customerGroupIdCache[record.customer_group_name];

				return record.customer_group_id.ToString();
			}
			else if (_invalidCustomerGroupNames.Contains(record.customer_group_name))
			{
				throw new Exception(string.Format("The customer group '{0}' does not exist in Magento", record.customer_group_name));
			}
			else
			{
				// Filters customer groups on code equal to the given name.
				Filter groupNameParam = new Filter
				{
					Field = new QuaberiaObject(QuaberiaObjectType.StaticValue, "code"),
					Value = new QuaberiaObject(QuaberiaObjectType.StaticValue, record.customer_group_name),
					condition_type_enum = ConditionTypeEnum.Equal
				};

				SearchCriteria uniqueIdCriteria = new SearchCriteria();

				uniqueIdCriteria.filter_groups.Add(new FilterGroup()
				{
					filters = new List<Filter>
					{
						groupNameParam
					}
				});

				//get the customer group id from the customer group name
				var customerGroupRequest = new MagentoRestRequest();

				customerGroupRequest.Resource = string.Format("customerGroups/search");
				customerGroupRequest.AddSearchCriteria(uniqueIdCriteria);

				var customerGroupResponse = ApiClient.Execute<ListResponse<CustomerGroup>>(customerGroupRequest);

				if (customerGroupResponse != null && customerGroupResponse.Data != null && customerGroupResponse.Data.items != null)
				{
					// The first returned group is taken. A result with items but no id counts as
					// not found.
					if (customerGroupResponse.Data.items.Count > 0 && customerGroupResponse.Data.items[0].id != null)
					{
						record.customer_group_id = customerGroupResponse.Data.items[0].id;

						_customerGroupIdCache.Add(record.customer_group_name, record.customer_group_id.Value);
					
						return record.customer_group_id.ToString();
					}
					else
					{
						// Marked invalid so later records with this name fail without a search.
						_invalidCustomerGroupNames.Add(record.customer_group_name);
						
						throw new Exception(string.Format("The customer group '{0}' does not exist in Magento", record.customer_group_name));
					}
				}
				else
				{
					// A null response or missing item list throws without caching anything, so the
					// next record with this name searches again.
					throw new Exception(string.Format("An unexpected error occurred when trying to find the customer group '{0}' record in Magento", record.customer_group_name));
				}
			}
		}

		/// <summary>
		/// There is no body, because sku, group, qty and value are all in the resource path.
		/// </summary>
		protected override object GetRecordBody(TierPrice record)
		{
			return null;
		}

		protected override TierPrice ProcessResponse(ref TierPrice record, RestSharp.RestResponse<TierPrice> response, ref bool rtnVal, string externalId)
		{
			// Only a body that parses as the boolean "true" counts as success.
			if (response.Content != null && bool.TryParse(response.Content, out bool rslt) && rslt)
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
