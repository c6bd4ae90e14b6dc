/*
 * Turns each purchase-document record into a Sage 50 purchases-journal entry and posts it.
 * Subclasses choose the document type and add type-specific fields through two virtual hooks.
 * PreValidateRecord checks a record and fills in vendor and item ids from external ids, and
 * ProcessRecord relies on those checks. ProcessRecord opens the journal, optionally auto-creates
 * the vendor, fills the header fields, calls PopulateLineItem for each line and AllocateProjects
 * for job-site splits, and then posts. Most fields the record leaves empty are read back from the
 * journal into the record, so the record ends up holding the values that were posted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.Attributes;

using Quaberia.ERP.Sage50CAV2024_1.Objects;
using Quaberia.ERP.Sage50CAV2024_1.Helpers;
using Quaberia.ERP.Sage50CAV2024_1.Model;

using SimplySDK.PayableModule;
using SimplySDK.Support;

namespace Quaberia.ERP.Sage50CAV2024_1.Tasks
{
    public abstract class ImportPurchaseDocumentsRuntime<TRecord> : BaseImportTaskRuntime<TRecord> where TRecord : PurchaseDocument
    {
        /// <summary>
        /// Subclasses return the journal transaction type. ProcessRecord selects it first and
        /// branches on Quote or Order versus every other type to decide whether the document number
        /// goes to OrderQuoteNum or to InvoiceNumber.
        /// </summary>
        protected abstract DocumentTypeEnum GetTransactionType();

        /// <summary>
        /// Consulted only when a vendor has no Name; an empty list skips the name lookup.
        /// </summary>
        public List<TraderMatchFieldEnum> MatchFields { get; set; }

        /// <summary>
        /// When true, a vendor not found in Sage by name is created before the journal entry,
        /// except when the name is the one-time vendor placeholder.
        /// </summary>
        public bool AutoCreateVendors { get; set; }

        /// <summary>
        /// Validated in PreValidateSettings. Its Enabled flag gates item creation in
        /// PopulateLineItem, and its asset and COGS accounts are given to new items.
        /// </summary>
        public AutoCreateItemsSettings AutoCreateItems { get; set; }

        /// <summary>
        /// Hook run at the end of PreValidateRecord. Returning false fails the record alongside any
        /// base-level errors; the default accepts everything.
        /// </summary>
        protected virtual bool PreValidateDocumentTypeSpecificFields(TRecord record)
        {
            return true;
        }

        /// <summary>
        /// Hook called after all shared header, line, freight and terms fields are set and
        /// immediately before Post, so overrides can set or overwrite anything before posting.
        /// </summary>
        protected virtual void SetDocumentTypeSpecificFields(PurchasesJournal purchasesJournal, TRecord record)
        {
        }

        /// <summary>
        /// Validate returns a pair of a success flag and a message. The message is logged only on
        /// failure, and the flag becomes the result.
        /// </summary>
        protected override bool PreValidateSettings()
        {
            var result = AutoCreateItems.Validate();

            if (!result.Item1)
                Parent.Log.Error(result.Item2);

            return result.Item1;
        }

        /// <summary>
        /// Every check runs even after one fails, so all problems with a record are logged in one
        /// pass. The method also changes the record by resolving vendor and item ids from external
        /// ids.
        /// </summary>
        protected override bool PreValidateRecord(TRecord record)
        {
            bool preValidatedOk = true;

            if (record.Vendor == null)
            {
                LogError(record, "A Vendor must be specified", "Pre-validation");
                preValidatedOk = false;
            }
            else
            {
                // With no Name but an ExternalId, the vendor's InternalId is looked up through
                // Truth using the ExternalId and Parent.Id. This does not set Name, but the vendor
                // object carries that id when it is passed to LookupVendorName below.
                if (string.IsNullOrEmpty(record.Vendor.Name) && !string.IsNullOrEmpty(record.Vendor.ExternalId))
                {
                    record.Vendor.InternalId = Truth.GetInternalId(record.Vendor, record.Vendor.ExternalId, Parent.Id);
                }

                if (string.IsNullOrEmpty(record.Vendor.Name) && MatchFields.Count > 0)
                {
                    record.Vendor.Name = TraderHelper.LookupVendorName(record.Vendor, MatchFields, Parent.Log);
                }

                // The name is still empty only if both lookups failed or were skipped. The
                // placeholder named in the message is the same literal that ProcessRecord checks
                // before auto-creating vendors.
                if (string.IsNullOrEmpty(record.Vendor.Name))
                {
                    LogError(record, "A Name isn't specified for the Vendor and it couldn't be determined based on ExternalId or the Match Fields task setting. If you want to use a one-time vendor, specify '<One-time vendor>' as the Name.", "Pre-validation");
                    preValidatedOk = false;
                }
            }

            if (record.LineItems != null)
            {
                foreach (var lineItem in record.LineItems)
                {
                    // An ItemNumber that is already supplied wins. Otherwise the external item id
                    // is mapped to an internal item number so that PopulateLineItem and item
                    // auto-creation can use it.
                    if (!string.IsNullOrEmpty(lineItem.ItemExternalId) && string.IsNullOrEmpty(lineItem.ItemNumber))
                    {
                        lineItem.ItemNumber = Truth.GetInternalId(new Item(), lineItem.ItemExternalId, Parent.Id);
                    }
                }
                
                // Each line needs at least one of the three quantity values. For example, a line
                // with only Ordered set passes, while a line with none of them fails the whole
                // record.
                if (record.LineItems.Any(l => l.Quantity == null && l.Ordered == null && l.BackOrdered == null))
                {
                    LogError(record, "A Quantity, Ordered or BackOrdered value must be provided for every LineItem", "Pre-validation");
                    preValidatedOk = false;
                }

                // Job-site allocation on a line reads the line Amount, so it must be supplied.
                if (record.LineItems.Any(l => l.JobSites?.Count > 0 && l.Amount == null))
                {
                    LogError(record, "An Amount must be provided for every LineItem that is allocated to job sites", "Pre-validation");
                    preValidatedOk = false;
                }
            }

            // ProcessRecord reads Freight.Amount.Value unconditionally, both to set the freight
            // and to split it across job sites, so a freight block without an Amount is rejected
            // here.
            if (record.Freight != null)
            {
                if (record.Freight.Amount == null)
                {
                    LogError(record, "An Amount must be provided for the Freight", "Pre-validation");
                    preValidatedOk = false;
                }
            }

            if (!PreValidateDocumentTypeSpecificFields(record))
                preValidatedOk = false;

            return preValidatedOk;
        }

        protected override bool ProcessRecord(TRecord record)
        {
            // The journal opened below is closed in the finally block in every case, including
            // when vendor or item auto-creation throws; in that case nothing is posted.
            DocumentTypeEnum transactionType = GetTransactionType();

            PurchasesJournal purchasesJournal = SimplySDK.SDKInstanceManager.Instance.OpenPurchasesJournal();
            try
            {
                // The transaction type is selected before any vendor, number or line is set on the
                // journal.
                purchasesJournal.SelectTransType((short)transactionType);

                // The vendor ledger is opened only for this check and closed in its own finally
                // block before the journal's vendor is selected. An existing vendor with the same
                // name is left untouched.
                if (AutoCreateVendors && record.Vendor.Name != "<One-time vendor>")
                {
                    SimplySDK.PayableModule.VendorLedger vendorLedger = SimplySDK.SDKInstanceManager.Instance.OpenVendorLedger();
                    try
                    {
                        bool exists = vendorLedger.LoadByName(record.Vendor.Name);
                        if (!exists)
                        {
                            Parent.Log.Debug($"Auto creating vendor '{record.Vendor.Name}'", LogLevelEnum.Task);

                            vendorLedger.InitializeNew();

                            // A successful save records a mapping between the vendor's internal
                            // and external ids for Parent.Id. A failed save throws, which ends the
                            // record without posting.
                            bool rc = TraderHelper.PopulateAndSaveVendor(record.Vendor, vendorLedger);
                            if (rc)
                            {
                                Truth.InsertRecord(record.Vendor, record.Vendor.InternalId, record.Vendor.ExternalId, Parent.Id);
                            }
                            else
                                throw new Exception($"The vendor '{record.Vendor.Name}' did not save successfully when attempting to auto create it in Sage");
                        }
                    }
                    finally
                    {
                        SimplySDK.SDKInstanceManager.Instance.CloseVendorLedger();
                    }

                }

                purchasesJournal.SelectAPARLedger(record.Vendor.Name);

                // A supplied InternalId is written to the journal; otherwise the number the
                // journal already holds is copied into the record.
                if (!string.IsNullOrEmpty(record.InternalId))
                {
                    if (transactionType == DocumentTypeEnum.Quote || transactionType == DocumentTypeEnum.Order)
                        purchasesJournal.OrderQuoteNum = record.InternalId;
                    else
                        purchasesJournal.InvoiceNumber = record.InternalId;
                }
                else
                {
                    if (transactionType == DocumentTypeEnum.Quote || transactionType == DocumentTypeEnum.Order)
                        record.InternalId = purchasesJournal.OrderQuoteNum;
                    else
                        record.InternalId = purchasesJournal.InvoiceNumber;
                }

                // A missing date defaults to today and is written back to the record. It is then
                // formatted with the current culture as abbreviated month, two-digit day and
                // four-digit year.
                if (record.Date == null)
                    record.Date = DateTime.Today;

                purchasesJournal.SetJournalDate(record.Date.Value.ToString("MMM dd, yyyy"));

                if (!string.IsNullOrEmpty(record.ItemsStoredAt))
                {
                    purchasesJournal.SelectLocation(record.ItemsStoredAt);
                }

                // When no address is supplied, or address lines are disabled in the journal, the
                // record's address is replaced with the five lines the journal holds. A supplied
                // address is therefore discarded when addresses are disabled.
                if (record.VendorAddress != null && purchasesJournal.IsAddressEnabled)
                {
                    purchasesJournal.SetAddressLine(record.VendorAddress.Address1, 1);
                    purchasesJournal.SetAddressLine(record.VendorAddress.Address2, 2);
                    purchasesJournal.SetAddressLine(record.VendorAddress.Address3, 3);
                    purchasesJournal.SetAddressLine(record.VendorAddress.Address4, 4);
                    purchasesJournal.SetAddressLine(record.VendorAddress.Address5, 5);
                }
                else
                {
                    record.VendorAddress = new DocumentAddress();
                    record.VendorAddress.Address1 = purchasesJournal.GetAddressLine(1);
                    record.VendorAddress.Address2 = purchasesJournal.GetAddressLine(2);
                    record.VendorAddress.Address3 = purchasesJournal.GetAddressLine(3);
                    record.VendorAddress.Address4 = purchasesJournal.GetAddressLine(4);
                    record.VendorAddress.Address5 = purchasesJournal.GetAddressLine(5);
                }

                for (int i = 0; i < record.LineItems.Count; i++)
                    PopulateLineItem(purchasesJournal, record.LineItems[i], i + 1);

                if (record.Freight != null)
                {
                    // Amount.Value is present because pre-validation rejects freight without an
                    // Amount. The tax code and the two tax amounts are set only when supplied.
                    purchasesJournal.SetFreightAmount(record.Freight.Amount.Value);
                    if (record.Freight.TaxCode != null)
                        purchasesJournal.SetFreightTaxCode(record.Freight.TaxCode);
                    if (record.Freight.Tax1Amount != null)
                        purchasesJournal.SetFreightTax1Amount(record.Freight.Tax1Amount.Value);
                    if (record.Freight.Tax2Amount != null)
                        purchasesJournal.SetFreightTax2Amount(record.Freight.Tax2Amount.Value);

                    // Freight job sites are split against the freight amount, in the same way that
                    // line job sites are split against the line amount.
                    if (record.Freight.JobSites?.Count > 0)
                    {
                        ProjectAllocation freightProj = purchasesJournal.AllocateFreightAmount();
                        AllocateProjects(freightProj, record.Freight.JobSites, record.Freight.Amount.Value, "the freight cost");
                    }
                }

                // Each of the three terms values is either written to the journal or, when absent,
                // read back from it into the record. The record therefore ends with a Terms object
                // holding all three.
                if (record.Terms == null)
                    record.Terms = new Terms();

                if (record.Terms.DiscountPercentage != null)
                {
                    purchasesJournal.SetTermDiscPercent(record.Terms.DiscountPercentage.Value);
                }
                else
                {
                    record.Terms.DiscountPercentage = purchasesJournal.GetTermDiscPercent();
                }


                if (record.Terms.DiscountDays != null)
                {
                    purchasesJournal.SetTermDiscDay(record.Terms.DiscountDays.Value);
                }
                else
                {
                    record.Terms.DiscountDays = purchasesJournal.GetTermDiscDay();
                }

                if (record.Terms.NetDays != null)
                {
                    purchasesJournal.SetTermDiscNetDay(record.Terms.NetDays.Value);
                }
                else
                {
                    record.Terms.NetDays = purchasesJournal.GetTermDiscNetDay();
                }

                SetDocumentTypeSpecificFields(purchasesJournal, record);

                // The result of Post is the record's outcome. The journal is then closed in the
                // finally block whether posting succeeded or not.
                return purchasesJournal.Post();
            }
            finally
            {
                SimplySDK.SDKInstanceManager.Instance.ClosePurchasesJournal();
            }
        }

        /// <summary>
        /// Fills one journal line, where lineNo is the one-based journal line. Most text, price and
        /// code fields are written when supplied and otherwise read back from the journal, while
        /// Amount is only ever written.
        /// </summary>
        private void PopulateLineItem(PurchasesJournal purchasesJournal, LineItem lineItem, int lineNo)
        {
            if (!string.IsNullOrEmpty(lineItem.ItemNumber))
            {
                // Auto-creation is checked per line and only for lines with an ItemNumber. A part
                // code used on several lines is created at most once, because later lines find it
                // through LoadByPartCode after a successful save.
                if (AutoCreateItems.Enabled)
                {

                    SimplySDK.InventoryModule.InventoryLedger inventoryLedger = SimplySDK.SDKInstanceManager.Instance.OpenInventoryLedger();
                    try
                    {
                        bool exists = inventoryLedger.LoadByPartCode(lineItem.ItemNumber);
                        if (!exists)
                        {
                            Parent.Log.Debug($"Auto creating item '{lineItem.ItemNumber}'", LogLevelEnum.Task);

                            // A failed InitializeNew and a failed save both throw and end the
                            // record. The inventory ledger is still closed by the finally block
                            // before the exception leaves.
                            bool rc = inventoryLedger.InitializeNew();

                            if (rc)
                            {
                                // The new item is built from the line using the configured asset
                                // and COGS accounts. Its internal and external ids are recorded
                                // only after a successful save.
                                Item item = InventoryHelper.LineItemToItem(lineItem, AutoCreateItems.AssetAccount, AutoCreateItems.CogsAccount, true);

                                rc = InventoryHelper.PopulateAndSaveItem(item, inventoryLedger, true);

                                if (rc)
                                {
                                    Truth.InsertRecord(item, item.InternalId, item.ExternalId, Parent.Id);
                                }
                                else
                                    throw new Exception($"The item '{lineItem.ItemNumber}' did not save successfully when attempting to auto create it in Sage");
                            }
                            else
                                throw new Exception("Failed to initialise a new item");
                        }

                    }
                    finally
                    {
                        SimplySDK.SDKInstanceManager.Instance.CloseInventoryLedger();
                    }
                }

                // The item number is set only after any auto-created item has been saved and the
                // inventory ledger closed.
                purchasesJournal.SetItemNumber(lineItem.ItemNumber, lineNo);
            }

            // A quantity with no enabled journal column throws rather than being dropped, which
            // stops the record before posting. Ordered and BackOrdered below behave the same way.
            if (lineItem.Quantity != null)
            {
                if (purchasesJournal.IsQuantityColumnEnabled)
                {
                    purchasesJournal.SetQuantity(lineItem.Quantity.Value, lineNo);
                }
                else
                {
                    throw new Exception(string.Format("Unable to set Quantity to {0} for line number {1}, the quantity field is not enabled in Sage", lineItem.Quantity, lineNo));
                }
            }

            if (lineItem.Ordered != null)
            {
                if (purchasesJournal.IsOrderColumnEnabled)
                {
                    purchasesJournal.SetOrdered(lineItem.Ordered.Value, lineNo);
                }
                else
                {
                    throw new Exception(string.Format("Unable to set Ordered to {0} for line number {1}, the order field is not enabled in Sage", lineItem.Ordered, lineNo));
                }
            }

            if (lineItem.BackOrdered != null)
            {
                if (purchasesJournal.IsBackOrderColumnEnabled)
                {
                    purchasesJournal.SetBackOrdered(lineItem.BackOrdered.Value, lineNo);
                }
                else
                {
                    throw new Exception(string.Format("Unable to set BackOrdered to {0} for line number {1}, the back order field is not enabled in Sage", lineItem.BackOrdered, lineNo));
                }
            }

            if (!string.IsNullOrEmpty(lineItem.Unit))
            {
                purchasesJournal.SetUnit(lineItem.Unit, lineNo);
            }
            else
                lineItem.Unit = purchasesJournal.GetUnit(lineNo);

            if (!string.IsNullOrEmpty(lineItem.Description))
            {
                purchasesJournal.SetDescription(lineItem.Description, lineNo);
            }
            else
                lineItem.Description = purchasesJournal.GetDescription(lineNo);

            if (lineItem.Price != null)
            {
                purchasesJournal.SetPrice(lineItem.Price.Value, lineNo);
            }
            else
                lineItem.Price = purchasesJournal.GetPrice(lineNo);

            // Amount is written when supplied but never read back, so a line without one keeps a
            // null Amount in the record.
            if (lineItem.Amount != null)
            {
                purchasesJournal.SetLineAmount(lineItem.Amount.Value, lineNo);
            }

            if (lineItem.TaxCode != null)
            {
                purchasesJournal.SetTaxCodeString(lineItem.TaxCode, lineNo);
            }
            else
                lineItem.TaxCode = purchasesJournal.GetTaxCodeString(lineNo);

            if (!string.IsNullOrEmpty(lineItem.Account))
            {
                purchasesJournal.SetLineAccount(lineItem.Account, lineNo);
            }
            else
                lineItem.Account = purchasesJournal.GetAccount(lineNo);

            // Pre-validation rejects job sites on a line with no Amount, so Amount.Value is
            // present here.
            if (lineItem.JobSites?.Count > 0)
            {
                ProjectAllocation projAlloc = purchasesJournal.AllocateLine(lineNo);
                string friendlyIdentifier = string.IsNullOrEmpty(lineItem.ItemNumber) ?
                  $"the line item at position {lineNo}" :
                  $"line item number '{lineItem.ItemNumber}'";
                AllocateProjects(projAlloc, lineItem.JobSites, lineItem.Amount.Value, friendlyIdentifier);
            }
        }

        /// <summary>
        /// Each job site goes to its own one-based allocation line, set by percentage when one is
        /// given and by amount otherwise. Save is called once after every site is set, so an
        /// exception on any site leaves the allocation unsaved.
        /// </summary>
        private void AllocateProjects(ProjectAllocation projAlloc, List<JobSite> jobSites, double lineAmount, string friendlyIdentifier)
        {
            for (int i = 0; i < jobSites.Count; i++)
            {
                JobSite jobSite = jobSites[i];

                try
                {
                    int linNo = i + 1;

                    projAlloc.SetProject(jobSite.Site, linNo);

                    // Percentage takes priority over Amount when both are given.
                    if (jobSite.Percentage != null)
                    {
                        try
                        {
                            projAlloc.SetPercent(jobSite.Percentage.Value, linNo);
                        }
                        catch (SimplySDK.SimplyNoAccessException)
                        {
                            /*
                             * If the user can't amend the allocation percent due to TemplateRestricted = 1, auto calculate the amount
                            */
                            jobSite.Amount = lineAmount * (jobSite.Percentage.Value / 100);

                            // The derived amount is stored back on the job site; for example, 25
                            // percent of a 200 line amount gives an Amount of 50.
                            projAlloc.SetAmount(jobSite.Amount.Value, linNo);
                        }
                    }
                    else
                    {
                        try
                        {
                            projAlloc.SetAmount(jobSite.Amount.Value, linNo);
                        }
                        catch (SimplySDK.SimplyNoAccessException)
                        {
                            /*
                             * If the user can't amend the amount due to TemplateRestricted = 1, auto calculate the percent
                            */
                            jobSite.Percentage = (jobSite.Amount.Value / lineAmount) * 100;

                            // The derived percentage is stored back on the job site; for example,
                            // an Amount of 50 on a 200 line amount gives a Percentage of 25.
                            projAlloc.SetPercent(jobSite.Percentage.Value, linNo);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure for a site, including one in the fallback calls, is rethrown
                    // with the target and site name added, keeping the original as the inner
                    // exception.
                    throw new Exception($"Failed to allocate {friendlyIdentifier} to the '{jobSite.Site}' job site: {ex.Message}", ex);
                }
            }

            projAlloc.Save();
        }
    }
}
