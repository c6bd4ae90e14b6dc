/*
 * Defines a workflow task that exports companies through the REST client, adding company-specific
 * filters and reference lookups to the shared export base. The two condition lists set on the task
 * are copied into each request's parameters. After records come back, each reference key listed in
 * ReferencesToFetch triggers further calls that fill in related objects on the companies. Upgrade
 * moves condition settings saved by older versions onto the task's own properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using Quaberia.VelriRen.Objects.Rest;
using Quaberia.VelriRen.Objects.Rest.References;
using Quaberia.VelriRen.RestApiClient;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using Quaberia.Core.TypeConverters;
using TaskAttribute = Quaberia.Core.Attributes.TaskAttribute;

namespace Quaberia.VelriRen.Tasks.Rest
{
    [Task("Export Companies", "Workflow")]
    [HelpLink("velriren/export-companies.html")]
    public class ExportCompanies : BaseVelriRenRestExport<Company>
    {
        /// <summary>
        /// Appended to the request's child conditions in PopulateRequestParameters, separately from
        /// the base Conditions list.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Child Conditions")]
        [Description("Filters the results returned by that API, based on the value of one or more fields listed within an array.")]
        [TypeConverter(typeof(ListConverter<Condition>))]
        public List<Condition> ChildConditions
        {
            get;
            set;
        }

        [Category("Export Settings")]
        [DisplayName("Custom Field Conditions")]
        [Description("Filters the results returned by that API, based on the value of one or more custom fields.")]
        [TypeConverter(typeof(ListConverter<Condition>))]
        public List<Condition> CustomFieldConditions
        {
            get;
            set;
        }
        
        /// <summary>
        /// Both lists start empty so PopulateRequestParameters can call AddRange without a null
        /// list when nothing was configured.
        /// </summary>
        public ExportCompanies()
        {
            Name = "Export Companies";
            
            ChildConditions = new List<Condition>();
            CustomFieldConditions = new List<Condition>();
        }

        /// <summary>
        /// AddRange appends rather than replaces, so entries the parameters already hold are kept.
        /// </summary>
        protected override void PopulateRequestParameters(RequestParameters parameters)
        {
            parameters.ChildConditions.AddRange(ChildConditions);
            parameters.CustomFieldConditions.AddRange(CustomFieldConditions);
        }

        protected override void ProcessRelatedRecords(IEnumerable<Company> records)
        {
            // Types come from a separate association resource, so each company costs one extra
            // request. For a company with id 42 the query is company/id Equals 42, and every
            // returned association contributes its type to record.types.
            if (ReferencesToFetch.Contains("types"))
            {
                foreach (var record in records)
                {
                    var parameters = new RequestParameters
                    {
                        Conditions = { new Condition { Field = "company/id", Comparison = ComparisonEnum.Equals, Value = record.id } }
                    };

                    var types = Client.Get<CompanyTypeAssociation>(parameters);
                    record.types = types.Data.Select(t => t.type).ToList();
                }
            }

            // Each call pairs a reference key with a selector for the company property that holds
            // that reference, so supporting another reference means adding one line with the
            // matching key and types.
            ProcessRelatedRecords<SystemLocationReference, SystemLocation>(records, "territory", r => r.territory);
            ProcessRelatedRecords<CompanyStatusReference, CompanyStatus>(records, "status", r => r.status);
            ProcessRelatedRecords<CompanyTypeReference, CompanyType>(records, "type", r => r.type);
            ProcessRelatedRecords<ContactReference, Contact>(records, "defaultContact", r => r.defaultContact);
            ProcessRelatedRecords<CompanyReference, Company>(records, "parentCompany", r => r.parentCompany);
            ProcessRelatedRecords<OwnershipTypeReference, OwnershipType>(records, "ownershipType", r => r.ownershipType);
            ProcessRelatedRecords<TimeZoneReference, Objects.Rest.TimeZone>(records, "timeZone", r => r.timeZone);
            ProcessRelatedRecords<TaxCodeReference, TaxCode>(records, "taxCode", r => r.taxCode);
            ProcessRelatedRecords<BillingTermsReference, BillingTerms>(records, "billingTerms", r => r.billingTerms);
            ProcessRelatedRecords<InvoiceTemplateReference, InvoiceTemplate>(records, "invoiceTemplate", r => r.invoiceTemplate);
            ProcessRelatedRecords<EntityTypeReference, EntityType>(records, "companyEntityType", r => r.companyEntityType);
            ProcessRelatedRecords<CompanyReference, Company>(records, "billToCompany", r => r.billToCompany);
            // Sites go through ProcessChildRecords, which takes an extra selector that reads the
            // site reference's id.
            ProcessChildRecords<SiteReference, CompanySite>(records, "billingSite", r => r.billingSite, r => r.id);
            ProcessRelatedRecords<ContactReference, Contact>(records, "billingContact", r => r.billingContact);
            ProcessRelatedRecords<BillingDeliveryReference, DeliveryMethod>(records, "invoiceDeliveryMethod", r => r.invoiceDeliveryMethod);
            ProcessRelatedRecords<CurrencyReference, Currency>(records, "currency", r => r.currency);
            ProcessRelatedRecords<MemberReference, Member>(records, "territoryManager", r => r.territoryManager);
            ProcessChildRecords<SiteReference, CompanySite>(records, "site", r => r.site, r => r.id);
            
            if (ReferencesToFetch.Contains("companyFinance"))
            {
                // The resource path is resolved once from the CompanyFinance type. Each company's
                // finance is then read on its own at that path followed by its id, so this also
                // costs one request per record.
                var companyFinanceResource = Client.GetResource(typeof(CompanyFinance));

                foreach (var record in records)
                {
                    record.companyFinance = Client.GetSingle<CompanyFinance>($"{companyFinanceResource}/{record.id}").Data;
                }
            }
        }

        /// <summary>
        /// Brings task settings saved with an older serialized version up to the current layout.
        /// </summary>
        public override void Upgrade(Version serializedVersion)
        {
            var firstUpgradeVersion = new Version("2.22.4");

            if (ShouldUpgrade(serializedVersion, firstUpgradeVersion))
            {
                // When ShouldUpgrade reports that the saved version needs the 2.22.4 step, the
                // three condition lists taken from WhereSettings replace the task's current lists.
                Conditions = WhereSettings.Conditions;
                ChildConditions = WhereSettings.ChildConditions;
                CustomFieldConditions = WhereSettings.CustomFieldConditions;

                serializedVersion = firstUpgradeVersion;
            }
        }
    }
}
