/*
 * Looks up, validates, fills and posts Sage 50 sales invoices through the Sage Data Objects
 * workspace, using values from an Invoice object. Lookup by number finds an existing
 * InvoiceRecord, which PostInvoice needs before it can post to the ledger. ValidateInvoice
 * collects problems as Error entries and writes resolved codes and the department back onto the
 * invoice. AddCarriage fills the carriage fields of a header record, and AddItems turns each
 * invoice item into a new SDO item row. The item and carriage values are resolved through the
 * workspace before any field is written.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SageDataObject120;
using InvoiceType = WeltaFen.Objects.InvoiceType;
using WeltaFen.Objects;
using System.Data;
using Quaberia.Core.Interfaces;
using Microsoft.VisualBasic.CompilerServices;
using Quaberia.Sage.Sage50;
using SaObjects = WeltaFen.Sage50.Objects;
using Microsoft.VisualBasic;
using Quaberia.Core.Helpers;

namespace WeltaFen.Sage50.Helpers
{
    public static class InvoiceHelper
    {
        /// <summary>
        /// Works on the string form of invoiceNumber, so a value such as "1023" searches for
        /// invoice 1023 and "INV1" returns null without creating a record. A null argument throws
        /// NullReferenceException from ToString. A number that Find cannot locate also returns
        /// null, so callers only ever receive a record that was found.
        /// </summary>
        public static InvoiceRecord GetInvoiceRecordByInvoiceNumber(WorkSpace workspace, object invoiceNumber)
        {
            InvoiceRecord sageInvoice = null;

            if (int.TryParse(invoiceNumber.ToString(), out int iInvoiceNumber))
            {
                sageInvoice = (InvoiceRecord)workspace.CreateObject("InvoiceRecord");
                FieldHelper.SetField(sageInvoice.Fields, "INVOICE_NUMBER", iInvoiceNumber);
                if (sageInvoice.Find() == false)
                {
                    sageInvoice = null;
                }
            }

            return sageInvoice;
        }

        /// <summary>
        /// A plain cast with no range check, so an integer with no matching enum member passes
        /// through as an unnamed InvoiceType value.
        /// </summary>
        public static InvoiceType GetInvoiceType(int invoiceType)
        {
            return (InvoiceType)invoiceType;
        }

        /// <summary>
        /// Returns an empty string, not null, when the stock code is not found.
        /// </summary>
        public static string GetUnitOfSale(WorkSpace ws, string sku)
        {
            string retVal = string.Empty;
            StockRecord sr = (StockRecord)ws.CreateObject("StockRecord");
            FieldHelper.SetField(sr.Fields, "STOCK_CODE", sku);

            if (sr.Find())
            {
                const string fieldName = "UNIT_OF_SALE";

                retVal = FieldHelper.GetString(sr.Fields, fieldName);
            }
            return retVal;
        }

        /// <summary>
        /// Returns an empty list when everything checks out. It also changes the invoice: each
        /// item's NominalCode is replaced by the resolved code, and GlobalDepartment is replaced by
        /// the resolved department.
        /// </summary>
        public static List<Error> ValidateInvoice(WorkSpace ws, Invoice invoice, string itemRef)
        {
            var result = new List<Error>();
            string nominalVal;

            foreach (Item item in invoice.InvoiceItems)
            {
                // Rows with SKU "M" are skipped, so their nominal code is neither resolved nor
                // checked.
                if (item.Sku != "M")
                {
                    // The resolved code is stored on the item before it is validated, so the error
                    // message and later steps see the resolved value.
                    item.NominalCode = ProductHelper.GetSalesItemNominalCode(ws, invoice.AccountReference, item.Sku, item.NominalCode);

                    if (!GeneralHelper.IsValidNominal(ws, item.NominalCode, out nominalVal, false))
                    {
                        result.Add(new Error("Nominal Codes", "The item with Sku " + item.Sku + " has an invalid nominal code: " + nominalVal));
                    }
                }
            }

            // Short-circuit evaluation means an empty global nominal code is never looked up.
            if (!string.IsNullOrEmpty(invoice.GlobalNominalCode) && !GeneralHelper.IsValidNominal(ws, invoice.GlobalNominalCode, out nominalVal, false))
            {
                result.Add(new Error("Global Nominal Code", "The global nominal code " + invoice.GlobalNominalCode + " is invalid - " + nominalVal));
            }

            if (invoice.GlobalTaxCode.HasValue)
            {
                if (!GeneralHelper.IsValidTaxCode(invoice.GlobalTaxCode.Value))
                {
                    result.Add(new Error("Global Tax Code", string.Format("The global tax code {0} is invalid", invoice.GlobalTaxCode)));
                }
            }

            // A failed department lookup becomes an Error rather than an exception. Because the
            // assignment never completes, the message shows the department value as it was before
            // the lookup.
            try
            {
                invoice.GlobalDepartment = GetGlobalDepartment(ws, invoice);
            }
            catch (Exception excDepartment)
            {
                result.Add(new Error("Global Department", "The global department " + invoice.GlobalDepartment + " is invalid - " + excDepartment.Message));
            }

            return result;
        }

        /// <summary>
        /// Resolves the carriage tax code, department, nominal code and tax rate in that order,
        /// since the rate depends on the tax code. It then prices the carriage as a single line and
        /// writes its codes and totals into the header's CARR_ fields. TaxCode.Value throws
        /// InvalidOperationException if no tax code was resolved.
        /// </summary>
        public static void AddCarriage(string taskName, ILog log, WorkSpace ws, InvoiceData sdoHeader, Invoice invoice, VatSettings vatSettings, bool pricesIncludeTax, bool discountByUnitPrice, int pricePrecision, int qtyPrecision)
        {
            invoice.Carriage.TaxCode = ProductHelper.GetCarriageTaxCode(taskName, log, ws, vatSettings, invoice.AccountReference, invoice.InvoiceDeliveryAddress.Country, invoice.Carriage.TaxCode, true);
            // A null department falls back to the company setup value INVOICE_CARR_DEPT, while a
            // supplied one is passed through GetDepartment.
            invoice.Carriage.Department = invoice.Carriage.Department == null ? GeneralHelper.GetSetupValue(ws, "INVOICE_CARR_DEPT") : GeneralHelper.GetDepartment(ws, invoice.Carriage.Department);
            invoice.Carriage.NominalCode = ProductHelper.GetSalesCarriageNominalCode(ws, invoice.Carriage.NominalCode);
            invoice.Carriage.TaxRate = GeneralHelper.GetTaxRate(ws, invoice.Carriage.TaxCode.Value);

            double unitPrice = invoice.Carriage.UnitPrice.GetValueOrDefault();
            // Carriage counts as one unit only when it has a price. For example, 5.00 gives qty 1,
            // while 0 or a missing price gives qty 0, so no carriage is charged.
            double qty = unitPrice > 0 ? 1 : 0;
            double unitDiscountAmount = invoice.Carriage.UnitDiscountAmount.GetValueOrDefault();
            double unitDiscountPercentage = invoice.Carriage.UnitDiscountPercentage.GetValueOrDefault();
            double discountRate = GeneralHelper.GetDiscountRate(unitPrice, unitDiscountAmount, unitDiscountPercentage);

            // qty is passed by ref and is read back afterwards, and updatePrice is false here. The
            // carriage UnitPrice is then overwritten with the net unit price that was calculated.
            GeneralHelper.CalculateValues(invoice.Carriage.TaxRate.Value, ref qty, unitPrice, discountRate, pricesIncludeTax, pricePrecision, qtyPrecision, false, out double netUnitPrice, out double totalNet, out double totalTax);

            invoice.Carriage.UnitPrice = netUnitPrice;
            invoice.Carriage.TotalNet = totalNet;
            invoice.Carriage.TotalTax = totalTax;
            invoice.Carriage.QtyOrdered = qty;

            FieldHelper.SetField(sdoHeader.Fields, "CARR_DEPT_NUMBER", invoice.Carriage.Department);
            FieldHelper.SetField(sdoHeader.Fields, "CARR_NOM_CODE", invoice.Carriage.NominalCode);
            FieldHelper.SetField(sdoHeader.Fields, "CARR_TAX_CODE", invoice.Carriage.TaxCode.Value);
            FieldHelper.SetField(sdoHeader.Fields, "CARR_NET", totalNet);
            FieldHelper.SetField(sdoHeader.Fields, "CARR_TAX", totalTax);
        }

        /// <summary>
        /// Processes rows in order. For each row it adds a new SDO item, resolves the SKU, codes
        /// and price, calculates the totals and rejects negative values. It also makes sure the
        /// stock item exists, optionally transfers BOM stock and then writes the row fields. It
        /// returns the index of the last row started, which is 0 when there are no items. Any
        /// exception on a row is recorded in that item's Errors and rethrown, which stops the loop
        /// at that row. The SDO row already added for it is not removed here.
        /// </summary>
        public static int AddItems(string taskName, ILog log, SDOEngine engine, WorkSpace ws, SDOCollection sdoItems, Invoice invoice, ref object oEmpty, string defaultProductCode, bool autoCreateProducts,
            VatSettings vatSettings, bool pricesIncludeTax, bool discountByUnitPrice, int majorVersion, int minorVersion, double customerDiscount, string customerDiscountTable, int pricePrecision, int qtyPrecision,
            bool autoTransferBOMStock, bool charityEnabled)
        {
            // One StockRecord is reused for every row's BOM lookup, and STOCK_CODE is reset on it
            // each time.
            StockRecord sr = (StockRecord)ws.CreateObject("StockRecord");
            InvoiceItem newSDOItem = null;
            ItemCollection invoiceItems = invoice.InvoiceItems;
            int iCount = invoiceItems.Count;
            int current = 0;

            for (int iRow = 0; iRow < iCount; iRow++)
            {
                try
                {
                    Item item = invoiceItems[iRow];
                    current = iRow;
                    newSDOItem = (InvoiceItem)sdoItems.Add(ref oEmpty);

                    string secondReference = ValueHelper.GetString(item.SecondReference, string.Empty);

                    // SKU resolution: a supplied SKU is normalised by ProcessSku. A blank SKU on a
                    // service invoice or credit becomes "S3", otherwise it takes
                    // defaultProductCode. If neither applies it stays blank and the next check
                    // throws.
                    if (!string.IsNullOrEmpty(item.Sku))
                    {
                        item.Sku = ProductHelper.ProcessSku(item.Sku);
                    }
                    else
                    {
                        if (invoice.InvoiceType == InvoiceType.SalesCreditService || invoice.InvoiceType == InvoiceType.SalesInvoiceService)
                        {
                            // Use SalesServices SKU
                            item.Sku = "S3";
                        }
                        else if (!string.IsNullOrEmpty(defaultProductCode))
                        {
                            // Use provided Default Product Code as SKU
                            item.Sku = defaultProductCode;
                        }
                    }

                    if (string.IsNullOrEmpty(item.Sku))
                    {
                        throw new Exception(string.Format("There is no SKU code on the item with name {0}, and no default is set at the task level", item.Name));
                    }

                    // Service invoices and credits accept only "S3", and this includes SKUs
                    // supplied explicitly on the item.
                    if (invoice.InvoiceType == InvoiceType.SalesCreditService || invoice.InvoiceType == InvoiceType.SalesInvoiceService)
                    {
                        if (item.Sku != "S3")
                        {
                            throw new Exception(string.Format("Cannot add an item with SKU {0}, to a service invoice.", item.Sku));
                        }
                    }

                    // The nominal code, tax code and tax rate are resolved in this order because
                    // the rate is looked up from the tax code. TaxCode.Value requires that a tax
                    // code was resolved.
                    item.NominalCode = ProductHelper.GetSalesItemNominalCode(ws, invoice.AccountReference, item.Sku, item.NominalCode);
                    item.TaxCode = ProductHelper.GetSalesItemTaxCode(taskName, log, ws, vatSettings, invoice.InvoiceDeliveryAddress.Country, invoice.AccountReference, item.Sku, item.TaxCode);
                    item.TaxRate = GeneralHelper.GetTaxRate(ws, item.TaxCode.Value);

                    if (!string.IsNullOrEmpty(item.Fund) && !GeneralHelper.IsValidFund(ws, majorVersion, item.Fund, charityEnabled, out string errorMessage))
                    {
                        throw new Exception(errorMessage);
                    }

                    bool updatePrice = false;

                    // When no price is supplied, the stock SALES_PRICE is used. A value that
                    // cannot be parsed leaves 0. updatePrice then tells CalculateValues that the
                    // price came from stock.
                    if (item.UnitPrice == null)
                    {
                        double.TryParse(ProductHelper.GetStockField(ws, item.Sku, "SALES_PRICE"), out double stockPrice);
                        item.UnitPrice = stockPrice;
                        updatePrice = true;
                    }

                    double unitPrice = ValueHelper.GetDouble(item.UnitPrice, 0);
                    double qty = ValueHelper.GetDouble(item.QtyOrdered, 0);
                    double taxRate = ValueHelper.GetDouble(item.TaxRate, 0);
                    double unitDiscountAmount = ValueHelper.GetDouble(item.UnitDiscountAmount, 0);
                    double unitDiscountPercentage = ValueHelper.GetDouble(item.UnitDiscountPercentage, 0);
                    double discountRate = GeneralHelper.GetDiscountRate(unitPrice, unitDiscountAmount, unitDiscountPercentage);

                    // After this call the item holds the net unit price, the totals and the
                    // possibly adjusted quantity. These figures are the ones written to the row
                    // further down.
                    GeneralHelper.CalculateValues(taxRate, ref qty, unitPrice, discountRate, pricesIncludeTax, pricePrecision, qtyPrecision, updatePrice, out double netUnitPrice, out double totalNet, out double totalTax);

                    item.UnitPrice = netUnitPrice;
                    item.TotalNet = totalNet;
                    item.TotalTax = totalTax;
                    item.QtyOrdered = qty;

                    // The existence check is skipped for SalesInvoiceService but still applies to
                    // SalesCreditService. For a missing product the order is: auto-create; if
                    // creation fails, use the default product code; otherwise throw. Without
                    // auto-create it goes straight to the default code or throws. When the code is
                    // swapped for the default, the nominal and tax codes resolved for the original
                    // SKU are kept.
                    if (invoice.InvoiceType != InvoiceType.SalesInvoiceService && !ProductHelper.IsValidStock(ws, item.Sku))
                    {
                        if (item.Sku.Length > 0 & autoCreateProducts)
                        {
                            Product product = new Product
                            {
                                Description = item.Description,
                                Name = item.Name,
                                NominalCode = item.NominalCode,
                                SalePrice = item.UnitPrice.Value,
                                Sku = item.Sku,
                                Department = item.Department,
                                TaxCode = item.TaxCode.Value,
                                UnitOfSale = item.UnitOfSale
                            };

                            if (!ProductHelper.CreateProduct(ws, product, item.Type))
                            {
                                if (!string.IsNullOrEmpty(defaultProductCode))
                                {
                                    item.Sku = defaultProductCode;
                                }
                                else
                                {
                                    throw new Exception(string.Format("Failed to auto create the product with SKU {0}, and no default is set at the task level", item.Sku));
                                }
                            }
                        }
                        else if (!string.IsNullOrEmpty(defaultProductCode))
                        {
                            item.Sku = defaultProductCode;
                        }
                        else
                        {
                            throw new Exception(string.Format("The product {0} does not exist, Auto Create Products is not enabled and no Default Product Code is provided.", item.Sku));
                        }
                    }

                    // Zeroing the quantities on the item also zeroes qtyOrdered below, which reads
                    // item.QtyOrdered afterwards. As a result an "M" row writes QTY_ORDER 0 and
                    // FULL_NET_AMOUNT 0.
                    if (item.Sku == "M")
                    {
                        item.QtyOrdered = 0D;
                        item.QtyAllocated = 0D;
                        item.QtyDespatched = 0D;
                    }

                    // The item name takes precedence over the stock record's DESCRIPTION.
                    string stockDescription = item.Name ?? ProductHelper.GetStockField(ws, item.Sku, "DESCRIPTION");
                    string strcomment = item.Comments ?? string.Empty;

                    if (item.UnitOfSale == null)
                    {
                        item.UnitOfSale = ProductHelper.GetUnitOfSale(ws, item.Sku);
                    }

                    // Each value prefers the item's own data and falls back to the stock record.
                    // UnitPrice and QtyOrdered were both assigned non-null values above, so
                    // dblUnitPrice and qtyOrdered take the item's figures.
                    double.TryParse(ProductHelper.GetStockField(ws, item.Sku, "SALES_PRICE"), out double stockAmount);
                    double dblUnitPrice = item.UnitPrice.HasValue ? item.UnitPrice.Value : stockAmount;
                    string strNominalCode = item.NominalCode ?? ProductHelper.GetStockField(ws, item.Sku, "NOMINAL_CODE");
                    double qtyOrdered = item.QtyOrdered.HasValue ? item.QtyOrdered.Value : 0.0D;
                    int.TryParse(ProductHelper.GetStockField(ws, item.Sku, "TAX_CODE"), out int stockTaxCode);
                    int taxCode = item.TaxCode ?? stockTaxCode;
                    double itemTaxRate = item.TaxRate ?? GeneralHelper.GetTaxRate(ws, taxCode);
                    string stockDepartment = ProductHelper.GetStockDepartment(ws, item.Sku, item.Department);
                    double discountRatePerc = discountRate;
                    // The row totals are the CalculateValues results, taken before any change of
                    // SKU.
                    double rowNetTotal = totalNet;
                    double rowTaxTotal = totalTax;
                    ItemType itemType = ProductHelper.GetStockItemType(ws, item.Sku);

                    // A row is flagged as a service line either because of the invoice type or
                    // because the stock item itself is a service.
                    if (invoice.InvoiceType == InvoiceType.SalesInvoiceService || itemType == ItemType.Service)
                    {
                        FieldHelper.SetField(newSDOItem.Fields, "SERVICE_FLAG", StockItemType.ServiceProduct);
                    }
                    else
                    {
                        FieldHelper.SetField(newSDOItem.Fields, "SERVICE_FLAG", 0);
                    }

                    // These checks run after pricing but before any field other than SERVICE_FLAG
                    // is written. A failure goes to the catch below, which records it on the item
                    // and stops the import.
                    if (dblUnitPrice < 0)
                    {
                        throw new Exception("Negative unit price on an item is invalid in Sage 50");
                    }

                    if (qtyOrdered < 0)
                    {
                        throw new Exception("Negative quantity on an item is invalid in Sage 50");
                    }

                    if (rowNetTotal < 0)
                    {
                        throw new Exception("Negative total net on an item is invalid in Sage 50");
                    }

                    if (rowTaxTotal < 0)
                    {
                        throw new Exception("Negative total tax on an item is invalid in Sage 50");
                    }

                    if (unitDiscountAmount < 0)
                    {
                        throw new Exception("Negative unit discount amount on an item is invalid in Sage 50");
                    }

                    if (unitDiscountPercentage < 0)
                    {
                        throw new Exception("Negative unit discount percentage on an item is invalid in Sage 50");
                    }

                    // The quantity-break rate depends on the customer's discount table and the
                    // final ordered quantity. An "M" row therefore looks it up with quantity 0.
                    double qtyBreakDiscRate = ProductHelper.GetQuantityBreakDiscountRate(ws, item.Sku, customerDiscountTable, qtyOrdered);

                    FieldHelper.SetField(sr.Fields, "STOCK_CODE", item.Sku);

                    // A BOM stock transfer happens only when the stock record is found, is a valid
                    // BOM, the option is enabled and a quantity is present. A failed transfer adds
                    // errors to the item but does not throw, so the row is still written.
                    if (sr.Find())
                    {
                        bool isValidBOM = ProductHelper.IsValidBOM(sr);

                        if (isValidBOM && autoTransferBOMStock)
                        {
                            if (item.QtyOrdered.HasValue)
                            {
                                var transferResult = ProductHelper.ValidateAndProcessStockTransfer(ws, majorVersion, item.Sku, string.Empty,
                                                                            null, string.Empty, item.QtyOrdered.Value, true);
                                if (transferResult.Result != SaObjects.StockTransferResultEnum.Success)
                                {
                                    item.Errors.AddRange(transferResult.GetErrors("Auto Transfer BOM Stock"));
                                }
                            }
                        }
                    }

                    FieldHelper.SetField(newSDOItem.Fields, "STOCK_CODE", item.Sku);
                    FieldHelper.SetField(newSDOItem.Fields, "DESCRIPTION", stockDescription);
                    if (!string.IsNullOrEmpty(item.Description))
                    {
                        FieldHelper.SetField(newSDOItem.Fields, "COMMENT_1", item.Description);
                    }
                    FieldHelper.SetField(newSDOItem.Fields, "COMMENT_2", strcomment);
                    FieldHelper.SetField(newSDOItem.Fields, "EXT_ORDER_REF", item.SecondReference);
                    FieldHelper.SetField(newSDOItem.Fields, "UNIT_OF_SALE", item.UnitOfSale);
                    FieldHelper.SetField(newSDOItem.Fields, "UNIT_PRICE", dblUnitPrice);
                    FieldHelper.SetField(newSDOItem.Fields, "NOMINAL_CODE", strNominalCode);
                    FieldHelper.SetField(newSDOItem.Fields, "JOB_REFERENCE", item.Reference);
                    FieldHelper.SetField(newSDOItem.Fields, "QTY_ORDER", qtyOrdered);
                    FieldHelper.SetField(newSDOItem.Fields, "NET_AMOUNT", rowNetTotal);
                    // item.TotalTax holds the same value as rowTaxTotal at this point.
                    FieldHelper.SetField(newSDOItem.Fields, "TAX_AMOUNT", item.TotalTax);
                    FieldHelper.SetField(newSDOItem.Fields, "TAX_RATE", itemTaxRate);
                    FieldHelper.SetField(newSDOItem.Fields, "TAX_CODE", taxCode);
                    // FULL_NET_AMOUNT and BASE_FULL_NET are the undiscounted line value. For
                    // example, 3 × 10.00 gives 30.00, while NET_AMOUNT carries the discounted net.
                    FieldHelper.SetField(newSDOItem.Fields, "FULL_NET_AMOUNT", qtyOrdered * dblUnitPrice);
                    FieldHelper.SetField(newSDOItem.Fields, "DEPT_NUMBER", stockDepartment);
                    // The additional rate is the line discount rate minus the customer discount
                    // and the quantity-break rate. For example, 15 − (5 + 2) gives 8.
                    FieldHelper.SetField(newSDOItem.Fields, "ADD_DISC_RATE", discountRatePerc - (customerDiscount + qtyBreakDiscRate));
                    FieldHelper.SetField(newSDOItem.Fields, "BASE_FULL_NET", qtyOrdered * dblUnitPrice);
                    FieldHelper.SetField(newSDOItem.Fields, "JOB_REFERENCE", item.Reference);
                    
                    // IS_NEGATIVE_LINE is attempted only from major version 24. If setting it
                    // fails, the error is logged and the row still continues.
                    if (majorVersion >= 24 && item.IsNegativeLine == true)
                    {
                        try
                        {
                            FieldHelper.SetField(newSDOItem.Fields, "IS_NEGATIVE_LINE", true);
                        }
                        catch (Exception exc)
                        {
                            log.Error(exc);
                        }
                    }

                    // TAX_FLAG is set only above version 17, and only when the invoice has neither
                    // a net value discount nor a net value discount percentage.
                    if (majorVersion > 17 && !invoice.NetValueDiscount.HasValue && !invoice.NetValueDiscountPercent.HasValue)
                    {
                        FieldHelper.SetField(newSDOItem.Fields, "TAX_FLAG", 1);
                    }

                    // Item Text takes priority, and Details is used when Text is empty.
                    if (!string.IsNullOrEmpty(item.Text))
                    {
                        newSDOItem.Text = item.Text;
                    }
                    else
                    {
                        newSDOItem.Text = item.Details;
                    }

                    // DISCOUNT_AMOUNT receives the combined line discount rate, and DISCOUNT_RATE
                    // receives the quantity-break rate.
                    FieldHelper.SetField(newSDOItem.Fields, "DISCOUNT_AMOUNT", discountRatePerc);
                    FieldHelper.SetField(newSDOItem.Fields, "DISCOUNT_RATE", qtyBreakDiscRate);

                    if (!string.IsNullOrEmpty(item.ProjectRef))
                    {
                        newSDOItem.Project = ProjectHelper.CreateOrFindProject(engine, ws, item.ProjectRef, majorVersion);
                    }

                    // Fund numbers are written only above version 13, even though the fund was
                    // already validated earlier in the row.
                    if (!string.IsNullOrEmpty(item.Fund) && majorVersion > 13)
                    {
                        FieldHelper.SetField(newSDOItem.Fields, "FUND_NUMBER", item.Fund);
                    }

                    FieldHelper.SetCustomFields(newSDOItem.Fields, item.CustomFields);
                }
                catch (Exception exc)
                {
                    // The item is re-read by index because the one in the try block is out of
                    // scope here.
                    Item item = invoiceItems[iRow];

                    // Add Item Import Exception to Item Errors Collection
                    if (item != null)
                    {
                        string itemErrorMessage = string.Format("An error occurred while attempting the import the item : {0}", exc.Message);
                        item.Errors.Add(new Error("Import Error", itemErrorMessage));
                    }

                    // The bare throw keeps the original stack trace and ends the whole loop.
                    throw;
                }
            }

            return current;
        }

        /// <summary>
        /// An explicit global department is resolved through GetDepartment. Otherwise the customer
        /// account's own department is used.
        /// </summary>
        public static string GetGlobalDepartment(WorkSpace workspace, Invoice invoice)
        {
            return !string.IsNullOrEmpty(invoice.GlobalDepartment) ? GeneralHelper.GetDepartment(workspace, invoice.GlobalDepartment) : CustomerHelper.GetDepartment(workspace, invoice.AccountReference);
        }

        /// <summary>
        /// Returns false with a message when the invoice number is not found. Otherwise it hands
        /// the record to the overload below.
        /// </summary>
        public static bool PostInvoice(WorkSpace workspace, int invoiceNumber, int majorVersion, out string message)
        {
            var invoiceRecord = InvoiceHelper.GetInvoiceRecordByInvoiceNumber(workspace, invoiceNumber);
            if (invoiceRecord != null)
            {
                return PostInvoice(invoiceRecord, majorVersion, out message);
            }

            message = string.Format("The invoice number {0} does not exist in Sage", invoiceNumber);
            return false;
        }

        /// <summary>
        /// The version check comes first, so versions below 21 throw even when the record is null.
        /// Only a POSTED_CODE of 0 leads to posting, and every path returns with message set.
        /// </summary>
        public static bool PostInvoice(InvoiceRecord invoiceRecord, int majorVersion, out string message)
        {
            bool success = false;

            if (majorVersion < 21)
            {
                throw new Exception("Posting invoices to the ledger is only supported in Sage 50 v21 (2015) and above.");
            }

            if (invoiceRecord != null)
            {
                var invoiceNumber = FieldHelper.GetInt(invoiceRecord.Fields, "INVOICE_NUMBER");
                var posted = FieldHelper.GetByte(invoiceRecord.Fields, "POSTED_CODE");
                if (posted == 0)
                {
                    // Calls the record's Post method by name at run time with no arguments. The
                    // result is cast to bool, so a non-boolean return throws InvalidCastException.
                    success = (bool)LateBinding.LateGet(invoiceRecord, null, "Post", new object[0], null, null);
                    if (success)
                    {
                        message = string.Format("Successfully posted invoice {0} to the ledger", invoiceNumber);
                    }
                    else
                    {
                        message = string.Format("Failed to post invoice {0} to the ledger", invoiceNumber);
                    }
                }
                else
                {
                    message = string.Format("Invoice {0} has already been posted to the ledger", invoiceNumber);
                }
            }
            else
            {
                message = "No invoice specified to post";
            }


            return success;
        }
    }
}
