/*
 * Imports sales orders into Sage 200 Evolution: each input record becomes a Pastel.Evolution sales
 * order, which is saved, and its resulting values are copied back into the record.
 * PreValidateRecord finds and checks the customer and requires each order line to name exactly one
 * of an inventory item or a GL account. ProcessRecord copies the header fields, builds each line
 * through ProcessItem and saves the order. PostProcessRecord completes or processes the order and
 * copies totals back. The field _linesToProcess carries state from ProcessItem to
 * PostProcessRecord, so one record's ProcessRecord must run before its own PostProcessRecord, with
 * no other record in between.
 */
using Quaberia.Core.Attributes;
using System.ComponentModel;
using Quaberia.ERP.SageEvolutionV7.Helpers;
using Quaberia.ERP.SageEvolutionV7.Model;
using Pastel.Evolution;
using Quaberia.ERP.SageEvolutionV7.TypeConverters;
using Quaberia.ERP.SageEvolutionV7.Objects;
using System.Collections.Generic;
using System;
using SalesOrder = Quaberia.ERP.SageEvolutionV7.Model.SalesOrder;

namespace Quaberia.ERP.SageEvolutionV7.Tasks
{
    /// <summary>
    /// Task that maps the local SalesOrder model onto the Sage SalesOrder type through the
    /// BaseImportTask hooks overridden below.
    /// </summary>
    [HelpLink("sage-200-evolution/import-sales-orders.html")]
    [Task("Import Sales Orders", "Workflow")]
    public class ImportSalesOrders : BaseImportTask<SalesOrder, Pastel.Evolution.SalesOrder>
    {
        #region Private Declarations

        /// <summary>
        /// Set by ProcessItem when a line carries a ToProcess quantity while the order is not
        /// auto-completed, and read by PostProcessRecord to decide whether to call Process;
        /// ProcessRecord resets it so one order's lines cannot trigger processing for the next.
        /// </summary>
        private bool _linesToProcess = false;

        #endregion
        #region Public Properties

        /// <summary>
        /// Passed straight to CustomerHelper.MatchCustomer in PreValidateRecord; the list order is
        /// kept as the user configured it.
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Match Customers On")]
        [Description("Select the fields to use to matching existing customers in Sage 200 Evolution. This will be used when a Code is not specified in the XML.")]
        [TypeConverter(typeof(MatchFieldsListTypeConverter))]
        public List<MatchFieldsEnum> MatchFields { get; set; } 

        #endregion

        #region Constructors

        /// <summary>
        /// The base constructor receives the fixed string "sales_orders"; the remaining settings
        /// are defaults the user can change in the task properties.
        /// </summary>
        public ImportSalesOrders() : base("sales_orders")
        {
            Name = "Import Sales Orders";

            // Turned on for every instance of this task.
            PreventReprocessing = true;

            // Starts as an empty list rather than null, so MatchCustomer always receives a list
            // even before the user picks any fields.
            MatchFields = new List<MatchFieldsEnum>();
        }

        #endregion


        #region BaseImportTask<T> Implementation

        /// <summary>
        /// Rejects a record before any Sage object is built; the first failed rule logs one error
        /// against the record and returns false, so later lines are not checked.
        /// </summary>
        protected override bool PreValidateRecord(SalesOrder record)
        {
            // MatchCustomer works on record.Customer with the configured MatchFields; the later
            // steps use record.Customer.Code, so this must succeed first.
            if (!CustomerHelper.MatchCustomer(record.Customer, MatchFields, Parent.Log))
            {
                // A single message covers every way matching can fail, because MatchCustomer
                // reports only true or false here.
                LogError(record, "No customer Code was provided, and it could not be determined based on ExternalId or the 'Match Customers On' setting");
                return false;
            }

            // Check if the customer exists
            if (!CustomerHelper.CheckCustomerExists(record.Customer, out string errorText))
            {
                // The helper supplies the message text through its out parameter, so it is logged
                // unchanged.
                LogError(record, errorText);
                return false;
            }

            // Each line must name exactly one source: an inventory item or a GL account.
            // ProcessItem depends on this, because its else branch reads GlAccount.Code without a
            // null check.
            foreach (var item in record.OrderItems)
            {
                // The null-conditional treats a missing InventoryItem object the same as an empty
                // code.
                if (String.IsNullOrEmpty(item.InventoryItem?.Code))
                {
                    if (String.IsNullOrEmpty(item.GlAccount?.Code))
                    {
                        // The position is one-based: a failing third line (IndexOf returns 2) is
                        // reported as position 3.
                        LogError(record, $"No InventoryItem Code or GlAccount Code was provided for the OrderItem at position {record.OrderItems.IndexOf(item)+1}");
                        return false;
                    }
                }

                // This is the second half of the exactly-one rule: a line that has both codes is
                // rejected too, even though ProcessItem would simply prefer the inventory item.
                if (!String.IsNullOrEmpty(item.InventoryItem?.Code))
                {
                    if (!String.IsNullOrEmpty(item.GlAccount?.Code))
                    {
                        LogError(record, $"Both an InventoryItem Code and GlAccount Code were provided for the OrderItem at position {record.OrderItems.IndexOf(item)+1}");
                        return false;

                    }
                }
            }

            // Reached only when the customer resolved and every line has exactly one code; an
            // order with no lines also passes.
            return true;
        }

