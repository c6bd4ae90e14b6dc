/*
 * Imports price lists and their prices into Sage 50 through its data objects, then splits each
 * list's prices into a success copy and a fail copy. RunSageImportInternal loads the currency
 * table once and counts every price for progress. It then calls CreateOrUpdatePriceList for each
 * list and, only when that returns true, CreateOrUpdatePrice for each of that list's prices. Every
 * price begins in the fail set and moves to the success set once Sage saves it;
 * AddToSuccessAndFailFiles then files copies built by CopyPrices and updates the counters. The
 * helper methods read _currencies, which is set at the start of a run and cleared at its end, and
 * they report rule breaks by logging and returning false rather than throwing.
 */
using System;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using static Quaberia.Core.RunTime;
using WeltaFen.Objects;
using WeltaFen.Sage50.Helpers;
using SageDataObject120;
using PriceListType = WeltaFen.Objects.PriceListType;

namespace WeltaFen.Sage50
{
    /// <summary>
    /// Task that writes price lists and their individual prices into Sage, keeping a record of
    /// which prices were saved and which were rejected.
    /// </summary>
    [Serializable, Task("Import Price Lists", "Workflow")]
    [HelpLink("sage-50-uk/import-price-lists.html")]
    public class ImportPriceLists : BaseImportTask<PriceList>
    {
        /// <summary>
        /// Sage currency table for the current run, used to turn currency numbers into codes and
        /// codes back into numbers; null outside a run.
        /// </summary>
        private CurrencyCollection _currencies;

        public ImportPriceLists()
            : base("price_lists")
        {
            Name = "Import Price Lists";
        }

        #region Import

        /// <summary>
        /// Starts both output collections empty so results from an earlier run are not carried into
        /// this one.
        /// </summary>
        protected override void RunSageImportInternal(IProgress progress, ILog log, Quaberia.Core.Objects.QuaberiaObject input)
        {
            _successCompany.PriceLists = new PriceListCollection();
            _failCompany.PriceLists = new PriceListCollection();

            progress.Update(0);

            _currencies = CurrencyHelper.GetCurrencies(Company.Workspace, Company.MajorVersion);

            try
            {
                // InCount is the total number of prices across all lists, used as the progress
                // denominator; for example, lists of 3 and 5 prices give 8.
                foreach (PriceList priceList in _company.PriceLists)
                    InCount += priceList.Prices.Count;

                // A float, so that the division below keeps its fraction: after 3 of 8 prices the
                // progress is 37.5, reported as 37. The count only advances for lists that passed
                // CreateOrUpdatePriceList, so a rejected list can stop progress from reaching 100.
                float count = 0;

                foreach (PriceList priceList in _company.PriceLists)
                {
                    // Cancellation is checked only between lists, so a list that has started is
                    // always finished.
                    if (progress.Cancelled)
                        break;

                    var successPrices = new PriceCollection();
                    var failPrices = new PriceCollection();

                    // Every price starts as failed and is moved to the success set once it has been saved
                    var originalPrices = new Price[priceList.Prices.Count];
                    // The fail set holds the same Price instances as the list, so Remove below can
                    // find and drop each one that is saved.
                    priceList.Prices.CopyTo(originalPrices, 0);
                    failPrices.AddRange(originalPrices);

                    try
                    {
                        // If the list itself is rejected, none of its prices are attempted and all
                        // of them stay in the fail set.
                        if (CreateOrUpdatePriceList(priceList))
                        {
                            foreach (Price price in priceList.Prices)
                            {
                                if (CreateOrUpdatePrice(priceList, price))
                                {
                                    successPrices.Add(price);
                                    failPrices.Remove(price);
                                }

                                // Both saved and rejected prices advance the progress count.
                                count++;
                                progress.Update((int)((count / InCount) * 100));
                            }
                        }

                        AddToSuccessAndFailFiles(priceList, successPrices, failPrices);
                    }
                    catch (Exception ex)
                    {
                        // An exception is charged to the current list only. Prices already saved
                        // still go to the success copy, and the loop carries on with the next
                        // list.
                        LogError(priceList, ex);
                        AddToSuccessAndFailFiles(priceList, successPrices, failPrices);
                    }
                }

                // Cancellation is reported as Cancelled even when some lists were already
                // imported.
                LastResult = progress.Cancelled ? ResultCode.Cancelled : ResultCode.Success;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                LastResult = ResultCode.Fail;
            }

            // Released so the currency table is not held between runs.
            _currencies = null;
        }

