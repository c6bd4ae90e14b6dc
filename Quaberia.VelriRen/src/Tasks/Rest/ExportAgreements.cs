/*
 * Exports agreements through the shared REST export base, with an optional filter on custom field
 * values, and then handles the many records each agreement points to. The user's conditions are
 * added to the request parameters, and ProcessRelatedRecords then works through the references in
 * a fixed order. Agreement-level fields come first, then agreement additions, which are fetched
 * with one request per agreement, and last the references of each agreement's attached company
 * record. The names passed along form paths such as "company/territory" or
 * "agreementAdditions/agreementAddition/product" that show where each reference sits relative to
 * the agreement.
 */
using System.ComponentModel;
using System.Linq;
using System.Collections.Generic;

using Quaberia.VelriRen.RestApiClient;
using Quaberia.VelriRen.Objects.Rest;
using Quaberia.VelriRen.Objects.Rest.References;
using Quaberia.Core.Attributes;
using Condition = Quaberia.VelriRen.RestApiClient.Condition;

namespace Quaberia.VelriRen.Tasks.Rest
{
    [Task("Export Agreements", "Workflow")]
    [HelpLink("velriren/export-agreements.html")]
    public class ExportAgreements : BaseVelriRenRestExport<Agreement>
    {
        #region Parameters

        /// <summary>
        /// ListConverter lets this list of conditions be edited as a task setting.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Custom Field Conditions")]
        [Description("Filters the results returned by that API, based on the value of one or more custom fields.")]
        [TypeConverter(typeof(Core.TypeConverters.ListConverter<Condition>))]
        public List<Condition> CustomFieldConditions { get; set; }

        #endregion

        #region Constructors

        public ExportAgreements()
        {
            Name = "Export Agreements";

            // Starts as an empty list so the AddRange in PopulateRequestParameters has a list to
            // copy even when no conditions are configured.
            CustomFieldConditions = new List<Condition>();
        }

        #endregion

        #region Overrides

        protected override void PopulateRequestParameters(RequestParameters parameters)
        {
            // Appends to whatever conditions the parameters already hold rather than replacing
            // them.
            parameters.CustomFieldConditions.AddRange(CustomFieldConditions);
        }