        /// <summary>
        /// Builds the Sage order in a fixed order. Customer and TaxMode are set first, because the
        /// address fallbacks read the customer, and ProcessItem reads both the customer's price
        /// list and the order's TaxMode. Lines come next, then custom fields, then Save. The input
        /// record is updated as it goes, so it ends up holding the values that were actually used.
        /// </summary>
        protected override Pastel.Evolution.SalesOrder ProcessRecord(SalesOrder input)
        {
            // A new Sage order is created for every record; nothing here looks up an existing
            // order.
            var salesOrder = new Pastel.Evolution.SalesOrder();
            // Must be cleared per record because the task instance is reused. In the block below,
            // SetField calls pass either a fallback (the current time for the dates, the
            // customer's postal or default delivery address for the addresses) or a getter on the
            // Sage order. SetLookupField calls turn the input value into a Sage ID or object: by
            // code, by company name for Prospect, or by constructing the lookup type directly.
            _linesToProcess = false;

            // Customer
            salesOrder.Customer = new Pastel.Evolution.Customer(input.Customer.Code);

            // TaxMode
            SetField(input.TaxMode,
                (v) => salesOrder.TaxMode = v.Value,
                () => salesOrder.TaxMode,
                (v) => input.TaxMode = v.Value,
                nameof(input.TaxMode));

            // OrderDate
            SetField(input.OrderDate,
                DateTime.Now,
                (v) => salesOrder.OrderDate = v.Value,
                (v) => input.OrderDate = v);

            // InvoiceDate
            SetField(input.InvoiceDate,
                DateTime.Now,
                (v) => salesOrder.InvoiceDate = v.Value,
                (v) => input.InvoiceDate = v);

            // InvoiceTo
            SetField(input.InvoiceTo?.ToSageAddress(),
                salesOrder.Customer.PostalAddress,
                (v) => salesOrder.InvoiceTo = v,
                (v) => input.InvoiceTo = new Model.Address(v));

            // DeliverTo
            SetField(input.DeliverTo?.ToSageAddress(),
                salesOrder.Customer.DefaultDeliveryAddress,
                (v) => salesOrder.DeliverTo = v,
                (v) => input.DeliverTo = new Model.Address(v));
            
            // AccountId
            SetField(input.AccountId,
                (v) => salesOrder.AccountID = v.Value,
                () => salesOrder.AccountID,
                (v) => input.AccountId = v,
                nameof(input.AccountId));
            
            // ActiveSalesOpportunity
            SetField(input.ActiveSalesOpportunity,
                (v) => salesOrder.ActiveSalesOpportunity = v.Value,
                () => salesOrder.ActiveSalesOpportunity,
                (v) => input.ActiveSalesOpportunity = v,
                nameof(input.ActiveSalesOpportunity));
            
            // AllowInvoiceRounding
            SetField(input.AllowInvoiceRounding,
                (v) => salesOrder.AllowInvoiceRounding = v.Value,
                () => salesOrder.AllowInvoiceRounding,
                (v) => input.AllowInvoiceRounding = v,
                nameof(input.AllowInvoiceRounding));
            
            // DeliveryDate
            SetField(input.DeliveryDate,
                (v) => salesOrder.DeliveryDate = v.Value,
                () => salesOrder.DeliveryDate,
                (v) => input.DeliveryDate = v,
                nameof(input.DeliveryDate));
            
            // DeliveryNote
            SetField(input.DeliveryNote,
                (v) => salesOrder.DeliveryNote = v,
                () => salesOrder.DeliveryNote,
                (v) => input.DeliveryNote = v,
                nameof(input.DeliveryNote));
            
            // Description
            SetField(input.Description,
                (v) => salesOrder.Description = v,
                () => salesOrder.Description,
                (v) => input.Description = v,
                nameof(input.Description));
            
            // Discount
            SetField(input.Discount,
                (v) => salesOrder.Discount = v.Value,
                () => salesOrder.Discount,
                (v) => input.Discount = v,
                nameof(input.Discount));
            
            // DiscountForeign
            SetField(input.DiscountForeign,
                (v) => salesOrder.DiscountForeign = v.Value,
                () => salesOrder.DiscountForeign,
                (v) => input.DiscountForeign = v,
                nameof(input.DiscountForeign));
            
            // DiscountPercent
            SetField(input.DiscountPercent,
                (v) => salesOrder.DiscountPercent = v.Value,
                () => salesOrder.DiscountPercent,
                (v) => input.DiscountPercent = v,
                nameof(input.DiscountPercent));
            
            // DueDate
            SetField(input.DueDate,
                (v) => salesOrder.DueDate = v.Value,
                () => salesOrder.DueDate,
                (v) => input.DueDate = v,
                nameof(input.DueDate));
            
            // ExchangeRate
            SetField(input.ExchangeRate,
                (v) => salesOrder.ExchangeRate = v.Value,
                () => salesOrder.ExchangeRate,
                (v) => input.ExchangeRate = v,
                nameof(input.ExchangeRate));
            
            // ExternalOrderNo
            SetField(input.ExternalOrderNo,
                (v) => salesOrder.ExternalOrderNo = v,
                () => salesOrder.ExternalOrderNo,
                (v) => input.ExternalOrderNo = v,
                nameof(input.ExternalOrderNo));
            
            // MessageLine1
            SetField(input.MessageLine1,
                (v) => salesOrder.MessageLine1 = v,
                () => salesOrder.MessageLine1,
                (v) => input.MessageLine1 = v,
                nameof(input.MessageLine1));
            
            // MessageLine2
            SetField(input.MessageLine2,
                (v) => salesOrder.MessageLine2 = v,
                () => salesOrder.MessageLine2,
                (v) => input.MessageLine2 = v,
                nameof(input.MessageLine2));
            
            // MessageLine3
            SetField(input.MessageLine3,
                (v) => salesOrder.MessageLine3 = v,
                () => salesOrder.MessageLine3,
                (v) => input.MessageLine3 = v,
                nameof(input.MessageLine3));
            
            // PrintCount
            SetField(input.PrintCount,
                (v) => salesOrder.PrintCount = v.Value,
                () => salesOrder.PrintCount,
                (v) => input.PrintCount = v,
                nameof(input.PrintCount));
            
            // ProcessOnHold
            SetField(input.ProcessOnHold,
                (v) => salesOrder.ProcessOnHold = v.Value,
                () => salesOrder.ProcessOnHold,
                (v) => input.ProcessOnHold = v,
                nameof(input.ProcessOnHold));
            
            // TaxNumber
            SetField(input.TaxNumber,
                (v) => salesOrder.TaxNumber = v,
                () => salesOrder.TaxNumber,
                (v) => input.TaxNumber = v,
                nameof(input.TaxNumber));
            
            // Branch
            SetLookupField(input.Branch,
                l => Branch.FindByCode(l),
                v => salesOrder.BranchID = v,
                nameof(input.Branch));
            
            // DeliveryMethod
            SetLookupField(input.DeliveryMethod,
                l => new DeliveryMethod(l),
                v => salesOrder.DeliveryMethod = v,
                nameof(input.DeliveryMethod));
            
            // OrderPriority
            SetLookupField(input.OrderPriority,
                l => new Priority(l),
                v => salesOrder.OrderPriority = v,
                nameof(input.OrderPriority));
            
            // OrderStatus
            SetLookupField(input.OrderStatus,
                l => new OrderStatus(l),
                v => salesOrder.OrderStatus = v,
                nameof(input.OrderStatus));
            
            // Project
            SetLookupField(input.Project,
                l => Project.FindByCode(l),
                v => salesOrder.ProjectID = v,
                nameof(input.Project));
            
            // Prospect
            SetLookupField(input.Prospect,
                l => Prospect.FindByCompanyName(l),
                v => salesOrder.ProspectID = v,
                nameof(input.Prospect));
            
            // Representative
            SetLookupField(input.Representative,
                l => SalesRepresentative.FindByCode(l),
                v => salesOrder.RepresentativeID = v,
                nameof(input.Representative));
            
            // SettlementTerms
            SetLookupField(input.SettlementTerms,
                l => SettlementTerms.FindByCode(l),
                v => salesOrder.SettlementTermsID = v,
                nameof(input.SettlementTerms));
            
            // TaxType
            SetLookupField(input.TaxType,
                l => TaxRate.GetByCode(l),
                v => salesOrder.TaxType = v,
                nameof(input.TaxType));

            // Lines are added only after every header field is set, so each line can use the
            // order's TaxMode as its own default and pick the matching price column.
            foreach (var item in input.OrderItems)
            {
                // The returned OrderDetail is not needed here because ProcessItem has already
                // added it to salesOrder.Detail.
                ProcessItem(input, salesOrder, item);
            }

            // Assign custom fields
            CustomFieldHelper.SetCustomFields(salesOrder.UserFields, input, Parent.Log);

            // Save the record
            salesOrder.Save();

            // Read only after Save, so the input record carries the identifier and order number of
            // the saved order.
            input.Id = salesOrder.ID;
            input.OrderNo = salesOrder.OrderNo;

            // The saved order is returned as the processed result; the input record has been
            // updated in place as well.
            return salesOrder;
        }