        /// <summary>
        /// Checks the list's reference and type. For customer and supplier lists it looks up the
        /// Sage account, takes the account's name and checks or fills in the currency. It then
        /// finds or creates the Sage price list keyed by Reference and Type and saves it. It
        /// changes priceList.Name and priceList.Currency in place, and CopyPrices later copies
        /// those values into the output lists.
        /// </summary>
        private bool CreateOrUpdatePriceList(PriceList priceList)
        {
            if (string.IsNullOrEmpty(priceList.Reference))
            {
                LogError(priceList, "Validation", "A price list reference must be specified");
                return false;
            }

            // Eight characters is the most the reference may have; CreateOrUpdatePrice pads the
            // reference to this same width.
            if (priceList.Reference.Length > 8)
            {
                LogError(priceList, "Validation", "The reference for the price list must be no more than 8 characters long");
                return false;
            }

            byte priceListType;

            if (!priceList.Type.HasValue)
            {
                LogError(priceList, "Validation", "The price list type must be specified");
                return false;
            }
            else if (priceList.Type == PriceListType.Product)
                priceListType = (byte)PriceListType.Product;
            else if (priceList.Type == PriceListType.Customer)
            {
                // For a customer list, the Reference must be an existing customer account code.
                var customer = (SalesRecord)Company.Workspace.CreateObject("SalesRecord");
                FieldHelper.SetField(customer.Fields, "ACCOUNT_REF", priceList.Reference);
                if (!customer.Find(false))
                {
                    LogError(priceList, "Validation", "There is no customer in Sage with account code '" + priceList.Reference + "'");
                    return false;
                }

                // The list name is always replaced by the account name held in Sage.
                priceList.Name = FieldHelper.GetString(customer.Fields, "NAME");

                var customerCurrencyNumber = FieldHelper.GetByte(customer.Fields, "CURRENCY");
                string customerCurrencyCode;
                _currencies.FindCodeByNumber(customerCurrencyNumber, out customerCurrencyCode);

                // A currency given on the list must match the account's; a blank one takes the
                // account's. For example, a list marked USD for a customer who trades in EUR is
                // rejected.
                if (!string.IsNullOrEmpty(priceList.Currency))
                {
                    if (customerCurrencyCode != priceList.Currency)
                    {
                        LogError(priceList, "Validation", "The price list currency must match the customer currency '" + customerCurrencyCode + "'");
                        return false;
                    }
                }
                else
                    priceList.Currency = customerCurrencyCode;

                priceListType = (byte)PriceListType.Customer;
            }
            else if (priceList.Type == PriceListType.Supplier)
            {
                // Supplier lists follow the same account, name and currency rules as customer
                // lists, but against supplier records.
                priceListType = (byte)PriceListType.Supplier;

                var supplier = (PurchaseRecord)Company.Workspace.CreateObject("PurchaseRecord");
                FieldHelper.SetField(supplier.Fields, "ACCOUNT_REF", priceList.Reference);
                if (!supplier.Find(false))
                {
                    LogError(priceList, "Validation", "There is no supplier in Sage with account code '" + priceList.Reference + "'");
                    return false;
                }

                priceList.Name = FieldHelper.GetString(supplier.Fields, "NAME");

                var supplierCurrencyNumber = FieldHelper.GetByte(supplier.Fields, "CURRENCY");
                string supplierCurrencyCode;
                _currencies.FindCodeByNumber(supplierCurrencyNumber, out supplierCurrencyCode);

                if (!string.IsNullOrEmpty(priceList.Currency))
                {
                    if (supplierCurrencyCode != priceList.Currency)
                    {
                        LogError(priceList, "Validation", "The price list currency must match the supplier currency '" + supplierCurrencyCode + "'");
                        return false;
                    }
                }
                else
                    priceList.Currency = supplierCurrencyCode;
            }
            else
            {
                // Any other type value ends up here, and it is logged with the value that was
                // supplied.
                LogError(priceList, "Validation", string.Format("The price list type {0} is not supported", priceList.Type));
                return false;
            }

            // Reference and Type are set before Find because they form the lookup key for the
            // existing record.
            var priceListRecord = (PriceListRecord)Company.Workspace.CreateObject("PriceListRecord");
            FieldHelper.SetField(priceListRecord.Fields, "Reference", priceList.Reference);
            FieldHelper.SetField(priceListRecord.Fields, "Type", priceListType);

            // Whether the record exists decides Edit or AddNew, and also which currency rules
            // apply further down.
            bool exists = priceListRecord.Find(false);
            if (exists)
            {
                if (!priceListRecord.Edit())
                {
                    LogError(priceList, "Error", "Failed to place the SDO into Edit mode");
                    return false;
                }
            }
            else
            {
                if (!priceListRecord.AddNew())
                {
                    LogError(priceList, "Error", "Failed to place the SDO into AddNew mode");
                    return false;
                }
            }

            // Both fields are written after entering Edit or AddNew mode, so an existing list's
            // name is overwritten too.
            FieldHelper.SetField(priceListRecord.Fields, "Reference", priceList.Reference);
            FieldHelper.SetField(priceListRecord.Fields, "Name", priceList.Name);

            if (exists)
            {
                // An existing list's currency can't be changed; a blank currency on the input
                // adopts the stored one.
                var existingCurrencyNumber = FieldHelper.GetByte(priceListRecord.Fields, "CURRENCY");
                string existingCurrencyCode;
                _currencies.FindCodeByNumber(existingCurrencyNumber, out existingCurrencyCode);

                if (!string.IsNullOrEmpty(priceList.Currency))
                {
                    if (priceList.Currency != existingCurrencyCode)
                    {
                        LogError(priceList, "Validation", "The currency of an existing price list can't be changed.");
                        return false;
                    }
                }
                else
                    priceList.Currency = existingCurrencyCode;
            }
            else
            {
                // Type is written only on a new record, because an existing one was found by this
                // same type.
                FieldHelper.SetField(priceListRecord.Fields, "Type", priceListType);

                // A product list with no currency gets the company's base currency.
                if (string.IsNullOrEmpty(priceList.Currency))
                    priceList.Currency = CurrencyHelper.GetBaseCurrencyIsoCode(Company.Workspace);

                int newCurrencyNumber;
                if (_currencies.FindNumberByCode(priceList.Currency, out newCurrencyNumber))
                    FieldHelper.SetField(priceListRecord.Fields, "CURRENCY", (byte)newCurrencyNumber);
                else
                {
                    LogError(priceList, "Validation", "The currency '" + priceList.Currency + "' was not found in Sage");
                    return false;
                }
            }

            // Update writes the record. When the input carries an Id, the Sage reference and that
            // Id are recorded together with the parent's Id.
            if (priceListRecord.Update())
            {
                if (!string.IsNullOrEmpty(priceList.Id))
                    Quaberia.Core.RunTime.Truth.InsertRecord(priceList, priceList.Reference, priceList.Id, Parent.Id);

                return true;
            }
            else
            {
                LogError(priceList, "Error", "Failed to create/update the price list. " + Company.Engine.LastError.Text);
                return false;
            }
        }