        /// <summary>
        /// The order matters in one place: the company block at the end reads the record attached
        /// to each agreement's company reference, so it follows the agreement-level company step.
        /// </summary>
        protected override void ProcessRelatedRecords(IEnumerable<Agreement> records)
        {
            // Agreement's type
            ProcessRelatedRecords<AgreementTypeReference, AgreementType>(records, "type", r => r.type);

            // Agreement's company
            ProcessRelatedRecords<CompanyReference, Company>(records, "company", r => r.company);
            ProcessRelatedRecords<ContactReference, Contact>(records, "contact", r => r.contact);
            // Sites belong to a company, so alongside the site reference this passes the
            // agreement's company id as the owner; the billing site below does the same with the
            // bill-to company.
            ProcessChildRecords<SiteReference, CompanySite>(records, "site", r => r.site, r => r.company.id);

            // Agreement's subcontract company
            ProcessRelatedRecords<CompanyReference, Company>(records, "subContractCompany", r => r.subContractCompany);
            // Subcontract company and contact reuse the Company and Contact types under their own
            // reference names, so they are handled apart from the main company and contact.
            ProcessRelatedRecords<ContactReference, Contact>(records, "subContractContact", r => r.subContractContact);

            // Agreement's parent agreement
            ProcessRelatedRecords<AgreementReference, Agreement>(records, "parentAgreement", r => r.parentAgreement);

            // Agreement's location and department
            ProcessRelatedRecords<SystemLocationReference, SystemLocation>(records, "location", r => r.location);
            // Location and department map to the system-level location and department record
            // types.
            ProcessRelatedRecords<SystemDepartmentReference, SystemDepartment>(records, "department", r => r.department);

            // Agreement's SLA
            ProcessRelatedRecords<SlaReference, Sla>(records, "sla", r => r.sla);

            // Agreement's billing schedule
            ProcessRelatedRecords<BillingCycleReference, BillingCycle>(records, "billingCycle", r => r.billingCycle);
            ProcessRelatedRecords<BillingTermsReference, BillingTerms>(records, "billingTerms", r => r.billingTerms);

            // Agreement's billing contact information
            ProcessRelatedRecords<CompanyReference, Company>(records, "billToCompany", r => r.billToCompany);
            ProcessRelatedRecords<ContactReference, Contact>(records, "billToContact", r => r.billToContact);
            // The null-conditional operator gives a null owner id when the agreement has no
            // bill-to company.
            ProcessChildRecords<SiteReference, CompanySite>(records, "billToSite", r => r.billToSite, r => r.billToCompany?.id);

            // Agreement's tax code
            ProcessRelatedRecords<TaxCodeReference, TaxCode>(records, "taxCode", r => r.taxCode);

            // Agreement's work role and work type
            ProcessRelatedRecords<WorkRoleReference, WorkRole>(records, "workRole", r => r.workRole);
            // Same work role and work type pairing that the agreement type export uses, here read
            // from the agreement itself.
            ProcessRelatedRecords<WorkTypeReference, WorkType>(records, "workType", r => r.workType);

            // Agreement's invoice template
            ProcessRelatedRecords<InvoiceTemplateReference, InvoiceTemplate>(records, "invoiceTemplate", r => r.invoiceTemplate);

            // Agreement's currency
            ProcessRelatedRecords<CurrencyReference, Currency>(records, "currency", r => r.currency);

            // Agreement Addition
            if (ReferencesToFetch.Contains("agreementAdditions"))
            {
                // Only runs when "agreementAdditions" is among the requested references, and then
                // issues one Get per agreement. For example, 50 agreements make 50 calls, and each
                // call's Data is stored on that agreement.
                foreach (var agreement in records)
                {
                    agreement.AgreementAdditions = Client.Get<AgreementAddition>(Client.GetResource(typeof(AgreementAddition), agreement.id)).Data;
                }

                // SelectMany is deferred, so the flattened additions are read only when the
                // product step enumerates them, after the loop above has filled every agreement.
                var agreementAdditions = records.SelectMany(t => t.AgreementAdditions);

                if (agreementAdditions != null)
                {
                    // The three-type-argument overload takes the addition as the source element,
                    // so each addition's product reference is handled under the nested path name.
                    ProcessRelatedRecords<AgreementAddition, CatalogItemReference, CatalogItem>(agreementAdditions, "agreementAdditions/agreementAddition/product", t => t.product);
                }
            }

            // Companies referenced by the agreements
            var companies = records.Where(r => r?.company?.record != null).Select(r => r.company.record);

            // Only agreements whose company reference already carries a record contribute, and
            // Where and Select do not remove duplicates, so a company shared by two agreements
            // appears twice.
            if (companies != null)
            {
                // Company's territory
                ProcessRelatedRecords<Company, SystemLocationReference, SystemLocation>(companies, "company/territory", c => c.territory);

                // Company's status
                ProcessRelatedRecords<Company, CompanyStatusReference, CompanyStatus>(companies, "company/status", c => c.status);

                // Company's type
                ProcessRelatedRecords<Company, CompanyTypeReference, CompanyType>(companies, "company/type", c => c.type);

                // Company's default contact
                ProcessRelatedRecords<Company, ContactReference, Contact>(companies, "company/defaultContact", c => c.defaultContact);

                // Company's parent company
                ProcessRelatedRecords<Company, CompanyReference, Company>(companies, "company/parentCompany", c => c.parentCompany);

                // Company's ownership type
                ProcessRelatedRecords<Company, OwnershipTypeReference, OwnershipType>(companies, "company/ownershipType", c => c.ownershipType);

                // Company's time zone
                ProcessRelatedRecords<Company, TimeZoneReference, TimeZone>(companies, "company/timeZone", c => c.timeZone);

                // Company's tax code
                ProcessRelatedRecords<Company, TaxCodeReference, TaxCode>(companies, "company/taxCode", c => c.taxCode);

                // Company's billing schedule and invoice template
                ProcessRelatedRecords<Company, BillingTermsReference, BillingTerms>(companies, "company/billingTerms", c => c.billingTerms);
                // Each company-level call reads the reference from the Company record rather than
                // from the agreement.
                ProcessRelatedRecords<Company, InvoiceTemplateReference, InvoiceTemplate>(companies, "company/invoiceTemplate", c => c.invoiceTemplate);

                // Company's Entity Type
                ProcessRelatedRecords<Company, EntityTypeReference, EntityType>(companies, "company/companyEntityType", c => c.companyEntityType);

                // Company's billing overrides
                ProcessRelatedRecords<Company, CompanyReference, Company>(companies, "company/billToCompany", c => c.billToCompany);
                // For company sites the owner id is the company's own id, unlike the
                // agreement-level sites, which take it from the agreement's company or bill-to
                // company.
                ProcessChildRecords<Company, SiteReference, CompanySite>(companies, "company/billingSite", c => c.billingSite, c => c.id);
                ProcessRelatedRecords<Company, ContactReference, Contact>(companies, "company/billingContact", c => c.billingContact);
                // The reference type BillingDeliveryReference pairs with the record type
                // DeliveryMethod; the two names differ.
                ProcessRelatedRecords<Company, BillingDeliveryReference, DeliveryMethod>(companies, "company/invoiceDeliveryMethod", c => c.invoiceDeliveryMethod);

                // Company's currency
                ProcessRelatedRecords<Company, CurrencyReference, Currency>(companies, "company/currency", c => c.currency);

                // Company's manager
                ProcessRelatedRecords<Company, MemberReference, Member>(companies, "company/territoryManager", c => c.territoryManager);

                // Company's location
                ProcessChildRecords<Company, SiteReference, CompanySite>(companies, "company/site", c => c.site, c => c.id);
            }
        }

        #endregion
    }
}
