/*
 * Exports invoice records through the REST client and then fills in the records they refer to.
 * After the invoices are retrieved, ProcessRelatedRecords can fetch each invoice's item lines with
 * a separate query filtered on the invoice id, and then resolves the items' own references. It
 * next resolves invoice-level references such as status, companies, sites, terms, tax code,
 * currency and project. Invoices applied to an agreement get an agreement reference built from
 * applyToId, and that agreement's additions are loaded only after the agreements themselves are
 * resolved. Upgrade migrates saved settings step by step.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Quaberia.VelriRen.Objects.Rest.References;
using Quaberia.VelriRen.RestApiClient;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using Quaberia.Core.TypeConverters;
using BillingStatus = Quaberia.VelriRen.Objects.Rest.BillingStatus;
using BillingStatusReference = Quaberia.VelriRen.Objects.Rest.References.BillingStatusReference;
using CatalogItem = Quaberia.VelriRen.Objects.Rest.CatalogItem;
using CatalogItemReference = Quaberia.VelriRen.Objects.Rest.References.CatalogItemReference;
using Company = Quaberia.VelriRen.Objects.Rest.Company;
using CompanyReference = Quaberia.VelriRen.Objects.Rest.References.CompanyReference;
using CompanySite = Quaberia.VelriRen.Objects.Rest.CompanySite;
using Condition = Quaberia.VelriRen.RestApiClient.Condition;
using Currency = Quaberia.VelriRen.Objects.Rest.References.Currency;
using CurrencyReference = Quaberia.VelriRen.Objects.Rest.References.CurrencyReference;
using EntityType = Quaberia.VelriRen.Objects.Rest.EntityType;
using EntityTypeReference = Quaberia.VelriRen.Objects.Rest.References.EntityTypeReference;
using Invoice = Quaberia.VelriRen.Objects.Rest.Invoice;
using Product = Quaberia.VelriRen.Objects.Rest.Product;
using Project = Quaberia.VelriRen.Objects.Rest.Project;
using ProjectReference = Quaberia.VelriRen.Objects.Rest.References.ProjectReference;
using Sla = Quaberia.VelriRen.Objects.Rest.Sla;
using SlaReference = Quaberia.VelriRen.Objects.Rest.References.SlaReference;
using TaxCode = Quaberia.VelriRen.Objects.Rest.TaxCode;
using TaxCodeReference = Quaberia.VelriRen.Objects.Rest.References.TaxCodeReference;
using BillingTerms = Quaberia.VelriRen.Objects.Rest.BillingTerms;
using Agreement = Quaberia.VelriRen.Objects.Rest.Agreement;
using AgreementAddition = Quaberia.VelriRen.Objects.Rest.AgreementAddition;
using AgreementReference = Quaberia.VelriRen.Objects.Rest.References.AgreementReference;
namespace Quaberia.VelriRen.Tasks.Rest
{
    [Task("Export Invoices", "Workflow")]
    [HelpLink("velriren/export-invoices.html")]
    public class ExportInvoices : BaseVelriRenRestExport<Invoice>
    {
        /// <summary>
        /// Hidden from the property grid; only Upgrade reads it, turning a true value into an
        /// "invoiceItems" entry in ReferencesToFetch.
        /// </summary>
        [Browsable(false)]
        public bool ExportItemLines { get; set; }

        [Category("Export Settings")]
        [DisplayName("Custom Field Conditions")]
        [Description("Filters the results returned by that API, based on the value of one or more custom fields.")]
        [TypeConverter(typeof(ListConverter<Condition>))]
        public List<Condition> CustomFieldConditions { get; set; }

        public ExportInvoices()
        {
            Name = "Export Invoices";
            // Starts as an empty list, so a new task adds no custom field filters; Upgrade may
            // later replace it with the list held in WhereSettings.
            CustomFieldConditions = new List<Condition>();
        }

        protected override void PopulateRequestParameters(RequestParameters parameters)
        {
            parameters.CustomFieldConditions.AddRange(CustomFieldConditions);
        }

        protected override void ProcessRelatedRecords(IEnumerable<Invoice> records)
        {
            // Item lines are loaded only when "invoiceItems" is requested, and each invoice costs
            // its own Get: ten invoices mean ten item queries, each followed by five reference
            // lookups.
            if (ReferencesToFetch.Contains("invoiceItems"))
            {
                foreach (var record in records)
                {
                    var parameters = new RequestParameters
                    {
                        Conditions =
                        {
                            new Condition
                            {
                                Comparison = Objects.Rest.ComparisonEnum.Equals,
                                LogicOperator = Objects.Rest.LogicOperatorEnum.And,
                                Field = "invoice/id",
                                Value = record.id
                            }
                        }
                    };

                    // GetResource is given a null id, so the query targets the product collection
                    // as a whole and is narrowed only by the invoice/id condition.
                    record.invoiceItems = Client.Get<Product>(Client.GetResource(typeof(Product), null), parameters).Data;
                    // Item-level references use the "invoiceItem/" prefix, which keeps them apart
                    // from invoice-level names used below, such as "project".
                    ProcessRelatedRecords<Product, CatalogItemReference, CatalogItem>(record.invoiceItems, "invoiceItem/catalogItem", r => r.catalogItem);
                    ProcessRelatedRecords<Product, CompanyReference, Company>(record.invoiceItems, "invoiceItem/vendor", r => r.vendor);
                    ProcessRelatedRecords<Product, SlaReference, Sla>(record.invoiceItems, "invoiceItem/sla", r => r.sla);
                    ProcessRelatedRecords<Product, EntityTypeReference, EntityType>(record.invoiceItems, "invoiceItem/entityType", r => r.entityType);
                    ProcessRelatedRecords<Product, ProjectReference, Project>(record.invoiceItems, "invoiceItem/project", r => r.project);
                }
            }

            ProcessRelatedRecords<BillingStatusReference, BillingStatus>(records, "status", r => r.status);
            ProcessRelatedRecords<CompanyReference, Company>(records, "company", r => r.company);
            ProcessRelatedRecords<CompanyReference, Company>(records, "billToCompany", r => r.billToCompany);
            ProcessRelatedRecords<CompanyReference, Company>(records, "shipToCompany", r => r.shipToCompany);
            // Sites are resolved as children of a company: the billing site takes its parent id
            // from the bill-to company reference, and the shipping site takes it from the ship-to
            // company.
            ProcessChildRecords<SiteReference, CompanySite>(records, "billingSite", r => r.billingSite, r => r.billToCompany.id);
            ProcessChildRecords<SiteReference, CompanySite>(records, "shippingSite", r => r.shippingSite, r => r.shipToCompany.id);

            ProcessRelatedRecords<BillingTermsReference, BillingTerms>(records, "billingTerms", r => r.billingTerms);
            ProcessRelatedRecords<TaxCodeReference, TaxCode>(records, "taxCode", r => r.taxCode);
            ProcessRelatedRecords<CurrencyReference, Currency>(records, "currency", r => r.currency);
            ProcessRelatedRecords<ProjectReference, Project>(records, "project", t => t.project);

            // This is a lazy query that is enumerated again by the loop, the lookup and the
            // additions step. It works because the loop sets the reference on the invoice objects
            // themselves. An invoice with applyToType "Agreement" and applyToId 42 passes the
            // filter and gets an agreement reference with id 42.
            var agreements = records.Where(t => t?.applyToType == "Agreement" && t.applyToId.HasValue);
            foreach (var agreement in agreements)
            {
                agreement.agreement = new AgreementReference
                {
                    id = agreement.applyToId
                };
            }
            ProcessRelatedRecords<Invoice, AgreementReference, Agreement>(agreements, "agreement", r => r?.agreement);

            // Needs the agreement records loaded just above, because additions are read from each
            // agreement's id; an agreement that was not asked for or not found has no record and is
            // skipped.
            if (ReferencesToFetch.Contains("agreement/agreementAdditions"))
            {
                // Also lazy; SelectMany below enumerates it again after the loop has set
                // AgreementAdditions on each agreement record.
                var agreement = agreements.Select(t => t?.agreement?.record).Where(t => t != null);
                foreach(var item in agreement)
                {
                    // One request per agreement, with the agreement's id passed to GetResource to
                    // address its additions.
                    item.AgreementAdditions = Client.Get<AgreementAddition>(Client.GetResource(typeof(AgreementAddition), item.id), null).Data;
                }

                var addition = agreement.SelectMany(t => t.AgreementAdditions);
                if (addition != null)
                {
                    ProcessRelatedRecords<AgreementAddition, CatalogItemReference, CatalogItem>(addition, "agreementAddition/product", t => t.product);
                }
            }
        }

        public override void Upgrade(Version serializedVersion)
        {
            // A step runs when ShouldUpgrade reports the saved version is behind its target. It
            // then advances serializedVersion, so the next step is judged against the version the
            // previous step produced.
            var versionString = "2.22.4";
            var targetVersion = new Version(versionString);
            if (ShouldUpgrade(serializedVersion, targetVersion))
            {
                // Conditions
                Conditions = WhereSettings.Conditions;
                // Filters held in WhereSettings move onto the task's own Conditions and
                // CustomFieldConditions properties.
                CustomFieldConditions = WhereSettings.CustomFieldConditions;

                serializedVersion = targetVersion;
            }

            versionString = "2.24.0";
            targetVersion = new Version(versionString);
            if (ShouldUpgrade(serializedVersion, targetVersion))
            {
                // The hidden ExportItemLines flag becomes an "invoiceItems" entry in
                // ReferencesToFetch; the Contains check stops the entry from being added twice.
                if (ExportItemLines && !ReferencesToFetch.Contains("invoiceItems"))
                {
                    ReferencesToFetch.Add("invoiceItems");
                }

                serializedVersion = targetVersion;
            }
        }
    }
}