        /// <summary>
        /// Validates a single price and builds its Sage key from the list type, the padded list
        /// reference and the stock code. It then finds or creates the price record, works out a
        /// stored price from the stock item's prices, and saves the record.
        /// </summary>
        private bool CreateOrUpdatePrice(PriceList priceList, Price price)
        {
            // Validate the price

            if (price.Value == null)
            {
                LogError(price, "Validation", "A value must be provided for the price");
                return false;
            }

            // A price with no type is accepted and treated as having its list's type.
            if (price.Type != null && priceList.Type != price.Type)
            {
                LogError(price, "Validation", "The type of the price must match the type of the price list it belongs to");
                return false;
            }

            string stockCodeError;
            if (!ProductHelper.IsValidStockCode(price.StockCode, out stockCodeError))
            {
                LogError(price, "Validation", "The stock code is invalid: " + stockCodeError);
                return false;
            }

            // Besides proving that the stock code exists, the found stock item supplies the sales
            // and last purchase prices used below.
            var stockItem = (StockRecord)Company.Workspace.CreateObject("StockRecord");
            FieldHelper.SetField(stockItem.Fields, "STOCK_CODE", price.StockCode);
            if (!stockItem.Find(false))
            {
                LogError(price, "Validation", "The stock code '" + price.StockCode + "' does not exist in Sage");
                return false;
            }

            // Calculate the Sage record specific properties

            char prefix;
            byte priceListType;

            // The list has already passed CreateOrUpdatePriceList, so only Product, Customer or
            // Supplier can reach this point, and the final branch handles Supplier.
            if (priceList.Type == PriceListType.Product)
            {
                prefix = 'P';
                priceListType = (byte)PriceListType.Product;
            }
            else if (priceList.Type == PriceListType.Customer)
            {
                prefix = 'S';
                priceListType = (byte)PriceListType.Customer;
            }
            else
            {
                prefix = 'U';
                priceListType = (byte)PriceListType.Supplier;
                if (price.DiscountType != PriceListDiscountType.Fixed)
                {
                    LogError(price, "Validation", "Supplier price lists can only contain prices with the discount type 'Fixed'");
                    return false;
                }
            }

            // Padding keeps the key at a fixed width. For a customer list with reference "ACME"
            // and stock code "W100", the key is "S" + "ACME    " + "W100".
            string reference = (priceList.Reference).PadRight(8, ' ');
            price.ExternalReference = string.Format("{0}{1}{2}", prefix, reference, price.StockCode);

            var priceRecord = (PriceRecord)Company.Workspace.CreateObject("PriceRecord");
            FieldHelper.SetField(priceRecord.Fields, "Reference", price.ExternalReference);

            // The external reference is the lookup key, so importing the same price twice updates
            // the one record.
            if (priceRecord.Find(false))
            {
                if (!priceRecord.Edit())
                {
                    LogError(price, "Error", "Failed to place the SDO into Edit mode");
                    return false;
                }
            }
            else
            {
                if (!priceRecord.AddNew())
                {
                    LogError(price, "Error", "Failed to place the SDO into AddNew mode");
                    return false;
                }
            }

            var salesPrice = FieldHelper.GetDouble(stockItem.Fields, "SALES_PRICE");
            var lastPurchasePrice = FieldHelper.GetDouble(stockItem.Fields, "LAST_PURCHASE_PRICE");

            byte sageDiscountType;
            double calculatedPrice;
            double value = price.Value.Value;

            // Maps each discount type to its Sage code and computes the resulting price. With a
            // sales price of 50, a last purchase price of 20 and a value of 10: Fixed gives 10,
            // SalesPrice 50, Percentage 45, Difference 40, MarkUpPercentage 22, MarkUpFixed 30 and
            // OnTradePrice 55.
            switch (price.DiscountType)
            {
                case PriceListDiscountType.Fixed:
                    sageDiscountType = (byte)PriceListRecordPriceDiscountType.FixedPrice;
                    calculatedPrice = value;
                    break;
                case PriceListDiscountType.SalesPrice:
                    sageDiscountType = (byte)PriceListRecordPriceDiscountType.SalesPrice;
                    calculatedPrice = salesPrice;
                    break;
                case PriceListDiscountType.Percentage:
                    sageDiscountType = (byte)PriceListRecordPriceDiscountType.PercentDiscOffSalesPrice;
                    calculatedPrice = salesPrice - ((salesPrice / 100.0d) * value);
                    break;
                case PriceListDiscountType.Difference:
                    sageDiscountType = (byte)PriceListRecordPriceDiscountType.CashDiscOffSalesPrice;
                    calculatedPrice = salesPrice - value;
                    break;
                case PriceListDiscountType.MarkUpPercentage:
                    sageDiscountType = (byte)PriceListRecordPriceDiscountType.PercentMarkUpOnCost;
                    calculatedPrice = lastPurchasePrice + ((lastPurchasePrice / 100.0d) * value);
                    break;
                case PriceListDiscountType.MarkUpFixed:
                    sageDiscountType = (byte)PriceListRecordPriceDiscountType.CashMarkUpOnCost;
                    calculatedPrice = lastPurchasePrice + value;
                    break;
                case PriceListDiscountType.OnTradePrice:
                    sageDiscountType = (byte)PriceListRecordPriceDiscountType.PercentMarkUpOnSalesPrice;
                    calculatedPrice = salesPrice + ((salesPrice / 100.0d) * value);
                    break;
                default:
                    LogError(price, "Validation", string.Format("The discount type '{0}' is not supported", price.DiscountType));
                    return false;
            }

            // A stored price supplied in the input is kept; the calculated price only fills it in
            // when it is missing.
            if (!price.StoredPrice.HasValue) price.StoredPrice = calculatedPrice;

            FieldHelper.SetField(priceRecord.Fields, "Reference", price.ExternalReference);
            // Ext_Ref takes the padded eight-character list reference, not the full key.
            FieldHelper.SetField(priceRecord.Fields, "Ext_Ref", reference);
            FieldHelper.SetField(priceRecord.Fields, "Discount_Type", sageDiscountType);
            FieldHelper.SetField(priceRecord.Fields, "Type", priceListType);

            FieldHelper.SetField(priceRecord.Fields, "Stored_Price", price.StoredPrice);
            FieldHelper.SetField(priceRecord.Fields, "Value", price.Value);
            FieldHelper.SetField(priceRecord.Fields, "Stock_Code", price.StockCode);

            // Only a successful Update counts as saved; the caller then moves the price to the
            // success set.
            if (priceRecord.Update())
            {
                return true;
            }
            else
            {
                LogError(price, "Error", "Failed to create/update the price. " + Company.Engine.LastError.Text);
                return false;
            }
        }

