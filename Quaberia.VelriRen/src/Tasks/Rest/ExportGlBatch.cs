/*
 * Builds and sends an accounting export request, then enriches the returned batch with local
 * records and expands its references for later workflow steps. SendRequest reads the task's
 * configured values, turns them into an ExportAccountingBatchRequest and posts it, either to the
 * default batch resource or to a re-export path. It then fills gaps in the result by matching
 * invoice, procurement and expense transactions against separately fetched unposted records, and
 * adds synthetic expense bill entries for unmatched unposted expenses. ProcessRelatedRecords runs
 * afterwards on that same response; many of its calls read records that an earlier call in the
 * sequence can attach, so their order matters.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Quaberia.VelriRen.Objects.Rest;
using Quaberia.VelriRen.Objects.Rest.References;
using Quaberia.VelriRen.RestApiClient;
using Quaberia.Core.Extensions;
using Quaberia.Core.Objects;

namespace Quaberia.VelriRen.Tasks.Rest
{
    /// <summary>
    /// Workflow task that exports one accounting batch; the base class is given the result type
    /// GLExport and calls SendRequest and then ProcessRelatedRecords on the object it returns.
    /// </summary>
    [Serializable]
    [Quaberia.Core.Attributes.Task("Export Accounting Batch", "Workflow")]
    [Quaberia.Core.Attributes.HelpLink("velriren/export-gl-batch.html")]
    public class ExportGlBatch : BaseSingleCallRestAccountingInterface<GLExport>
    {

        /// <summary>
        /// Hidden from the property grid; when it holds a numeric id, SendRequest posts to that
        /// batch's export path instead of the default resource, and any non-numeric text throws.
        /// </summary>
        [Browsable(false)]
        public QuaberiaObject ReExportBatchId { get; set; }

        /// <summary>
        /// Takes precedence over OwnerLevelName: when this converts to a non-empty string it must
        /// parse as an integer, for example "12" becomes locationId 12, and the name is then
        /// ignored.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Owner Level (Location) Id")]
        [Description("Optional owner level Id of the records to return. i.e. The location Id that the records belong to. Leave empty to return all.")]
        public QuaberiaObject OwnerLevel { get; set; }

        /// <summary>
        /// Consulted only when OwnerLevel is empty; the name is matched against locations fetched
        /// from the API, and no match sends locationId 0.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Owner Level (Location) Name")]
        [Description("Optional owner level name of the records to return. i.e. The location name that the records belong to. Leave empty to return all.")]
        public QuaberiaObject OwnerLevelName { get; set; }

        /// <summary>
        /// Left empty, request.thruDate is not set at all; otherwise the text is parsed as local
        /// time and sent as UTC.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Thru Date")]
        [Description("Optional thru date for the latest date of records to include. VelriRen will default to the current date if not provided so that only records up to todays date will be included in the export.")]
        public QuaberiaObject ThruDate { get; set; }

        /// <summary>
        /// The three export flags are copied straight into the request's invoice, expense and
        /// products flags.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Export Unposted Invoices")]
        [Description("Export Unposted Invoices")]
        public bool ExportInvoices { get; set; }

        [Category("Export Settings")]
        [DisplayName("Export Unposted Expenses")]
        [Description("Export Unposted Invoices")]
        public bool ExportExpenses { get; set; }

        /// <summary>
        /// Maps to exportProductsFlag in the request, not to an inventory-named field.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Export Unposted Procurements")]
        [Description("Export Unposted Procurements")]
        public bool ExportInventory { get; set; }

        /// <summary>
        /// Nullable so "not chosen" can be told apart; SendRequest substitutes
        /// SummarizeInvoicesEnum.Default for null.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Summarize Invoices")]
        [Description("Optionally specify whether you would like invoice data to be Default, Condensed or Detailed. If not specified then Default will be used.")]
        public SummarizeInvoicesEnum? SummarizeInvoices { get; set; }

        /// <summary>
        /// Defaults give a run with no location filter, no thru date and only invoices exported.
        /// </summary>
        public ExportGlBatch() : base("get_batch")
        {
            Name = "Export Accounting Batch";
            OwnerLevel = new QuaberiaObject(Core.Objects.QuaberiaObjectType.StaticValue, "");
            OwnerLevelName = new QuaberiaObject(Core.Objects.QuaberiaObjectType.StaticValue, "");
            // Created without a value, unlike the two owner level defaults which get an explicit
            // empty string.
            ThruDate = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            ExportInvoices = true;
            ExportExpenses = false;
            ExportInventory = false;
            SummarizeInvoices = null;
        }

        /// <summary>
        /// Builds the request, posts it, and enriches the returned GLExport in place; a null
        /// response passes every enrichment block untouched and is returned as null.
        /// </summary>
        protected override GLExport SendRequest()
        {
            // The 14-digit local timestamp doubles as the batch identifier, so two runs in the
            // same second produce the same identifier.
            var batchNumber = DateTime.Now.ToString("yyyyMMddHHmmss");
            // Stored in the parent's variables before the request is sent, so the value is set
            // even if the post or a later step throws.
            Parent.Variables.Upsert(Consts.BATCH_ID, batchNumber);
            var summarizeInvoicesParameter = this.SummarizeInvoices ?? SummarizeInvoicesEnum.Default;
            var request = new ExportAccountingBatchRequest()
            {
                batchIdentifier = batchNumber,
                exportInvoicesFlag = ExportInvoices,
                exportExpensesFlag = ExportExpenses,
                exportProductsFlag = ExportInventory,
                summarizeInvoices = summarizeInvoicesParameter
            };


            // Only a non-empty string triggers parsing; an empty or null conversion leaves the
            // request's thruDate untouched.
            var thruDate = (string)ThruDate;
            if (String.IsNullOrEmpty(thruDate) == false)
            {
                // Parsing uses the current culture, so a date-only value yields midnight local
                // time, which is then shifted to UTC by the local offset.
                if (DateTime.TryParse(thruDate, out var thruDateValue))
                {
                    // Since all API requests and responses are in UTC format, we need to specify Kind as local when parsing the date. 
                    request.thruDate = DateTime.SpecifyKind(thruDateValue, DateTimeKind.Local).ToUniversalTime();
                }
                else
                {
                    // Thrown before any API call, so a bad date aborts the task without posting
                    // anything.
                    throw new Exception($"The provided Thru Date value {thruDate} could not be interpreted as a date");
                }
            }


            // Both owner level values are converted up front; the branches below decide which one
            // wins.
            var ownerLevelId = (string)OwnerLevel;
            var workingOwnerLevelName = (string)OwnerLevelName;

            // Name lookup runs only when the Id is empty and a name is present; if both are
            // present, the Id branch below is taken and the name is never looked up.
            if (String.IsNullOrEmpty(ownerLevelId) == true && String.IsNullOrEmpty(workingOwnerLevelName) == false)
            {
                // Logged at task level so the name being resolved shows up in the task's log.
                _log.Debug($"'Owner Level (Location) Name' of {workingOwnerLevelName} specified, attempting to find matching Location name on VelriRen.", Core.Objects.LogLevelEnum.Task);

                // Find location id by name
                var locationCondition = new Condition() { Comparison = ComparisonEnum.Equals, Field = "name", Value = $"'{workingOwnerLevelName}'" };
                // The condition wraps the name in single quotes, for example North becomes name =
                // 'North'; the API filter does the first pass of matching.
                var locationResponse = this.Client.Get<SystemLocation>(new RequestParameters() { Conditions = new List<Condition>() { locationCondition } });
                // Results are re-checked with a case-sensitive current-culture comparison and the
                // first exact match is taken, so a returned "north" would not match "North".
                var matchingLocation = locationResponse?.Data?.FirstOrDefault(t => t.Name.Equals(workingOwnerLevelName, StringComparison.CurrentCulture));
                if (matchingLocation != null)
                {
                    // The location's numeric id replaces the name for the rest of the request.
                    request.locationId = matchingLocation.id;
                }
                else
                {
                    // An unmatched name falls back to 0, the same value sent when no owner level
                    // is given.
                    request.locationId = 0;
                }
            }
            else if (String.IsNullOrEmpty(ownerLevelId) == false)
            {
                // Non-numeric text such as "North" in the Id field fails here and throws rather
                // than being tried as a name.
                if (int.TryParse(ownerLevelId, out var ownerLevelIdInteger))
                {
                    request.locationId = ownerLevelIdInteger;
                }
                else
                {
                    throw new Exception($"The provided Owner Level value {ownerLevelId} could not be interpreted as an integer");
                }
            }
            else
            {
                // Neither value given: locationId is sent as 0.
                request.locationId = 0;
            }


            // The default resource comes from the client's mapping for the request type; it is
            // replaced below only for a re-export.
            var resource = this.Client.GetResource(typeof(ExportAccountingBatchRequest));
            var reExportBatchId = (string)ReExportBatchId;
            // Whitespace-only counts as absent here, while the other settings above treat only
            // empty strings as absent.
            if (string.IsNullOrWhiteSpace(reExportBatchId) == false)
            {
                if (int.TryParse(reExportBatchId, out var reExportBatchIdInt) == false)
                {
                    throw new Exception("The provided Re-export Batch Id value '" + reExportBatchId + "' could not be interpreted as an integer. If you would like to re export a previously updated batch then you will need to specify the id of the batch which will be a numeric identifier.");
                }

                // For example, a value of "57" posts to /finance/accounting/batches/57/export with
                // the same request body.
                resource = $"/finance/accounting/batches/{reExportBatchIdInt}/export";
            }

            // Every enrichment step below works on this single response object and mutates it in
            // place.
            var response = Client.PostSimple<ExportAccountingBatchRequest, GLExport>(resource, request);

            // Invoice enrichment, and its extra fetch of unposted invoices, runs only when the
            // batch has at least one transaction.
            if (response != null && response.transactions?.Count > 0)
            {
                // Fetched once with no conditions and reused for every transaction in the loop.
                var invoices = this.Client.Get<GLUnpostedInvoice>();
                foreach (var transaction in response.transactions)
                {
                    // Each transaction gets an invoice reference built from its own id and
                    // document number, so "transaction/invoice" can be expanded later in
                    // ProcessRelatedRecords.
                    transaction.invoice = new InvoiceReference()
                    {
                        id = transaction.id,
                        identifier = transaction.documentNumber
                    };
                    // Transactions are matched to unposted invoices on BillingLogId; without a
                    // match the fields already in the response are left as they are.
                    var unpostedInvoice = invoices.Data.FirstOrDefault(t => t.BillingLogId == transaction.id);
                    if (unpostedInvoice != null)
                    {
                        // A match overwrites these fields, including with null values, taking the
                        // unposted invoice's data over the exported transaction's.
                        transaction.locationId = unpostedInvoice.LocationId;
                        transaction.departmentId = unpostedInvoice.DepartmentId;
                        transaction.company = unpostedInvoice.Company;
                        transaction.accountNumber = unpostedInvoice.AccountNumber;
                        transaction.billToCompany = unpostedInvoice.BillToCompany;
                        transaction.billToSite = unpostedInvoice.BillToSite;
                        transaction.shipToCompany = unpostedInvoice.ShipToCompany;
                        transaction.shipSite = unpostedInvoice.ShipToSite;
                        transaction.billingTerms = unpostedInvoice.BillingTerms;
                        transaction.currency = unpostedInvoice.Currency;
                        transaction.subTotal = unpostedInvoice.SubTotal;
                        transaction.taxCode = unpostedInvoice.TaxCode;
                    }
                }
            }

            // Runs if either purchase or adjustment transactions exist; one fetch of unposted
            // procurements serves both loops below.
            if ((response?.purchaseTransactions?.Count > 0 || response?.adjustmentTransactions?.Count > 0))
            {
                var unpostedProcurementsResponse = this.Client.Get<GLUnpostedProcurement>();
                // Each purchase transaction is matched to an unposted procurement, its details are
                // flagged, and its tax lines are flagged.
                foreach (var purchaseTransaction in response?.purchaseTransactions)
                {
                    //try to pull locationId directly from matching purchase order detail tied together by the unposted procurement, if they exist,
                    //if not pull it using the document number from the purchase order at a higher level
                    var firstItem = purchaseTransaction.purchaseDetail.FirstOrDefault();
                    // With at least one detail, only the first detail's id is used for matching;
                    // with no details, the document number is compared to the procurement's
                    // purchase order name.
                    var unpostedProcurement = firstItem != null
                        ? unpostedProcurementsResponse.Data.FirstOrDefault(t => t?.id == firstItem.id)
                        : unpostedProcurementsResponse.Data.FirstOrDefault(t => t?.PurchaseOrder?.name == purchaseTransaction.documentNumber);

                    // A match supplies currency and the purchase order reference, and the purchase
                    // order lookup below is skipped.
                    if (unpostedProcurement != null)
                    {
                        purchaseTransaction.currency = unpostedProcurement.Currency;
                        purchaseTransaction.purchaseOrder = unpostedProcurement.PurchaseOrder;
                    }
                    else
                    {
                        // Fallback lookup by PO number, quoted with double quotes, unlike the
                        // single quotes used for the location name.
                        var purchaseOrderCondition = new RequestParameters();
                        purchaseOrderCondition.Conditions.Add(new Condition
                        {
                            Field = "poNumber",
                            Comparison = ComparisonEnum.Equals,
                            Value = $"\"{purchaseTransaction.documentNumber}\""
                        });
                        // One API call per purchase transaction that had no matching unposted
                        // procurement.
                        var purchaseOrderResponse = this.Client.Get<PurchaseOrder>(purchaseOrderCondition);
                        var purchaseOrderObj = purchaseOrderResponse?.Data?.FirstOrDefault();
                        if (purchaseOrderObj != null)
                        {
                            // The reference carries the first result's id, its poNumber as name,
                            // and the whole record; further results are ignored.
                            purchaseTransaction.purchaseOrder = new PurchaseOrderReference()
                            {
                                id = purchaseOrderResponse?.Data?.FirstOrDefault()?.id,
                                name = purchaseOrderResponse?.Data?.FirstOrDefault()?.poNumber,
                                record = purchaseOrderResponse?.Data?.FirstOrDefault()
                            };
                        }


                    }

                    //only passes posted flags when location doesn't exist for procurement details to dismiss detail in the purchase transaction
                    foreach (var purchaseDetail in purchaseTransaction.purchaseDetail)
                    {
                        // Any detail whose id is absent from the unposted procurements is marked
                        // posted, so only details still unposted stay unflagged.
                        if (unpostedProcurementsResponse.Data.Where(t => t.id == purchaseDetail.id).Count() == 0)
                        {
                            purchaseDetail.posted = true;
                        }
                    }

                    //only passes posted flags when location doesn't exist for procurement details to dismiss detail in the purchase transaction
                    foreach (var purchaseDetailTax in purchaseTransaction.purchaseDetailTax)
                    {
                        // Tax lines get the same rule, matched by their own ids against the same
                        // unposted procurement list.
                        if (unpostedProcurementsResponse.Data.Where(t => t.id == purchaseDetailTax.id).Count() == 0)
                        {
                            purchaseDetailTax.posted = true;
                        }
                    }
                }

                foreach (var adjustmentTransaction in response?.adjustmentTransactions)
                {
                    // The text before the first "-" must parse as an integer, for example
                    // "1200-Receipt" gives 1200; if it does not parse, the transaction's details
                    // are left unchanged.
                    if (int.TryParse(adjustmentTransaction.adjustmentDescription.Substring(0, adjustmentTransaction.adjustmentDescription.IndexOf("-")), out var adjustmentTransactionId))
                    {
                        foreach (var adjustmentTransactionDetail in adjustmentTransaction.adjustmentDetail)
                        {
                            // Detail ids are assigned in order from that number: three details
                            // become 1200, 1201 and 1202, each then matched to an unposted
                            // procurement.
                            adjustmentTransactionDetail.id = adjustmentTransactionId++;
                            var unpostedProcurement = unpostedProcurementsResponse.Data.FirstOrDefault(t => t.id == adjustmentTransactionDetail.id);
                            if (unpostedProcurement != null)
                            {
                                // Only the location id is set here;
                                // "adjustmentTransaction/adjustmentDetailItem/location" expands it
                                // in ProcessRelatedRecords.
                                adjustmentTransactionDetail.location = new SystemLocationReference()
                                {
                                    id = unpostedProcurement.LocationId
                                };
                            }
                        }
                    }
                }
            }
            ;
            // Expense bill enrichment runs only when the export settings treat expenses as bills
            // and at least one bill was returned.
            if (response?.exportSettings?.expenseAsBillFlag == true && response != null && response.expenseBills?.Count > 0)
            {
                // Fetched once with no conditions; every step below reads from this list.
                var unpostedExpenseResponse = this.Client.Get<GLUnpostedExpense>();

                //turn expenseBills into a flat array so it is within the scope of this function
                var expenseDetails = response.expenseBills.SelectMany(t => t.detail).ToArray();

                // The loop works on the flattened array, so the bills appended further down are
                // not part of this pass.
                for (var i = 0; i < expenseDetails.Length; i++)
                {
                    // Each detail holds a collection of ids; the smallest one is used, for example
                    // ids 42, 17 and 30 pick 17.
                    var expenseDetail = expenseDetails[i];
                    //retreives the least valued Id in the expense details and uses it to fetch member and location
                    var unpostedExpenseId = expenseDetail.id.OrderBy(t => t).First();
                    var id = unpostedExpenseResponse.Data.Where(t => t.id == unpostedExpenseId);
                    // Null when no unposted expense has that id; later selectors use
                    // null-conditional access to allow for this.
                    expenseDetail.unpostedExpense = id?.FirstOrDefault();
                }

                //creates a new Expense Detail Tie out of excess imports. Logic understands that not all Unposted Expense records could have an existing Expense Detail Tie
                //needs to be done to reconcile member and locationId 
                foreach (var missingExpenseDetailTie in unpostedExpenseResponse.Data.Where(t => t.id.HasValue && !expenseDetails.SelectMany(u => u.id).Contains(t.id.Value)))
                {
                    // For each unposted expense whose id appears in no existing detail's id list,
                    // a new bill holding one detail with just that unposted expense is appended.
                    var newExpenseDetail = new GLExportExpenseBill();
                    newExpenseDetail.detail = new List<GLExportExpenseBillDetail>();
                    newExpenseDetail.detail.Add(new GLExportExpenseBillDetail()
                    {
                        unpostedExpense = missingExpenseDetailTie
                    });
                    // These bills have no member, currency or detail ids of their own, only the
                    // unposted expense, which the "unpostedExpense" paths in ProcessRelatedRecords
                    // read.
                    response.expenseBills.Add(newExpenseDetail);
                }

                // Covers both existing and appended details; only those whose unposted expense has
                // an ExpenseDetailId receive an expense entry reference.
                foreach (var expenseDetail in response.expenseBills.SelectMany(t => t.detail).Where(d => d?.unpostedExpense?.ExpenseDetailId != null))
                {
                    //needs to be passed to map Related Records expense to expense detail
                    expenseDetail.expenseEntry = new ExpenseEntryReference()
                    {
                        id = expenseDetail.unpostedExpense.ExpenseDetailId.Value
                    };
                }
            }
            // Returned for the base class to pass into ProcessRelatedRecords.
            return response;
        }

        /// <summary>
        /// Each call pairs a reference path with a selector over a collection; ProcessChildRecords
        /// also takes a selector for the parent company id used for sites.
        /// </summary>
        protected override void ProcessRelatedRecords(GLExport response)
        {
            // Vendor references are each handled with a separate path, so every path can be
            // requested or skipped on its own.
            ProcessRelatedRecords(response.vendors, "vendor/member", r => r.member);
            ProcessRelatedRecords(response.vendors, "vendor/vendor", r => r.vendor);
            ProcessRelatedRecords(response.vendors, "vendor/company", r => r.company);
            ProcessRelatedRecords(response.vendors, "vendor/billingTerms", r => r.billingTerms);
            // Vendor sites are resolved against the vendor's company id, read null-safely since
            // the company may be absent.
            ProcessChildRecords(response.vendors, "vendor/site", r => r.site, r => r?.company?.id);
            ProcessRelatedRecords(response.vendors, "vendor/taxCode", r => r.taxCode);
            ProcessRelatedRecords(response.customers, "customer/company", r => r.company);
            // Reads the company records that the previous call can attach, so it must stay after
            // "customer/company".
            ProcessRelatedRecords(response.customers.Select(t => t?.company?.record), "customer/company/billingContact", r => r.billingContact);
            ProcessRelatedRecords(response.customers, "customer/companyType", r => r.companyType);
            ProcessRelatedRecords(response.customers, "customer/contact", r => r.contact);
            // Customer sites use the customer's company id as parent, the same pattern as vendor
            // sites.
            ProcessChildRecords(response.customers, "customer/site", r => r.site, r => r.company?.id);
            ProcessRelatedRecords(response.customers, "customer/billingTerms", r => r.billingTerms);
            ProcessRelatedRecords(response.customers, "customer/taxCode", r => r.taxCode);
            ProcessRelatedRecords(response.customers, "customer/currency", r => r.currency);

            // Transaction references include the invoice reference built in SendRequest from each
            // transaction's id and document number.
            ProcessRelatedRecords(response.transactions, "transaction/company", r => r.company);
            ProcessRelatedRecords(response.transactions, "transaction/billToCompany", r => r.billToCompany);
            ProcessRelatedRecords(response.transactions, "transaction/companyType", r => r.companyType);
            ProcessRelatedRecords(response.transactions, "transaction/invoice", r => r.invoice);
            // Reads invoice records that the "transaction/invoice" call above can attach; elements
            // without one are null and are skipped in the loop.
            var transactionInvoices = response.transactions.Select(t => t?.invoice?.record);
            if (transactionInvoices != null)
            {
                foreach (var transactionInvoice in transactionInvoices)
                {
                    if (transactionInvoice != null)
                    {
                        // Location and territory references are built from the invoice record's
                        // raw ids, so the two calls below can expand them.
                        var locationId = transactionInvoice?.locationId;
                        if (locationId.HasValue)
                        {
                            transactionInvoice.location = new SystemLocationReference()
                            {
                                id = transactionInvoice.locationId.Value
                            };
                        }

                        var territoryId = transactionInvoice?.territoryId;
                        if (territoryId.HasValue)
                        {
                            // Territory is also modelled as a SystemLocationReference, holding
                            // only the territory id.
                            transactionInvoice.territory = new SystemLocationReference()
                            {
                                id = transactionInvoice.territoryId.Value
                            };
                        }
                    }
                }

                // Selectors are null-conditional because the sequence may contain nulls for
                // transactions without an invoice record.
                ProcessRelatedRecords(transactionInvoices, "transaction/invoice/location", r => r?.location);
                ProcessRelatedRecords(transactionInvoices, "transaction/invoice/territory", r => r?.territory);

                // Only invoices applied to an agreement with a non-null applyToId get an agreement
                // reference.
                var transactionAgreementInvoices = transactionInvoices.Where(t => t?.applyToType == "Agreement" && t?.applyToId != null);

                foreach (var transactionAgreementInvoice in transactionAgreementInvoices)
                {
                    // The reference carries just the id; the record comes from the
                    // "transaction/invoice/agreement" call below.
                    transactionAgreementInvoice.agreement = new AgreementReference()
                    {
                        id = transactionAgreementInvoice.applyToId
                    };
                }

                ProcessRelatedRecords(transactionAgreementInvoices, "transaction/invoice/agreement", r => r?.agreement);
                // Agreement additions are fetched with one call per agreement, and only when that
                // path is requested; an agreement that was not asked for or not found has no record
                // and is skipped.
                if (this.ReferencesToFetch.Contains("transaction/invoice/agreement/agreementAdditions") == true)
                {
                    // Only agreements that came back with a record are used, so each of these gets
                    // its additions assigned below.
                    var agreements = transactionAgreementInvoices.Select(t => t?.agreement?.record).Where(t => t != null);
                    foreach (var agreement in agreements)
                    {
                        // One API call per agreement, using the client's resource for
                        // AgreementAddition built with that agreement's id.
                        agreement.AgreementAdditions = this.Client.Get<AgreementAddition>(this.Client.GetResource(typeof(AgreementAddition), agreement.id)).Data;
                    }
                    var agreementAdditions = agreements.SelectMany(t => t.AgreementAdditions);
                    //need to map related records for children of agreements for product sku
                    if (agreementAdditions != null)
                    {
                        // Products on the additions are expanded under their own path, which is
                        // independent of the parent path being requested.
                        ProcessRelatedRecords(agreementAdditions, "transaction/invoice/agreement/agreementAdditions/agreementAddition/product", t => t.product);
                    }
                }
            }
            // Each site kind uses its own company as parent: site uses company, billToSite uses
            // billToCompany, shipSite uses shipToCompany.
            ProcessChildRecords(response.transactions, "transaction/site", r => r.site, r => r.company?.id);
            ProcessChildRecords(response.transactions, "transaction/billToSite", r => r.billToSite, r => r.billToCompany?.id);
            ProcessRelatedRecords(response.transactions, "transaction/billingTerms", r => r.billingTerms);
            ProcessRelatedRecords(response.transactions, "transaction/purchaseOrder", r => r.purchaseOrder);
            ProcessRelatedRecords(response.transactions, "transaction/project", r => r.project);
            ProcessRelatedRecords(response.transactions, "transaction/currency", r => r.currency);
            ProcessRelatedRecords(response.transactions, "transaction/taxCode", r => r.taxCode);
            ProcessRelatedRecords(response.transactions, "transaction/shipToCompany", r => r.shipToCompany);
            ProcessRelatedRecords(response.transactions, "transaction/shipCompanyType", r => r.shipCompanyType);
            ProcessChildRecords(response.transactions, "transaction/shipSite", r => r.shipSite, r => r.shipToCompany?.id);

            // The detail paths need a non-null transaction list before flattening; the earlier
            // calls receive the list directly, even when it is null.
            if (response.transactions != null)
            {
                var transactionsDetail = response.transactions.SelectMany(r => r.detail);
                ProcessRelatedRecords(transactionsDetail, "transaction/detail/detailItem/currency", r => r.currency);
                ProcessRelatedRecords(transactionsDetail, "transaction/detail/detailItem/taxCode", r => r.taxCode);
                ProcessRelatedRecords(transactionsDetail, "transaction/detail/detailItem/item", r => r.item);
                ProcessRelatedRecords(transactionsDetail, "transaction/detail/detailItem/product", r => r.product);
                ProcessRelatedRecords(transactionsDetail, "transaction/detail/detailItem/warehouseSite", r => r.warehouseSite);
                ProcessRelatedRecords(transactionsDetail, "transaction/detail/detailItem/warehouseBin", r => r.warehouseBin);
                ProcessRelatedRecords(transactionsDetail, "transaction/detail/detailItem/shipmentMethod", r => r.shipmentMethod);
                ProcessRelatedRecords(transactionsDetail, "transaction/detail/detailItem/timeEntry", r => r.timeEntry);
                // Only details whose time entry was expanded above contribute a record, which then
                // has its ticket reference resolved.
                var timeEntryDetails = transactionsDetail.Where(d => d.timeEntry?.record != null).Select(d => d.timeEntry.record);
                if (timeEntryDetails != null)
                {
                    ProcessRelatedRecords(timeEntryDetails, "transaction/detail/detailItem/timeEntry/ticket", t => t.ticket);
                }
            }
            // Plain expenses have only top-level references; their details are not processed.
            ProcessRelatedRecords(response.expenses, "expense/member", r => r.member);
            ProcessRelatedRecords(response.expenses, "expense/company", r => r.company);
            ProcessRelatedRecords(response.expenses, "expense/project", r => r.project);
            ProcessRelatedRecords(response.expenses, "expense/currency", r => r.currency);

            // Covers both returned bills and the synthetic bills appended in SendRequest, which
            // have no member or currency of their own.
            ProcessRelatedRecords(response.expenseBills, "expenseBill/member", r => r.member);
            ProcessRelatedRecords(response.expenseBills, "expenseBill/currency", r => r.currency);
            if (response.expenseBills != null)
            {
                // Details carry references both directly and through the unposted expense attached
                // in SendRequest, hence the null-conditional selectors.
                var expenseBillsDetail = response.expenseBills.SelectMany(r => r.detail);
                ProcessRelatedRecords(expenseBillsDetail, "expenseBill/detailItem/unpostedExpense/company", r => r?.unpostedExpense?.Company);
                ProcessRelatedRecords(expenseBillsDetail, "expenseBill/detailItem/expenseClass", r => r.expenseClass);
                ProcessRelatedRecords(expenseBillsDetail, "expenseBill/detailItem/unpostedExpense/currency", r => r?.unpostedExpense?.Currency);
                ProcessRelatedRecords(expenseBillsDetail, "expenseBill/detailItem/unpostedExpense/project", r => r?.unpostedExpense?.Project);
                ProcessRelatedRecords(expenseBillsDetail, "expenseBill/detailItem/unpostedExpense/taxCode", r => r?.unpostedExpense?.TaxCode);
                ProcessRelatedRecords(expenseBillsDetail, "expenseBill/detailItem/expenseEntry", r => r.expenseEntry);
                // Reads the expense entry record attached by the previous call, so the two must
                // stay in this order.
                ProcessRelatedRecords(expenseBillsDetail, "expenseBill/detailItem/expenseEntry/expenseReport", r => r?.expenseEntry?.record?.ExpenseReport);
            }
            ProcessRelatedRecords(response.purchaseTransactions, "purchaseTransaction/company", r => r.company);
            ProcessRelatedRecords(response.purchaseTransactions, "purchaseTransaction/companyType", r => r.companyType);
            ProcessRelatedRecords(response.purchaseTransactions, "purchaseTransaction/contact", r => r.contact);
            // Purchase sites resolve under company and ship-to sites under shipToCompany, in line
            // with the other site paths.
            ProcessChildRecords(response.purchaseTransactions, "purchaseTransaction/site", r => r.site, r => r.company?.id);
            ProcessRelatedRecords(response.purchaseTransactions, "purchaseTransaction/currency", r => r.currency);
            ProcessRelatedRecords(response.purchaseTransactions, "purchaseTransaction/billingTerms", r => r.billingTerms);
            ProcessRelatedRecords(response.purchaseTransactions, "purchaseTransaction/shipToCompany", r => r.shipToCompany);
            ProcessRelatedRecords(response.purchaseTransactions, "purchaseTransaction/shipToCompanyType", r => r.shipToCompanyType);
            ProcessRelatedRecords(response.purchaseTransactions, "purchaseTransaction/shipToContact", r => r.shipToContact);
            ProcessChildRecords(response.purchaseTransactions, "purchaseTransaction/shipToSite", r => r.shipToSite, r => r.shipToCompany?.id);
            ProcessRelatedRecords(response.purchaseTransactions, "purchaseTransaction/taxCode", r => r.taxCode);
            ProcessRelatedRecords(response.purchaseTransactions, "purchaseTransaction/purchaseOrder", r => r.purchaseOrder);

            // Purchase order records come either from SendRequest's fallback lookup or from the
            // "purchaseTransaction/purchaseOrder" call above.
            var procurementPurchaseOrders = response?.purchaseTransactions?.Select(t => t?.purchaseOrder?.record);
            {
                if (procurementPurchaseOrders != null)
                {
                    // Items are fetched with one call per purchase order, and only when this path
                    // is requested; orders with no record or no id are skipped.
                    if (this.ReferencesToFetch.Contains("purchaseTransaction/purchaseOrder/purchaseOrderItems") == true)
                    {
                        foreach (var procurementPurchaseOrder in procurementPurchaseOrders)
                        {
                            if (procurementPurchaseOrder != null)
                            {
                                if (procurementPurchaseOrder.id != null)
                                {
                                    // The item list replaces any existing value on the record, and
                                    // its references are then processed for that order alone.
                                    procurementPurchaseOrder.purchaseOrderItems = this.Client.Get<PurchaseOrderItem>(this.Client.GetResource(typeof(PurchaseOrderItem), procurementPurchaseOrder.id)).Data;
                                    ProcessRelatedRecords(procurementPurchaseOrder.purchaseOrderItems, "purchaseTransaction/purchaseOrder/purchaseOrderItem/product", r => r.product);
                                    ProcessRelatedRecords(procurementPurchaseOrder.purchaseOrderItems, "purchaseTransaction/purchaseOrder/purchaseOrderItem/shipmentMethod", r => r.shipmentMethod);
                                    ProcessRelatedRecords(procurementPurchaseOrder.purchaseOrderItems, "purchaseTransaction/purchaseOrder/purchaseOrderItem/warehouse", r => r.warehouse);
                                    ProcessRelatedRecords(procurementPurchaseOrder.purchaseOrderItems, "purchaseTransaction/purchaseOrder/purchaseOrderItem/warehouseBin", r => r.warehouseBin);
                                }
                            }
                        }
                    }
                    ;

                    // Runs whether or not items were requested; the selector tolerates the nulls
                    // left by transactions without a purchase order record.
                    ProcessRelatedRecords(procurementPurchaseOrders, "purchaseTransaction/purchaseOrder/taxCode", r => r?.taxCode);
                }
            }

            if (response.purchaseTransactions != null)
            {
                // Flattening covers every purchase transaction's details, including those
                // SendRequest flagged as posted.
                var procurementDetails = response.purchaseTransactions.SelectMany(r => r.purchaseDetail);
                ProcessRelatedRecords(procurementDetails, "purchaseTransaction/purchaseDetailItem/item", r => r.item);
                ProcessRelatedRecords(procurementDetails, "purchaseTransaction/purchaseDetailItem/currency", r => r.currency);
                ProcessRelatedRecords(procurementDetails, "purchaseTransaction/purchaseDetailItem/shipmentMethod", r => r.shipmentMethod);
                // Keeps only details whose dropShippedFlag is explicitly false; a null flag
                // excludes the detail.
                var dropShippedPurchases = procurementDetails.Where(t => t.dropShippedFlag.HasValue && t.dropShippedFlag.Value == false);

                //need to split bin and location seperately because of object model structure
                if (dropShippedPurchases != null)
                {
                    ProcessRelatedRecords(dropShippedPurchases, "purchaseTransaction/purchaseDetailItem/warehouseBin", r => r.warehouseBin);
                    // Bins expanded by the previous call supply the records whose warehouse
                    // reference is resolved next.
                    var warehouseBins = dropShippedPurchases.Where(t => t.warehouseBin?.record != null).Select(r => r.warehouseBin?.record);
                    if (warehouseBins != null)
                    {
                        ProcessRelatedRecords(warehouseBins, "purchaseTransaction/purchaseDetailItem/warehouseBin/warehouse", r => r.warehouse);
                    }
                    var warehouseLocations = dropShippedPurchases.Where(t => t.warehouseSite != null);
                    if (warehouseLocations != null)
                    {
                        // The site's parent company is taken from the warehouse record reached
                        // through the bin, so it depends on the two calls above.
                        ProcessChildRecords(warehouseLocations, "purchaseTransaction/purchaseDetailItem/warehouseSite", r => r.warehouseSite, r => r?.warehouseBin?.record?.warehouse?.record?.company?.id);

                    }
                    // we don't map warehouse to purchaseTransaction since it is featured in expanded child records
                }

                ProcessRelatedRecords(procurementDetails, "purchaseTransaction/purchaseDetailItem/taxCode", r => r.taxCode);
                // Tax lines have only their bin reference resolved.
                var procurementDetailsTaxes = response.purchaseTransactions.SelectMany(r => r.purchaseDetailTax);
                ProcessRelatedRecords(procurementDetailsTaxes, "purchaseTransaction/purchaseDetailTaxItem/warehouseBin", r => r.warehouseBin);
            }

            if (response.adjustmentTransactions != null)
            {
                // Adjustment detail locations are those set in SendRequest from the matching
                // unposted procurements.
                var adjustmentDetails = response.adjustmentTransactions.SelectMany(r => r.adjustmentDetail);
                ProcessRelatedRecords(adjustmentDetails, "adjustmentTransaction/adjustmentDetailItem/item", r => r.item);
                ProcessRelatedRecords(adjustmentDetails, "adjustmentTransaction/adjustmentDetailItem/location", r => r.location);
            }


            // Inventory transfers have only top-level references, each resolved under its own
            // path.
            ProcessRelatedRecords(response.inventoryTransfers, "inventoryTransfer/item", r => r.item);
            ProcessRelatedRecords(response.inventoryTransfers, "inventoryTransfer/currency", r => r.currency);
            ProcessRelatedRecords(response.inventoryTransfers, "inventoryTransfer/shipmentMethod", r => r.shipmentMethod);
            ProcessRelatedRecords(response.inventoryTransfers, "inventoryTransfer/bin", r => r.bin);
            ProcessRelatedRecords(response.inventoryTransfers, "inventoryTransfer/warehouse", r => r.warehouse);
            ProcessRelatedRecords(response.inventoryTransfers, "inventoryTransfer/transferFromBin", r => r.transferFromBin);
            ProcessRelatedRecords(response.inventoryTransfers, "inventoryTransfer/transferToBin", r => r.transferToBin);
            ProcessRelatedRecords(response.inventoryTransfers, "inventoryTransfer/taxCode", r => r.taxCode);
        }

    }
}
