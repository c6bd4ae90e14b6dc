/*
 * Exports companies and can attach each company's credit record and its super user's customer
 * record. With credit export on, ListRecords first pages through every company credit into a
 * dictionary keyed by company id, then hands over to the base listing. ProcessRecord then reads
 * each company's credit from that dictionary. Customers are requested one at a time by super user
 * id and kept in a second dictionary, so a customer shared by several companies is fetched once
 * per run. Initialise empties both dictionaries, so cached data does not carry over between runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Ecommerce.MagentoV2.ApiClient;
using Quaberia.Ecommerce.MagentoV2.Objects;

namespace Quaberia.Ecommerce.MagentoV2.Tasks
{
    [Task("Export Companies", "Workflow")]
    [HelpLink("magento-v2/import-companies.html")]
    public class DownloadCompanies : BaseMagentoV2DownloadTask<Company>
    {
        [Category("Export Settings")]
        [DisplayName("Export Company Credit")]
        [Description("Optionally enable this task setting to export the credit information related to each company.")]
        public bool ExportCompanyCredit { get; set; }
        
        [Category("Export Settings")]
        [DisplayName("Export Customers")]
        [Description("Optionally export the related customer record to the record.")]
        public bool ExportCustomer { get; set; }

        public DownloadCompanies()
            : base("magento_export_companies.xml")
        {
            this.Name = "Export Companies";
        }

        protected override void Initialise()
        {
            // Existing dictionaries are cleared rather than replaced, so a rerun of the same task
            // instance starts with empty caches.
            if (this.CompanyCreditCache == null)
            {
                this.CompanyCreditCache = new Dictionary<int, CompanyCredit>();
            }
            else
            {
                this.CompanyCreditCache.Clear();
            }
            if (this.CustomerCache == null)
            {
                this.CustomerCache = new Dictionary<int, Customer>();
            }
            else
            {
                this.CustomerCache.Clear();
            }
        }

        protected override string GetResource()
        {
            return "company";
        }

        protected internal override IEnumerable<Company> ListRecords(SearchCriteria criteria, ILog log, IProgress progress)
        {
            if (ExportCompanyCredit)
            {
                // totalPages starts at 1 so the first page is requested unless the run is
                // cancelled; it is recomputed from total_count after each response.
                var totalPages = 1;
                var page = 1;

                try
                {
                    // don't need the standard filters because we want to load all company credits
                    var companyCritera = new SearchCriteria { page_size = this.PageSize };

                    while (page <= totalPages && !progress.Cancelled)
                    {
                        var request = new MagentoRestRequest
                        {
                            Resource = "companyCredits"
                        };

                        companyCritera.current_page = page;
                        request.AddSearchCriteria(companyCritera);

                        var results = this.ApiClient.Execute<ListResponse<CompanyCredit>>(request);

                        // Ceiling division by the page size: a total_count of 45 with PageSize 20
                        // gives 45 % 20 = 5, so 45 / 20 + 1 = 3 pages; 40 gives exactly 2; 0 gives
                        // 0, ending the loop after the first page.
                        totalPages = (results.Data.total_count % PageSize == 0)
                            ? results.Data.total_count / PageSize
                            : results.Data.total_count / PageSize + 1;

                        if (results?.Data?.items != null)
                        {
                            foreach (var credit in results.Data.items)
                            {
                                // Only the first credit seen for a company id is kept, and later
                                // duplicates are skipped rather than letting Add throw.
                                if (this.CompanyCreditCache.ContainsKey(credit.company_id.Value) == false)
                                {
                                    this.CompanyCreditCache.Add(credit.company_id.Value, credit);
                                }
                            }
                        }

                        page++;
                    }
                }
                catch (Exception e)
                {
                    // Any failure while loading credits becomes a warning. Credits loaded from
                    // earlier pages stay in the cache, and the company listing still runs.
                    log.Warning("There was a problem exporting the company credit information, so this data will not be included in the output: " + e.Message, e);
                }
            }

            return base.ListRecords(criteria, log, progress);
        }

        protected internal override void ProcessRecord(Company record)
        {
            if (ExportCompanyCredit)
            {

                // A company with no cached credit, including one missed because credit loading
                // stopped early, is exported without credit and logged as a warning.
                if (this.CompanyCreditCache.ContainsKey(record.id.Value) == false)
                {
                    this._log.Warning($"There was a problem retrieving the credit information for company, '{record.company_name}'.");
                }
                else
                {
                    record.credit = this.CompanyCreditCache[record.id.Value];
                }
            }

            if (ExportCustomer)
            {
                // A cache hit reuses a customer already fetched for another company with the same
                // super user.
                if (this.CustomerCache.ContainsKey(record.super_user_id.Value))
                {
                    record.customer = this.CustomerCache[record.super_user_id.Value];
                }
                else
                {
                    var request = new MagentoRestRequest
                    {
                        Resource = $"customers/{record.super_user_id}"
                    };

                    try
                    {
                        var results = this.ApiClient.Execute<Customer>(request);

                        if (results?.Data != null)
                        {
                            // The customer is stored under the id returned by the API, which is
                            // the key that later lookups by super_user_id hit.
                            this.CustomerCache[results.Data.id.Value] = record.customer = results.Data;
                        }
                        else
                        {
                            this.Parent.Log.Warning($"There was a problem retrieving the customer information for company, '{record.company_name}'.");
                        }
                    }
                    catch (Exception e)
                    {
                        // Request failures only warn, leaving this company without a customer
                        // while the export continues.
                        this.Parent.Log.Warning("There was a problem exporting the customer information, so this data will not be included in the output: " + e.Message, e);
                    }
                }
            }
        }

        private Dictionary<int, CompanyCredit> CompanyCreditCache;
        private Dictionary<int, Customer> CustomerCache;
    }
}