        /// <summary>
        /// Adds a copy of the list to each output only when that copy has prices. OutCount and
        /// ErrorCount count prices, not lists.
        /// </summary>
        private void AddToSuccessAndFailFiles(PriceList priceList, PriceCollection successPrices, PriceCollection failPrices)
        {
            if (successPrices.Count > 0)
            {
                var successPriceList = CopyPrices(priceList, successPrices);
                _successCompany.PriceLists.Add(successPriceList);
                OutCount += successPrices.Count;
            }

            if (failPrices.Count > 0)
            {
                var failPriceList = CopyPrices(priceList, failPrices);
                // Only the fail copy carries the list's errors, so the rejected prices appear with
                // the reasons that were logged.
                failPriceList.Errors = priceList.Errors;
                _failCompany.PriceLists.Add(failPriceList);
                ErrorCount += failPrices.Count;
            }
        }

        /// <summary>
        /// Builds a new list that shares the source list's identifying fields but holds only the
        /// given prices. Because CreateOrUpdatePriceList may have filled in Name and Currency, the
        /// copies carry the values resolved from Sage.
        /// </summary>
        private PriceList CopyPrices(PriceList priceList, PriceCollection prices)
        {
            return new PriceList
            {
                Id = priceList.Id,
                Name = priceList.Name,
                Reference = priceList.Reference,
                Currency = priceList.Currency,
                Prices = prices,
                Type = priceList.Type
            };
        }

        /// <summary>
        /// Prefers the reference, then the name, and falls back to the base wording when both are
        /// empty.
        /// </summary>
        protected override string GetFriendlyRecordIdentifier(PriceList record)
        {
            if (!string.IsNullOrEmpty(record.Reference))
                return "price list with reference '" + record.Reference + "'";
            else if (!string.IsNullOrEmpty(record.Name))
                return "price list with name '" + record.Name + "'";

            return base.GetFriendlyRecordIdentifier(record);
        }

        /// <summary>
        /// For a price, the external reference is used when it is set, which happens only after
        /// validation has passed. Until then the stock code identifies it; records that are not
        /// prices use the base wording.
        /// </summary>
        protected override string GetFriendlyRecordIdentifier(BaseObject record)
        {
            var price = record as Price;
            if (price != null)
            {
                if (!string.IsNullOrEmpty(price.ExternalReference))
                    return "price with external reference '" + price.ExternalReference + "'";
                else if (!string.IsNullOrEmpty(price.StockCode))
                    return "price for product '" + price.StockCode + "'";
            }

            return base.GetFriendlyRecordIdentifier(record);
        }

        #endregion
    }
}