        /// <summary>
        /// Builds one order line and adds it to salesOrder.Detail. It relies on PreValidateRecord
        /// having ensured the line has exactly one of an inventory code or a GL account code. It
        /// may also set _linesToProcess, which PostProcessRecord reads.
        /// </summary>
        private OrderDetail ProcessItem(SalesOrder record, Pastel.Evolution.SalesOrder salesOrder, OrderItem input)
        {
            // A new detail line per input item; nothing is reused from an earlier line.
            var item = new OrderDetail();

            // TaxMode
            SetField(input.TaxMode,
                salesOrder.TaxMode,
                (v) => item.TaxMode = v.Value,
                (v) => input.TaxMode = v);

            // The line is attached to the order before its item, account, price and other fields
            // are filled in; all the later assignments act on the same instance.
            salesOrder.Detail.Add(item);

            // The inventory item takes precedence when present; validation has already excluded
            // the case where both codes are given.
            if (!String.IsNullOrEmpty(input.InventoryItem?.Code))
            {
                item.InventoryItem = new InventoryItem(input.InventoryItem.Code);
                // An explicit UnitSellingPrice always wins; otherwise the price comes from the
                // item's selling prices for the customer's default price list.
                if (!input.UnitSellingPrice.HasValue)
                {
                    // Depends on salesOrder.Customer having been set in ProcessRecord before any
                    // line is built.
                    var price = item.InventoryItem.SellingPrices[salesOrder.Customer.DefaultPriceList];
                    // The order's TaxMode selects the column: for Exclusive, a price with
                    // PriceExcl 100 and PriceIncl 115 gives 100; any other mode gives 115. The
                    // chosen price is written back into the input.
                    input.UnitSellingPrice = salesOrder.TaxMode == TaxMode.Exclusive ? price.PriceExcl : price.PriceIncl;
                }
                // The input now always holds a value, either from the record or from the lookup
                // above, so .Value cannot be empty here.
                item.UnitSellingPrice = input.UnitSellingPrice.Value;
            }
            else
            {
                // Only reached when the inventory code is empty, and validation then guarantees a
                // GL account code. Such lines have no price list lookup, so the unit price falls
                // back to 0 when none is given.
                item.GLAccount = new GLAccount(input.GlAccount.Code);
                // The fallbacks that follow are 0 for the GL line price, 1 for Quantity and 0 for
                // Reserved; each is passed together with a write-back into the input line.
                SetField(input.UnitSellingPrice,
                    0,
                    (v) => item.UnitSellingPrice = v.Value,
                    (v) => input.UnitSellingPrice = v);
            }

            // Quantity
            SetField(input.Quantity,
                1,
                (v) => item.Quantity = v.Value,
                (v) => input.Quantity = v);
            
            // Reserved
            SetField(input.Reserved,
                0,
                (v) => item.Reserved = v.Value,
                (v) => input.Reserved = v);
            
            // Description
            SetField(input.Description,
                (v) => item.Description = v,
                () => item.Description,
                (v) => input.Description = v,
                nameof(input.Description));
            
            // Discount
            SetField(input.Discount,
                (v) => item.Discount = v.Value,
                () => item.Discount,
                (v) => input.Discount = v,
                nameof(input.Discount));
            
            // DiscountPercent
            SetField(input.DiscountPercent,
                (v) => item.DiscountPercent = v.Value,
                () => item.DiscountPercent,
                (v) => input.DiscountPercent = v,
                nameof(input.DiscountPercent));
            
            // JobId
            SetField(input.JobId,
                (v) => item.JobID = v.Value,
                () => item.JobID,
                (v) => input.JobId = v,
                nameof(input.JobId));
            
            // Note
            SetField(input.Note,
                (v) => item.Note = v,
                () => item.Note,
                (v) => input.Note = v,
                nameof(input.Note));
            
            // TotalAdditionalCost
            SetField(input.TotalAdditionalCost,
                (v) => item.TotalAdditionalCost = v.Value,
                () => item.TotalAdditionalCost,
                (v) => input.TotalAdditionalCost = v,
                nameof(input.TotalAdditionalCost));
            
            // TotalTax
            SetField(input.TotalTax,
                (v) => item.TotalTax = v.Value,
                () => item.TotalTax,
                (v) => input.TotalTax = v,
                nameof(input.TotalTax));
            
            // TotalTaxForeign
            SetField(input.TotalTaxForeign,
                (v) => item.TotalTaxForeign = v.Value,
                () => item.TotalTaxForeign,
                (v) => input.TotalTaxForeign = v,
                nameof(input.TotalTaxForeign));
            
            // TotalTaxForeignRaw
            SetField(input.TotalTaxForeignRaw,
                (v) => item.TotalTaxForeignRaw = v.Value,
                () => item.TotalTaxForeignRaw,
                (v) => input.TotalTaxForeignRaw = v,
                nameof(input.TotalTaxForeignRaw));
            
            // TotalTaxRaw
            SetField(input.TotalTaxRaw,
                (v) => item.TotalTaxRaw = v.Value,
                () => item.TotalTaxRaw,
                (v) => input.TotalTaxRaw = v,
                nameof(input.TotalTaxRaw));
            
            // TotalToProcessTax
            SetField(input.TotalToProcessTax,
                (v) => item.TotalToProcessTax = v.Value,
                () => item.TotalToProcessTax,
                (v) => input.TotalToProcessTax = v,
                nameof(input.TotalToProcessTax));
            
            // TotalToProcessTaxForeign
            SetField(input.TotalToProcessTaxForeign,
                (v) => item.TotalToProcessTaxForeign = v.Value,
                () => item.TotalToProcessTaxForeign,
                (v) => input.TotalToProcessTaxForeign = v,
                nameof(input.TotalToProcessTaxForeign));
            
            // UnitCostPrice
            SetField(input.UnitCostPrice,
                (v) => item.UnitCostPrice = v.Value,
                () => item.UnitCostPrice,
                (v) => input.UnitCostPrice = v,
                nameof(input.UnitCostPrice));
            
            // UnitSellingPriceForeign
            SetField(input.UnitSellingPriceForeign,
                (v) => item.UnitSellingPriceForeign = v.Value,
                () => item.UnitSellingPriceForeign,
                (v) => input.UnitSellingPriceForeign = v,
                nameof(input.UnitSellingPriceForeign));
            
            // Branch
            SetLookupField(input.Branch,
                l => Branch.FindByCode(l),
                v => item.BranchID = v,
                nameof(input.Branch));
            
            // Lot
            SetLookupField(input.Lot,
                l => new Lot(l),
                v => item.Lot = v,
                nameof(input.Lot));
            
            // OverrideCostOfSalesAccount
            SetLookupField(input.OverrideCostOfSalesAccount,
                l => GLAccount.GetByCode(l),
                v => item.OverrideCostOfSalesAccount = v,
                nameof(input.OverrideCostOfSalesAccount));
            
            // OverridePurchaseAccount
            SetLookupField(input.OverridePurchaseAccount,
                l => GLAccount.GetByCode(l),
                v => item.OverridePurchaseAccount = v,
                nameof(input.OverridePurchaseAccount));
            
            // OverrideSalesAccount
            SetLookupField(input.OverrideSalesAccount,
                l => GLAccount.GetByCode(l),
                v => item.OverrideSalesAccount = v,
                nameof(input.OverrideSalesAccount));
            
            // OverrideStockAccount
            SetLookupField(input.OverrideStockAccount,
                l => GLAccount.GetByCode(l),
                v => item.OverrideStockAccount = v,
                nameof(input.OverrideStockAccount));
            
            // PriceList
            SetLookupField(input.PriceList,
                l => PriceList.FindByName(l),
                v => item.PriceListNameID = v,
                nameof(input.PriceList));
            
            // Project
            SetLookupField(input.Project,
                l => Project.FindByCode(l),
                v => item.ProjectID = v,
                nameof(input.Project));
            
            // Representative
            SetLookupField(input.Representative,
                l => SalesRepresentative.FindByCode(l),
                v => item.RepresentativeID = v,
                nameof(input.Representative));
            
            // TaxType
            SetLookupField(input.TaxType,
                l => TaxRate.GetByCode(l),
                v => item.TaxType = v,
                nameof(input.TaxType));
            
            // Unit
            SetLookupField(input.Unit,
                l => Unit.FindByCode(l),
                v => item.UnitID = v,
                nameof(input.Unit));
            
            // Warehouse
            SetLookupField(input.Warehouse,
                l => Warehouse.GetByCode(l),
                v => item.Warehouse = v,
                nameof(input.Warehouse));

            // AutoCompleteOrder must be exactly true to suppress this; null and false both count
            // as not auto-completing. When the order will be completed, the per-line ToProcess
            // quantities are ignored, because Complete is used instead.
            if (input.ToProcess.HasValue && record.AutoCompleteOrder != true)
            {
                // Only lines that state a value get one; lines without it keep whatever the new
                // OrderDetail has by default.
                item.ToProcess = input.ToProcess.Value;
                // One such line is enough for PostProcessRecord to call Process on the whole
                // order.
                _linesToProcess = true;
            }

            // Assign custom fields
            CustomFieldHelper.SetCustomFields(item.UserFields, input, Parent.Log);

            // The line is already in salesOrder.Detail, so callers may ignore this return value.
            return item;
        }
        /// <summary>
        /// Runs on the order that ProcessRecord returned. It invoices the order either by
        /// completing it or by processing the marked line quantities, then copies the read-only
        /// results from the Sage order back into the input record.
        /// </summary>
        protected override void PostProcessRecord(SalesOrder input, Pastel.Evolution.SalesOrder salesOrder)
        {
            // We process the order
            if (input.AutoCompleteOrder == true)
            {
                // A supplied invoice number is passed through; in both branches the returned value
                // replaces input.InvoiceNo, so the record carries the number Sage actually used.
                if (!String.IsNullOrEmpty(input.InvoiceNo))
                {
                    Parent.Log.Debug($"Processing invoice '{input.InvoiceNo}' for order '{salesOrder.OrderNo}'");
                    // Complete handles the whole order, which is why per-line ToProcess quantities
                    // were skipped for auto-completed orders.
                    input.InvoiceNo = salesOrder.Complete(input.InvoiceNo);
                }
                else
                {
                    Parent.Log.Debug($"Processing invoice for order '{salesOrder.OrderNo}'");
                    // With no number supplied, the call without arguments is used and its returned
                    // invoice number is stored.
                    input.InvoiceNo = salesOrder.Complete();
                }
            }
            else if (_linesToProcess)
            {
                // Reached only when AutoCompleteOrder is not true and at least one line was given
                // a ToProcess quantity; if neither holds, no invoice is made and InvoiceNo is left
                // as it came in.
                if (!String.IsNullOrEmpty(input.InvoiceNo))
                {
                    Parent.Log.Debug($"Processing invoice '{input.InvoiceNo}' for order '{salesOrder.OrderNo}'");
                    // Process acts on the ToProcess quantities set in ProcessItem; the invoice
                    // number handling matches the Complete branch.
                    input.InvoiceNo = salesOrder.Process(input.InvoiceNo);
                }
                else
                {
                    Parent.Log.Debug($"Processing invoice for order '{salesOrder.OrderNo}'");
                    // As with Complete, the call without arguments is used when no invoice number
                    // was given.
                    input.InvoiceNo = salesOrder.Process();
                }
            }

            // Currency is copied only when the order has one; otherwise input.Currency keeps its
            // incoming value.
            if (salesOrder.Currency != null)
            {
                // Only the code is carried back, wrapped in a new lookup object.
                input.Currency = new LookupByCodeObject() { Code = salesOrder.Currency.Code };
            }

            // These copies are read after Complete or Process has run, so the totals, rounding,
            // state and version describe the order after invoicing rather than as first saved.
            input.DiscountLastProcessed = salesOrder.DiscountLastProcessed;
            input.DiscountToProcess = salesOrder.DiscountToProcess;
            input.InvTotRounding = salesOrder.InvTotRounding;
            input.InvTotRoundingForeign = salesOrder.InvTotRoundingForeign;
            input.IsLoading = salesOrder.IsLoading;
            input.IsPartialProcessingAllowed = salesOrder.IsPartialProcessingAllowed;
            input.IsProcessing = salesOrder.IsProcessing;
            input.OrdTotRounding = salesOrder.OrdTotRounding;
            input.OrdTotRoundingForeign = salesOrder.OrdTotRoundingForeign;
            input.Reference = salesOrder.Reference;
            input.Reference2 = salesOrder.Reference2;
            // State and Version come from the Sage order as it stands after the calls above.
            input.State = salesOrder.State;
            input.TotalDiscountAdjusted = salesOrder.TotalDiscountAdjusted;
            input.TotalDiscountAdjustedForeign = salesOrder.TotalDiscountAdjustedForeign;
            input.TotalExcl = salesOrder.TotalExcl;
            input.TotalExclForeign = salesOrder.TotalExclForeign;
            input.TotalIncl = salesOrder.TotalIncl;
            input.TotalInclBeforeInvoiceRounding = salesOrder.TotalInclBeforeInvoiceRounding;
            input.TotalInclForeign = salesOrder.TotalInclForeign;
            input.TotalInclForeignBeforeInvoiceRounding = salesOrder.TotalInclForeignBeforeInvoiceRounding;
            input.TotalLastProcessExcl = salesOrder.TotalLastProcessExcl;
            input.TotalLastProcessExclForeign = salesOrder.TotalLastProcessExclForeign;
            input.TotalLastProcessIncl = salesOrder.TotalLastProcessIncl;
            input.TotalLastProcessInclForeign = salesOrder.TotalLastProcessInclForeign;
            input.TotalLastProcessTax = salesOrder.TotalLastProcessTax;
            input.TotalLastProcessTaxForeign = salesOrder.TotalLastProcessTaxForeign;
            input.TotalOutstandingExcl = salesOrder.TotalOutstandingExcl;
            input.TotalOutstandingExclForeign = salesOrder.TotalOutstandingExclForeign;
            input.TotalOutstandingIncl = salesOrder.TotalOutstandingIncl;
            input.TotalOutstandingInclForeign = salesOrder.TotalOutstandingInclForeign;
            input.TotalOutstandingTax = salesOrder.TotalOutstandingTax;
            input.TotalOutstandingTaxForeign = salesOrder.TotalOutstandingTaxForeign;
            // The order-level TotalTax and TotalToProcessTax overwrite the record's header values;
            // the per-line tax fields set in ProcessItem are not touched.
            input.TotalTax = salesOrder.TotalTax;
            input.TotalTaxForeign = salesOrder.TotalTaxForeign;
            input.TotalToProcessExcl = salesOrder.TotalToProcessExcl;
            input.TotalToProcessExclForeign = salesOrder.TotalToProcessExclForeign;
            input.TotalToProcessIncl = salesOrder.TotalToProcessIncl;
            input.TotalToProcessInclForeign = salesOrder.TotalToProcessInclForeign;
            input.TotalToProcessTax = salesOrder.TotalToProcessTax;
            input.TotalToProcessTaxForeign = salesOrder.TotalToProcessTaxForeign;
            input.Type = salesOrder.Type;
            // This is the last copy-back; nothing here saves the order again.
            input.Version = salesOrder.Version;
        }

        #endregion
    }
}
