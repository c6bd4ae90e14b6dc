/*
 * Imports Magento customer groups through the base upsert task. It finds an existing group by
 * exact code via customerGroups/search, or directly by id via customerGroups/{id}, and creates or
 * updates it at the customerGroups endpoints. Before a group is sent, a missing tax_class_id is
 * filled from the tax class whose class_name equals DefaultTaxClassName. That tax class is fetched
 * once and cached on the task instance for later records.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Web;
using RestSharp;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.MagentoV2.ApiClient;
using Quaberia.Ecommerce.MagentoV2.Objects;

namespace Quaberia.Ecommerce.MagentoV2.Tasks
{
    [Task("Import Customer Groups", "Workflow"), HelpLink("magento-v2/import-customer-groups.html")]
    public class UploadCustomerGroups : BaseMagentoV2UpsertTask<Group>
    {
        #region Constructor 

        public UploadCustomerGroups()
            : base("magento_import_customer_groups_success.xml", "magento_import_customer_groups_fail.xml")
        {
            this.Name = "Import Customer Groups";
            // This default name is what the class_name search matches when a record has no
            // tax_class_id.
            this.DefaultTaxClassName = new QuaberiaObject("Retail Customer");
        }

        [Category("Import Settings"), DisplayName("Default Tax Class Name"), Description("The default tax class to use where a tax class id isn't provided.")]
        public QuaberiaObject DefaultTaxClassName { get; set; }

        /// <summary>
        /// Set on first successful use and kept for the life of the task instance. Changing
        /// DefaultTaxClassName after that does not trigger a new lookup.
        /// </summary>
        private TaxClass cachedTaxClass;

        #endregion

        #region Implementation

        /// <summary>
        /// A missing code is the only case that returns false. If the tax class lookup throws, the
        /// error is logged and tax_class_id stays unset.
        /// </summary>
        protected override bool PreValidateRecord(Group record)
        {
            // We need a record code to search for the group
            bool ok = true;
            if (string.IsNullOrEmpty(record.code))
            {
                LogError(record, "A customer group code must be provided.", "Pre-Validation");
                ok = false;
            }
            // We need to provide a default tax class id
            // This is so the group can be created OK.
            // The tax class can by updated separately afterwards
            else if (record.tax_class_id == null)
            {
                try
                {
                    if (this.cachedTaxClass == null)
                    {
                        this.cachedTaxClass = GetTaxClassID();
                    }
                    // If GetTaxClassID throws or returns null, cachedTaxClass stays null, so the
                    // next record without a tax class tries the lookup again.
                    record.tax_class_id = cachedTaxClass.class_id;
                }
                catch
                {
                    LogError(record, string.Format("An unexpected error occurred when trying to get the default tax class from Magento for customer group {0}.", record.code), "Error");
                }
            }
            return ok;
        }

        protected override string RecordTypeName { get { return "customer_group"; } }

        protected override bool? HasId(Group record)
        {
            // A group counts as having an id whenever id is non-null. GetFindResource builds its
            // path from that same id.
            return record.id != null;
        }

        protected override string GetFindResource(Group record)
        {
            return "customerGroups/" + record.id.ToString();
        }

        protected override string GetSearchResource()
        {
            return "customerGroups/search";
        }

        protected override string GetCreateResource(Group record)
        {
            return "customerGroups";
        }

        protected override string GetUpdateResource(Group record)
        {
            // unique_id is URL-encoded so that any reserved characters stay inside one path
            // segment.
            return string.Format("customerGroups/{0}", HttpUtility.UrlEncode(record.unique_id));
        }

        protected internal override SearchCriteria GetSearchCriteria(Group record)
        {
            // The search uses a single filter in a single filter group, matching code exactly.
            Filter filter = new Filter
            {
                Field = new QuaberiaObject(QuaberiaObjectType.StaticValue, "code"),
                Value = new QuaberiaObject(QuaberiaObjectType.StaticValue, record.code),
                condition_type_enum = ConditionTypeEnum.Equal
            };

            SearchCriteria criteria = new SearchCriteria()
            {
                filter_groups = { new FilterGroup() { filters = new List<Filter>() { filter } } }
            };
            return criteria;
        }

        /// <summary>
        /// Searches taxClasses for an exact class_name and returns the first match. A transport
        /// exception or error message is rethrown. If there is no data and no error, it returns
        /// null.
        /// </summary>
        private TaxClass GetTaxClassID()
        {
            var filter = new Filter
            {
                Field = new QuaberiaObject(QuaberiaObjectType.StaticValue, "class_name"),
                Value = new QuaberiaObject(QuaberiaObjectType.StaticValue, (object)this.DefaultTaxClassName),
                condition_type_enum = ConditionTypeEnum.Equal
            };

            SearchCriteria criteria = new SearchCriteria();
            criteria.filter_groups.Add(new FilterGroup()
            {
                filters = new List<Filter>() { filter }
            });

            var request = new MagentoRestRequest();
            request.Resource = "taxClasses/search";
            request.AddSearchCriteria(criteria);
            request.Method = Method.Get;
            var response = this.ApiClient.Execute<ListResponse<TaxClass>>(request);
            if (response != null && response.Data != null)
            {
                // Only the first item is used. If several classes share the name, the first one
                // returned is the one applied.
                return response.Data.items[0];
            }
            if (response.ErrorException != null)
            {
                throw response.ErrorException;
            }
            if (!string.IsNullOrEmpty(response.ErrorMessage))
            {
                throw new Exception(response.ErrorMessage);
            }
            return null;
        }


        /// <summary>
        /// Customer group updates use PUT against customerGroups/{unique_id}.
        /// </summary>
        protected override Method GetUpdateMethod()
        {
            return Method.Put;
        }

        #endregion
    }
}
