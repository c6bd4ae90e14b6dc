/*
 * Imports sales documents into Sage 50 one record at a time, through the SimplySDK sales journal.
 * Each record is pre-validated first: customer names and item numbers are filled in from external
 * ids or match fields, and every problem is logged before the record is rejected. ProcessRecord
 * then opens a fresh journal and auto-creates a missing customer before selecting it. It writes
 * the header, lines, freight and terms, and posts the journal. Wherever the record leaves a value
 * empty, Sage's value is read back into the record instead. Subclasses supply the transaction type
 * and can add their own validation and journal fields, which are applied last before posting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SimplySDK;
using SimplySDK.ReceivableModule;
using SimplySDK.Support;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.Attributes;
using Quaberia.ERP.Sage50CAV2024_1.Helpers;
using Quaberia.ERP.Sage50CAV2024_1.Model;
using Quaberia.ERP.Sage50CAV2024_1.Objects;
using Quaberia.ERP.Sage50CAV2024_1.Properties;

namespace Quaberia.ERP.Sage50CAV2024_1.Tasks
{
    public abstract class ImportSalesDocumentsRuntime<TRecord> : BaseImportTaskRuntime<TRecord>
        where TRecord : SalesDocument
    {
        /// <summary>
        /// Chooses the journal transaction type passed to SelectTransType. Order and Quote store
        /// the document number in OrderQuoteNum; every other type uses InvoiceNumber.
        /// </summary>
        protected abstract DocumentTypeEnum GetTransactionType();

        /// <summary>
        /// Customer fields used by TraderHelper to find a customer name when the record gives none;
        /// an empty list skips that lookup.
        /// </summary>
        public List<TraderMatchFieldEnum> MatchFields { get; set; }

        public bool AutoCreateCustomers { get; set; }

        /// <summary>
        /// Controls whether missing items are created in the inventory ledger, and which asset and
        /// COGS accounts they get; checked by PreValidateSettings.
        /// </summary>
        public AutoCreateItemsSettings AutoCreateItems { get; set; }

        /// <summary>
        /// Hook for subclass-specific record checks; the default accepts every record, and
        /// returning false rejects it alongside the common checks.
        /// </summary>
        protected virtual bool PreValidateDocumentTypeSpecificFields(TRecord record)
        {
            return true;
        }
        /// <summary>
        /// Hook called after all common fields are set and just before Post, so a subclass can add
        /// or override journal fields.
        /// </summary>
        protected virtual void SetDocumentTypeSpecificFields(SalesJournal salesJournal, TRecord record)
        {            
        }

        /// <summary>
        /// Rejects the task settings when the auto-create item settings fail their own validation,
        /// logging the reason through the parent task's log.
        /// </summary>
        protected override bool PreValidateSettings()
        {
            var result = AutoCreateItems.Validate();
            if (!result.Result)
                Parent.Log.Error(result.Error);

            return result.Result;
        }

        /// <summary>
        /// Runs every check and only clears result, so all errors for a record are logged together
        /// rather than stopping at the first. It also mutates the record: customer InternalId,
        /// customer Name and line ItemNumbers may be filled in here for ProcessRecord to use.
        /// </summary>
        protected override bool PreValidateRecord(TRecord record)
        {
            var result = true;

            // ProcessRecord reads Customer.Name without a null check, so a record without a
            // customer must stop here.
            if (record.Customer == null)
            {
                LogError(record, "A Customer must be specified", "Pre-validation");
                result = false;
            }
            else
            {
                // Load up the internalId based on the externalId
                if (string.IsNullOrEmpty(record.Customer.Name) && !string.IsNullOrEmpty(record.Customer.ExternalId))
                    record.Customer.InternalId = Truth.GetInternalId(record.Customer, record.Customer.ExternalId, Parent.Id);

                // The match-field lookup runs only when the name is still empty. It receives the
                // customer object, including any InternalId resolved from ExternalId just above.
                if (string.IsNullOrEmpty(record.Customer.Name) && MatchFields.Count > 0)
                {
                    record.Customer.Name = TraderHelper.LookupCustomerName(record.Customer, MatchFields, Parent.Log);
                }

                // '<One-time customer>' passes this check as an ordinary name, and ProcessRecord
                // skips auto-creation for it.
                if (string.IsNullOrEmpty(record.Customer.Name)) 
                {
                    LogError(record, "A Name isn't specified for the Customer and it couldn't be determined based on ExternalId or the Match Fields task setting. If you want to use a one-time customer, specify '<One-time customer>' as the Name.", "Pre-validation");
                    result = false;
                }
            }

            if (record.LineItems != null)
            {
                foreach (var item in record.LineItems)
                {
                    // Load up the item number based on the externalId
                    if (!string.IsNullOrEmpty(item.ItemExternalId) && string.IsNullOrEmpty(item.ItemNumber))
                        item.ItemNumber = Truth.GetInternalId(new Item(), item.ItemExternalId, Parent.Id);
                }

                // Every line needs at least one of Quantity, Ordered or BackOrdered; a line with
                // only BackOrdered passes.
                if (record.LineItems.Any(l => !l.Quantity.HasValue && !l.Ordered.HasValue && !l.BackOrdered.HasValue))
                {
                    LogError(record, "A Quantity, Ordered or BackOrdered value must be provided for every LineItem", "Pre-validation");
                    result = false;
                }

                // PopulateLineItem reads Amount.Value as the base for line job-site allocations.
                if (record.LineItems.Any(l => l.JobSites?.Count > 0 && !l.Amount.HasValue))
                {
                    LogError(record, "An Amount must be provided for every LineItem that has JobSites", "Pre-validation");
                    result = false;
                }
            }

            // ProcessRecord calls Freight.Amount.Value unconditionally once Freight exists, so a
            // freight block without an amount is rejected here.
            if (record.Freight != null)
            {
                if (!record.Freight.Amount.HasValue)
                {
                    LogError(record, "An Amount must be provided for the Freight", "Pre-validation");
                    result = false;
                }
            }

            if (!PreValidateDocumentTypeSpecificFields(record))
                result = false;
            
            return result;
        }

        /// <summary>
        /// Fills one sales journal entry from the record and returns the result of Post. The record
        /// is also updated with Sage's defaults for every field it left empty, such as the document
        /// number, addresses, terms and line values.
        /// </summary>
        protected override bool ProcessRecord(TRecord record)
        {
            var transactionType = GetTransactionType();
            // The journal is opened per record and closed in the finally block, so it is released
            // even when a step throws.
            var salesJournal = SimplySDK.SDKInstanceManager.Instance.OpenSalesJournal();
            try
            {
                salesJournal.SelectTransType((short)transactionType);

                // Perform any Customer auto-creation 
                if (AutoCreateCustomers && record.Customer.Name != "<One-time customer>")
                {
                    var customerLedger = SimplySDK.SDKInstanceManager.Instance.OpenCustomerLedger();
                    try
                    {
                        if (!customerLedger.LoadByName(record.Customer.Name))
                        {
                            Parent.Log.Debug("Auto creating customer '" + record.Customer.Name + "'", LogLevelEnum.Task);
                            customerLedger.InitializeNew();
                            // A failed save throws, which abandons the whole record before any
                            // journal fields are written.
                            if (TraderHelper.PopulateAndSaveCustomer(record.Customer, customerLedger))
                                Truth.InsertRecord(record.Customer, record.Customer.InternalId, record.Customer.ExternalId, Parent.Id);
                            else
                                throw new Exception("The customer '" + record.Customer.Name + "' did not save successfully when attempting to auto create it in Sage");
                        }
                    }
                    finally
                    {
                        SimplySDK.SDKInstanceManager.Instance.CloseCustomerLedger();
                    }
                }

                // The customer is selected after any auto-creation so the name exists in Sage. The
                // address, ship-to and term values read back further down come from the journal
                // after this selection.
                salesJournal.SelectAPARLedger(record.Customer.Name);

                // Lookup/create the doc number
                if (!string.IsNullOrEmpty(record.InternalId))
                {
                    // A supplied InternalId becomes the document number; otherwise the number Sage
                    // proposes is copied into the record, so callers see the number that was
                    // posted.
                    if (transactionType == DocumentTypeEnum.Order || transactionType == DocumentTypeEnum.Quote)
                        salesJournal.OrderQuoteNum = record.InternalId;
                    else
                        salesJournal.InvoiceNumber = record.InternalId;
                }
                else
                {
                    if (transactionType == DocumentTypeEnum.Order || transactionType == DocumentTypeEnum.Quote)
                        record.InternalId = salesJournal.OrderQuoteNum;
                    else 
                        record.InternalId = salesJournal.InvoiceNumber;
                }
                
                // A record without a date is stamped with today's date, and the record keeps that
                // value.
                if (!record.Date.HasValue)
                    record.Date = DateTime.Today;
                // Dates are passed as text in the "MMM dd, yyyy" pattern: abbreviated month,
                // two-digit day, four-digit year.
                salesJournal.SetJournalDate(record.Date.Value.ToString("MMM dd, yyyy"));

                // Set shipping date
                if (record.ShippingDate.HasValue)
                    salesJournal.SetShipDate(record.ShippingDate.Value.ToString("MMM dd, yyyy"));

                if (!string.IsNullOrEmpty(record.Salesperson))
                    salesJournal.SelectSalesman(record.Salesperson);

                if (!string.IsNullOrEmpty(record.ShipFrom))
                    salesJournal.SelectLocation(record.ShipFrom);

                // Fetch and/or set the Customer Address
                if (record.CustomerAddress != null && salesJournal.IsAddressEnabled)
                {
                    salesJournal.SetAddressLine(record.CustomerAddress.Address1, 1);
                    salesJournal.SetAddressLine(record.CustomerAddress.Address2, 2);
                    salesJournal.SetAddressLine(record.CustomerAddress.Address3, 3);
                    salesJournal.SetAddressLine(record.CustomerAddress.Address4, 4);
                    salesJournal.SetAddressLine(record.CustomerAddress.Address5, 5);
                }
                else
                {
                    record.CustomerAddress = new DocumentAddress();
                    record.CustomerAddress.Address1 = salesJournal.GetAddressLine(1);
                    record.CustomerAddress.Address2 = salesJournal.GetAddressLine(2);
                    record.CustomerAddress.Address3 = salesJournal.GetAddressLine(3);
                    record.CustomerAddress.Address4 = salesJournal.GetAddressLine(4);
                    record.CustomerAddress.Address5 = salesJournal.GetAddressLine(5);
                }

                // Fetch and/or set the shipping address
                if (record.ShippingAddress != null)
                {
                    // A named ship-to address takes precedence: Sage's saved lines for that name
                    // overwrite any lines supplied in the record. Without a name, all six supplied
                    // lines are written, including empty ones.
                    if (!string.IsNullOrEmpty(record.ShippingAddress.AddressName))
                    {
                        salesJournal.SelectShiptoAddressName(record.ShippingAddress.AddressName);
                        record.ShippingAddress.Address1 = salesJournal.GetShipToAddressLine(1);
                        record.ShippingAddress.Address2 = salesJournal.GetShipToAddressLine(2);
                        record.ShippingAddress.Address3 = salesJournal.GetShipToAddressLine(3);
                        record.ShippingAddress.Address4 = salesJournal.GetShipToAddressLine(4);
                        record.ShippingAddress.Address5 = salesJournal.GetShipToAddressLine(5);
                        record.ShippingAddress.Address6 = salesJournal.GetShipToAddressLine(6);
                    }
                    else
                    {
                        salesJournal.SetShipToAddressLine(record.ShippingAddress.Address1, 1);
                        salesJournal.SetShipToAddressLine(record.ShippingAddress.Address2, 2);
                        salesJournal.SetShipToAddressLine(record.ShippingAddress.Address3, 3);
                        salesJournal.SetShipToAddressLine(record.ShippingAddress.Address4, 4);
                        salesJournal.SetShipToAddressLine(record.ShippingAddress.Address5, 5);
                        salesJournal.SetShipToAddressLine(record.ShippingAddress.Address6, 6);
                    }
                }
                else
                {
                    record.ShippingAddress = new ShippingAddress();
                    record.ShippingAddress.Address1 = salesJournal.GetShipToAddressLine(1);
                    record.ShippingAddress.Address2 = salesJournal.GetShipToAddressLine(2);
                    record.ShippingAddress.Address3 = salesJournal.GetShipToAddressLine(3);
                    record.ShippingAddress.Address4 = salesJournal.GetShipToAddressLine(4);
                    record.ShippingAddress.Address5 = salesJournal.GetShipToAddressLine(5);
                    record.ShippingAddress.Address6 = salesJournal.GetShipToAddressLine(6);
                }

                // Journal rows are 1-based, so list index 0 is written to row 1.
                for (int i = 0; i < record.LineItems.Count; i++)
                    PopulateLineItem(salesJournal, record.LineItems[i], i + 1);

                if (record.Freight != null)
                {
                    // Pre-validation guarantees Amount is present whenever Freight is set.
                    salesJournal.SetFreightAmount(record.Freight.Amount.Value);

                    if (record.Freight.TaxCode != null)
                        salesJournal.SetFreightTaxCode(record.Freight.TaxCode);

                    // If tax1/tax2 amount is provided then set tax1/tax2 amount
                    // If not, then Sage will automatically calculate it
                    if (record.Freight.Tax1Amount.HasValue)
                        salesJournal.SetFreightTax1Amount(record.Freight.Tax1Amount.Value);

                    if (record.Freight.Tax2Amount.HasValue)
                        salesJournal.SetFreightTax2Amount(record.Freight.Tax2Amount.Value);

                    // Freight allocations use the freight amount as the base for converting
                    // between percentages and amounts.
                    if (record.Freight.JobSites?.Count > 0)
                    {
                        var projAlloc = salesJournal.AllocateFreightAmount();
                        AllocateProjects(projAlloc, record.Freight.JobSites, record.Freight.Amount.Value, "the freight cost");
                    }
                }

                // Set payment terms if specified, if not just load what Sage has
                if (record.Terms == null)
                    record.Terms = new Terms();

                // Each of the three terms is handled independently: a supplied value is written,
                // and a missing one is filled from the journal.
                if (record.Terms.DiscountPercentage.HasValue)
                    salesJournal.SetTermDiscPercent(record.Terms.DiscountPercentage.Value);
                else
                    record.Terms.DiscountPercentage = salesJournal.GetTermDiscPercent();
                if (record.Terms.DiscountDays.HasValue)
                    salesJournal.SetTermDiscDay(record.Terms.DiscountDays.Value);
                else
                    record.Terms.DiscountDays = salesJournal.GetTermDiscDay();
                if (record.Terms.NetDays.HasValue)
                    salesJournal.SetTermDiscNetDay(record.Terms.NetDays.Value);
                else
                    record.Terms.NetDays = salesJournal.GetTermDiscNetDay();

                if (!string.IsNullOrEmpty(record.Message))
                    salesJournal.SetComment(record.Message);

                // Runs after every common field so subclass values are set last and are not
                // overwritten before Post.
                SetDocumentTypeSpecificFields(salesJournal, record);

                // Finally, post the record
                return salesJournal.Post();
            }
            finally
            {
                SimplySDK.SDKInstanceManager.Instance.CloseSalesJournal();
            }
        }

        /// <summary>
        /// Writes one record line into journal row lineNo. Supplied values are written to the
        /// journal, and most missing ones are read back into the line. Amount is the exception: it
        /// is only written, never read back. A value whose journal column is disabled raises an
        /// exception, abandoning the record.
        /// </summary>
        private void PopulateLineItem(SalesJournal salesJournal, LineItem lineItem, int lineNo)
        {
            if (!string.IsNullOrEmpty(lineItem.ItemNumber))
            {
                // The inventory ledger is opened only when auto-creation is enabled, and it is
                // closed in finally whether creation succeeds or throws.
                if (AutoCreateItems.Enabled)
                {
                    var inventoryLedger = SimplySDK.SDKInstanceManager.Instance.OpenInventoryLedger();
                    try
                    {
                        if (!inventoryLedger.LoadByPartCode(lineItem.ItemNumber))
                        {
                            Parent.Log.Debug("Auto creating item '" + lineItem.ItemNumber + "'", LogLevelEnum.Task);
                            if (inventoryLedger.InitializeNew())
                            {
                                // The new item is built from the line's own data plus the asset
                                // and COGS accounts from the task settings, then stored in Truth
                                // so its external id can be resolved later.
                                var item = InventoryHelper.LineItemToItem(lineItem, AutoCreateItems.AssetAccount, AutoCreateItems.CogsAccount, true);
                                if (InventoryHelper.PopulateAndSaveItem(item, inventoryLedger, true))
                                    Truth.InsertRecord(item, item.InternalId, item.ExternalId, Parent.Id);
                                else
                                    throw new Exception("The item '" + lineItem.ItemNumber + "' did not save successfully when attempting to auto create it in Sage");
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

                // Set after any auto-creation so the part code exists in the inventory ledger when
                // the row references it.
                salesJournal.SetItemNumber(lineItem.ItemNumber, lineNo);
            }
            if (lineItem.Quantity.HasValue)
            {
                // Quantity, Ordered and BackOrdered each need their column enabled for the current
                // transaction type; setting one whose column is disabled throws rather than being
                // silently dropped.
                if (salesJournal.IsQuantityColumnEnabled)
                    salesJournal.SetQuantity(lineItem.Quantity.Value, lineNo);
                else
                    throw new Exception(string.Format("Unable to set Quantity to {0} for line number {1}, the quantity field is not enabled in Sage", lineItem.Quantity, lineNo));
            }
            if (lineItem.Ordered.HasValue)
            {
                if (salesJournal.IsOrderColumnEnabled)
                    salesJournal.SetOrdered(lineItem.Ordered.Value, lineNo);
                else
                    throw new Exception(string.Format("Unable to set Ordered to {0} for line number {1}, the order field is not enabled in Sage", lineItem.Ordered, lineNo));
            }
            if (lineItem.BackOrdered.HasValue)
            {
                if (salesJournal.IsBackOrderColumnEnabled)
                    salesJournal.SetBackOrdered(lineItem.BackOrdered.Value, lineNo);
                else
                    throw new Exception(string.Format("Unable to set BackOrdered to {0} for line number {1}, the back order field is not enabled in Sage", lineItem.BackOrdered, lineNo));
            }
            // From here on, the fields set before (such as the item number) determine the defaults
            // Sage proposes, and those defaults are copied back into the line.
            if (!string.IsNullOrEmpty(lineItem.Unit))
                salesJournal.SetUnit(lineItem.Unit, lineNo);
            else
                lineItem.Unit = salesJournal.GetUnit(lineNo);

            if (!string.IsNullOrEmpty(lineItem.Description))
                salesJournal.SetDescription(lineItem.Description, lineNo);
            else
                lineItem.Description = salesJournal.GetDescription(lineNo);

            if (lineItem.BasePrice.HasValue)
                salesJournal.SetBasePrice(lineItem.BasePrice.Value, lineNo);
            else
                lineItem.BasePrice = salesJournal.GetBasePrice(lineNo);

            if (lineItem.DiscountPercentage.HasValue)
                salesJournal.SetLineDiscountPercentage(lineItem.DiscountPercentage.Value, lineNo);
            else
                lineItem.DiscountPercentage = salesJournal.GetDiscountPercentage(lineNo);

            if (lineItem.Price.HasValue)
                salesJournal.SetPrice(lineItem.Price.Value, lineNo);
            else
                lineItem.Price = salesJournal.GetPrice(lineNo);

            if (lineItem.Amount.HasValue)
                salesJournal.SetLineAmount(lineItem.Amount.Value, lineNo);

            // TaxCode is tested for null rather than empty, so an empty string is written to the
            // journal instead of reading Sage's code.
            if (lineItem.TaxCode != null)
                salesJournal.SetTaxCodeString(lineItem.TaxCode, lineNo);
            else
                lineItem.TaxCode = salesJournal.GetTaxCodeString(lineNo);

            if (!string.IsNullOrEmpty(lineItem.Account))
                salesJournal.SetLineAccount(lineItem.Account, lineNo);
            else
                lineItem.Account = salesJournal.GetAccount(lineNo);

            // Handle projects
            if (lineItem.JobSites?.Count > 0)
            {
                var projAlloc = salesJournal.AllocateLine(lineNo);
                // The name used in allocation errors: the item number when there is one, otherwise
                // the 1-based row position, for example "the line item at position 2".
                var friendlyIdentifier = string.IsNullOrEmpty(lineItem.ItemNumber) ? $"the line item at position {lineNo}" : $"line item number '{lineItem.ItemNumber}'";
                // Pre-validation rejects job sites on a line with no Amount, so Amount.Value is
                // present here.
                AllocateProjects(projAlloc, lineItem.JobSites, lineItem.Amount.Value, friendlyIdentifier);
            }
        }

        /// <summary>
        /// Allocates an amount across job sites in order, one allocation slot per site starting at
        /// 1. Each site uses its Percentage when given, otherwise its Amount. Save is called once
        /// after every site is set, so a failure on any site throws before anything is saved.
        /// </summary>
        private void AllocateProjects(ProjectAllocation projAlloc, List<JobSite> jobSites, double lineAmount, string friendlyIdentifier)
        {
            for (int i = 0; i < jobSites.Count; i++)
            {
                var jobSite = jobSites[i];
                try
                {
                    int allocationNum = i + 1;

                    projAlloc.SetProject(jobSite.Site, allocationNum);

                    if (jobSite.Percentage.HasValue)
                    {
                        try
                        {
                            projAlloc.SetPercent(jobSite.Percentage.Value, allocationNum);
                        }
                        catch (SimplyNoAccessException) // If we can't set the percentage, set the amount instead
                        {
                            // Converts the percentage to an amount of the base when percentages
                            // can't be set: a base of 200 at 25% gives 200 * (25 / 100) = 50. The
                            // computed amount is kept on the job site.
                            jobSite.Amount = lineAmount * (jobSite.Percentage.Value / 100);
                            projAlloc.SetAmount(jobSite.Amount.Value, allocationNum);
                        }
                    }
                    else
                    {
                        try
                        {
                            // When Percentage is absent, Amount is required. A missing Amount
                            // throws from .Value and is reported through the wrapper below.
                            projAlloc.SetAmount(jobSite.Amount.Value, allocationNum);
                        }
                        catch (SimplyNoAccessException) // If we can't set the amount, set the percentage instead
                        {
                            // Converts the amount to a percentage of the base: 50 of 200 gives (50
                            // / 200) * 100 = 25. A zero base gives Infinity or NaN from the double
                            // division instead of an exception.
                            jobSite.Percentage = (jobSite.Amount.Value / lineAmount) * 100;
                            projAlloc.SetPercent(jobSite.Percentage.Value, allocationNum);
                        }
                    }
                }
                catch(Exception exc)
                {
                    // Wraps any failure with the line or freight identifier and the site name,
                    // keeping the original exception as the inner exception.
                    throw new Exception($"Failed to allocate {friendlyIdentifier} to the '{jobSite.Site}' job site: {exc.Message}", exc);
                }
            }

            projAlloc.Save();
        }
    }
}
