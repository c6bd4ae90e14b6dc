/*
 * Imports purchase invoices by invoicing quantities already delivered on existing Sage 50 purchase
 * orders. RunSageImportInternal passes each input invoice to ImportPurchaseInvoice. That method
 * resolves and opens the order, builds a per-stock-code table of quantities still open for
 * invoicing, and checks or fills in the invoice lines against that table. With the order in edit
 * mode, it then posts the invoice as transactions through a nested ImportTransactions run, raises
 * each order line's invoiced quantity and sets the order's posted code. Each successful invoice
 * takes the first posted transaction number as its UniqueId, which is then recorded against its
 * Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeltaFen.Sage50.Helpers;
using WeltaFen.Objects;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using static Quaberia.Core.RunTime;
using Quaberia.Common.Serialization;
using SageDataObject120;

namespace WeltaFen.Sage50
{
    /// <summary>
    /// Imports Purchase Invoices from a file into Sage 50.
    /// </summary>
    [Serializable]
    [Task("Import Purchase Invoices", "Workflow")]
    public class ImportPurchaseInvoices : BaseImportTask<PurchaseInvoice>
    {
        /// <summary>
        /// Indicates whether to prevent duplicate records from being added during import.
        /// </summary>
        [System.ComponentModel.Category("Import Settings")]
        [System.ComponentModel.DisplayName("Prevent Duplicates")]
        [System.ComponentModel.Description("Prevent records with a previously imported Id from being entered into Sage.")]
        public bool PreventDuplicates { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ImportPurchaseInvoices"/> class.
        /// </summary>
        public ImportPurchaseInvoices() : base("purchase_invoices")
        {
            //UI defaulted
            this.Name = "Import Purchase Invoices";
            // Duplicate prevention is on by default; ImportPurchaseInvoice passes this flag to
            // IsDuplicateRecord before any other work on an invoice.
            this.PreventDuplicates = true;
        }

        /// <summary>
        /// Decimal places for stock quantities, read from the Sage setup once per run and used to
        /// round invoice line quantities before they are compared with what is open on the order.
        /// </summary>
        private int _qtyPrecision { get; set; }

        /// <summary>
        /// Runs the task 
        /// </summary>
        /// <param name="progress">the progress.</param>
        /// <param name="log">the log.</param>
        /// <param name="input">the input object.</param>
        protected override void RunSageImportInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // set up the collections to store sucees / failures.
            _successCompany.PurchaseInvoices = new PurchaseInvoiceCollection();
            // Both collections are replaced on every run, so each run reports only the invoices it
            // handled itself.
            _failCompany.PurchaseInvoices = new PurchaseInvoiceCollection();

            //Progress initialisation
            float inCountFloat;
            int inCount = _company.PurchaseInvoices.Count;
            // Held as a float so the progress division below is not integer division.
            inCountFloat = inCount;
            this.InCount = inCount;

            _qtyPrecision = Convert.ToInt32(GeneralHelper.GetSetupValue(Company.Workspace, "STOCK_QTYDP"));

            //Loop through all transactions
            foreach (var purchaseInvoice in _company.PurchaseInvoices)
            {
                // A cancelled run stops between invoices; invoices not yet reached go into neither
                // collection and are not counted.
                if (progress.Cancelled)
                    return;

                //Record import successful?
                if (ImportPurchaseInvoice(purchaseInvoice))
                {
                    _successCompany.PurchaseInvoices.Add(purchaseInvoice);
                    OutCount++;

                    // Stores the posted transaction number, set as UniqueId during import, against
                    // the input Id under the parent's Id.
                    Quaberia.Core.RunTime.Truth.InsertRecord(purchaseInvoice, purchaseInvoice.UniqueId, purchaseInvoice.Id, Parent.Id);
                }
                else
                {
                    _failCompany.PurchaseInvoices.Add(purchaseInvoice);
                    ErrorCount++;
                }

                // Percentage of invoices handled so far; for example 3 of 8 gives 0.375 * 100 =
                // 37.5, which Convert.ToInt32 rounds to the even value 38.
                progress.Update(Convert.ToInt32(((OutCount + ErrorCount) / inCountFloat) * 100));
            }
        }

        /// <summary>
        /// Returns true only when the invoice has been posted and its purchase order written back.
        /// Every validation failure logs an error and returns false. Any exception, including one
        /// rethrown after cancelling the order edit, is logged by the outer catch and also gives
        /// false.
        /// </summary>
        private bool ImportPurchaseInvoice(PurchaseInvoice purchaseInvoice)
        {
            try
            {
                WorkSpace workspace = Company.Workspace;

                // A record judged a duplicate is returned as a failure before the order is looked
                // up, so it lands in the fail collection.
                if (IsDuplicateRecord(PreventDuplicates, purchaseInvoice, out var duplicateReason))
                {
                    return false;
                }

                if (string.IsNullOrEmpty(purchaseInvoice.PurchaseOrderNumber))
                {
                    //See if we have the UniquePurchaseOrderId to get the PONumber from. (When the invoice is being imported immediately after the PO.)
                    if (!string.IsNullOrEmpty(purchaseInvoice.PurchaseOrderId))
                    {
                        // If this still leaves the number empty and no order is found, the error
                        // below reports that it could not be determined.
                        purchaseInvoice.PurchaseOrderNumber = Quaberia.Core.RunTime.Truth.GetInternalId(purchaseInvoice, purchaseInvoice.PurchaseOrderId, Parent.Id);
                    }
                }

                //Check if the PONumber exists
                PopRecord purchaseOrder = PurchaseOrderHelper.GetPopRecordByOrderNumber(workspace, purchaseInvoice.PurchaseOrderNumber);
                if (purchaseOrder == null)
                {
                    if (string.IsNullOrEmpty(purchaseInvoice.PurchaseOrderNumber))
                    {
                        LogError(purchaseInvoice, "Validation", $"A PurchaseOrderNumber wasn't provided and couldn't be determined based on PurchaseOrderId");
                    }
                    else
                    {
                        LogError(purchaseInvoice, "Validation", $"The PurchaseOrderNumber {purchaseInvoice.PurchaseOrderNumber} doesn't exist in Sage");
                    }

                    return false;
                }

                Parent.Log.Debug($"Found matching purchase order {purchaseInvoice.PurchaseOrderNumber} in Sage", LogLevelEnum.Task);

                //Dictionary stores the maximum qty that can be invoiced for each item
                Dictionary<string, (double, double)> skuQtys = new Dictionary<string, (double, double)>();

                // Walks every line of the order. The table built here maps a stock code to a pair:
                // the first value is the quantity still open for invoicing, summed over all lines
                // with that code, and the second is the quantity this invoice will take. For
                // example, two lines for one code, delivered 10 with 4 invoiced and delivered 5
                // with none invoiced, give a first value of 11.
                PopItem poItem = (PopItem)purchaseOrder.Link;
                poItem.MoveFirst();
                do
                {
                    string stockCode = FieldHelper.GetString(poItem.Fields, "STOCK_CODE");

                    if (stockCode == "M")
                    {
                        // In a do-while loop, continue jumps to the MoveNext condition, so the
                        // cursor still advances. Lines with stock code "M" stay out of the table,
                        // so invoice lines with that Sku fail validation and such order lines are
                        // never invoiced here.
                        continue;
                    }

                    double qtyDelivered = FieldHelper.GetDouble(poItem.Fields, "QTY_DELIVERED");
                    double qtyInvoiced = FieldHelper.GetDouble(poItem.Fields, "QTY_INVOICED");

                    //Quantity available to invoice
                    var maxQty = qtyDelivered - qtyInvoiced;
                    if (!skuQtys.ContainsKey(stockCode))
                    {
                        skuQtys.Add(stockCode, (maxQty, 0));
                    }
                    else
                    {
                        // The second value stays 0 here; it only starts to count once invoice
                        // lines are matched below.
                        skuQtys[stockCode] = (skuQtys[stockCode].Item1 + maxQty, 0);
                    }
                } while (poItem.MoveNext());

                if (purchaseInvoice.PurchaseInvoiceItems != null && purchaseInvoice.PurchaseInvoiceItems.Count > 0)
                {
                    foreach (var piItem in purchaseInvoice.PurchaseInvoiceItems)
                    {
                        if (skuQtys.ContainsKey(piItem.Sku))
                        {
                            // Open quantity minus what earlier invoice lines for the same Sku
                            // already took, so repeated Skus on one invoice share the open
                            // quantity.
                            var maxQty = skuQtys[piItem.Sku].Item1 - skuQtys[piItem.Sku].Item2;
                            if (piItem.QtyInvoiced != null)
                            {
                                // Rounds to the Sage quantity precision with halves away from
                                // zero; with 0 places, for example, 2.5 becomes 3 before the
                                // comparison.
                                piItem.QtyInvoiced = Math.Round((double)piItem.QtyInvoiced, _qtyPrecision, MidpointRounding.AwayFromZero);

                                if (piItem.QtyInvoiced > maxQty)
                                {
                                    LogError(purchaseInvoice, "Validation", $"The quantity to invoice for {piItem.Sku} is higher than the quantity that can be invoiced {skuQtys[piItem.Sku].Item1}");
                                    return false;
                                }
                            }
                            else
                            {
                                // A line without a quantity takes whatever remains open for that
                                // Sku.
                                piItem.QtyInvoiced = maxQty;
                            }

                            //Update the skuQty to reflect the number that are going to be invoiced
                            skuQtys[piItem.Sku] = (skuQtys[piItem.Sku].Item1, skuQtys[piItem.Sku].Item2 + (double)piItem.QtyInvoiced);
                        }
                        else
                        {
                            // Any line whose Sku is absent from the table rejects the whole
                            // invoice, so no partial invoice is posted.
                            LogError(purchaseInvoice, "Validation", $"The item with Sku {piItem.Sku} doesn't exist on purchase order {purchaseInvoice.PurchaseOrderNumber}");
                            return false;
                        }
                    }
                }
                else
                {
                    //If lines are not specified then we invoice the max qty for each item, if the qty to invoice is more than 0
                    purchaseInvoice.PurchaseInvoiceItems = new ItemCollection();
                    // Keys are copied to a list first because the loop writes values back into the
                    // dictionary while it iterates.
                    var keys = skuQtys.Keys.ToList();
                    foreach (var key in keys)
                    {
                        var value = skuQtys[key].Item1;
                        // Only codes with a positive open quantity get a line. Their second value
                        // is set to that full quantity so the check below and the transaction
                        // build see it.
                        if (value > 0)
                        {
                            purchaseInvoice.PurchaseInvoiceItems.Add(new Item { Sku = key, QtyInvoiced = value });
                            skuQtys[key] = (skuQtys[key].Item1, value);
                        }
                    }
                }

                //Check we have at least one item that can be invoiced
                if (!skuQtys.Any(i => i.Value.Item2 > 0))
                {
                    // Reached when nothing is open on the order or every matched line came to
                    // zero, so no transaction would be created.
                    LogError(purchaseInvoice, "Validation", $"There are no items to invoice on purchase order {purchaseInvoice.PurchaseOrderNumber}");
                    return false;
                }

                // Edit must succeed before anything is posted. The transactions are posted inside
                // this edit, and the order itself is only written by Update after its line
                // quantities are raised.
                if (purchaseOrder.Edit())
                {
                    try
                    {
                        Dictionary<int, double> lineInvoicedQtys = GeneratePurchaseInvoiceTransaction(purchaseOrder, purchaseInvoice, skuQtys);

                        //Update the PO lines
                        var maximumQtyInvoiced = UpdatePoLineInvoicedQuantities(purchaseOrder, lineInvoicedQtys);

                        //Update the PO
                        FieldHelper.SetField(purchaseOrder.Fields, "POSTED_CODE", maximumQtyInvoiced ? 2 : 1);
                        // POSTED_CODE has just been set to 2 when every order line is now fully
                        // invoiced and to 1 otherwise; this writes it together with the edit.
                        if (!purchaseOrder.Update())
                        {
                            LogError(purchaseInvoice, "Validation", $"Failed to update purchase order {purchaseInvoice.PurchaseOrderNumber}");
                            return false;
                        }
                    }
                    catch (Exception)
                    {
                        // Any failure while posting or updating lines cancels the pending order
                        // edit and rethrows, so the outer catch logs it and returns false.
                        purchaseOrder.CancelUpdate();
                        throw;
                    }
                }
                else
                {
                    LogError(purchaseInvoice, "Validation", $"Failed to place purchase order {purchaseInvoice.PurchaseOrderNumber} in edit mode");
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                LogError(purchaseInvoice, e);

                return false;
            }
        }

        /// <summary>
        /// Spreads each stock code's quantity to invoice across that code's order lines in line
        /// order and posts one transaction per line that takes a positive quantity. It returns the
        /// quantity taken per order line ITEMID for UpdatePoLineInvoicedQuantities. Continuing the
        /// earlier example, invoicing 8 over lines open for 6 and 5 takes 6 from the first and 2
        /// from the second. It throws when the nested import reports failure or leaves any
        /// transaction in the fail file.
        /// </summary>
        private Dictionary<int, double> GeneratePurchaseInvoiceTransaction(PopRecord popRecord, PurchaseInvoice purchaseInvoice, Dictionary<string, (double, double)> skuQtys)
        {
            Dictionary<int, double> lineInvoicedQtys = new Dictionary<int, double>();
            TransactionCollection transactions = new TransactionCollection();
            PopItem poItem = (PopItem)popRecord.Link;
            poItem.MoveFirst();
            do
            {
                string stockCode = FieldHelper.GetString(poItem.Fields, "STOCK_CODE");
                if (skuQtys.ContainsKey(stockCode))
                {
                    // The second value is the quantity still to place; it shrinks as each line
                    // takes its share, so later lines with the same code only see what remains.
                    var qty = skuQtys[stockCode].Item2;
                    if (qty > 0)
                    {
                        double qtyDelivered = FieldHelper.GetDouble(poItem.Fields, "QTY_DELIVERED");
                        double qtyInvoiced = FieldHelper.GetDouble(poItem.Fields, "QTY_INVOICED");

                        double maxQty = qtyDelivered - qtyInvoiced;
                        double qtyToInvoice = Math.Min(qty, maxQty);

                        if (qtyToInvoice > 0)
                        {

                            double netAmount;
                            int itemId = FieldHelper.GetInt(poItem.Fields, "ITEMID");
                            // Invoicing exactly the ordered quantity reuses the line's stored net
                            // amount unchanged instead of recomputing it.
                            if (qtyToInvoice == FieldHelper.GetDouble(poItem.Fields, "QTY_ORDER"))
                            {
                                netAmount = FieldHelper.GetDouble(poItem.Fields, "NET_AMOUNT");
                            }
                            else
                            {
                                // For a partial quantity the net is UNIT_PRICE * qty less the
                                // line's DISCOUNT_AMOUNT prorated by qty / QTY_ORDER. For example,
                                // a price of 10.00, a line discount of 1.50 on 6 ordered and a
                                // quantity of 4 give 39.00.
                                netAmount = FieldHelper.GetDouble(poItem.Fields, "UNIT_PRICE") * qtyToInvoice - FieldHelper.GetDouble(poItem.Fields, "DISCOUNT_AMOUNT") * qtyToInvoice / FieldHelper.GetDouble(poItem.Fields, "QTY_ORDER");
                            }

                            //Create a Transaction for the package to import after the PI is imported
                            var tran = new Transaction
                            {
                                Id = !string.IsNullOrEmpty(purchaseInvoice.Id) ? purchaseInvoice.Id + "-" + itemId : null,
                                TransactionType = TransactionType.PiPoChequeCredit,
                                AccountReference = FieldHelper.GetString(popRecord.Fields, "ACCOUNT_REF"),
                                TransactionDate = purchaseInvoice.InvoiceDate ?? DateTime.Today,
                                NominalCode = FieldHelper.GetString(poItem.Fields, "NOMINAL_CODE"),
                                Department = FieldHelper.GetString(poItem.Fields, "DEPT_NUMBER"),
                                Reference = !string.IsNullOrEmpty(purchaseInvoice.InvoiceNumber)
                                            ? purchaseInvoice.InvoiceNumber
                                            : FieldHelper.GetString(popRecord.Fields, "ORDER_NUMBER"),
                                PaymentReference = purchaseInvoice.InvoiceSecondReference,
                                Details = FieldHelper.GetString(poItem.Fields, "DESCRIPTION"),
                                NetAmount = netAmount,
                                TaxCode = FieldHelper.GetInt(poItem.Fields, "TAX_CODE"),
                            };

                            //Project
                            var projectItemId = FieldHelper.GetInt(poItem.Fields, "PROJECT_ID");
                            // Project reference and cost code are attached only for project-linked
                            // lines whose product is a stock or labour item and whose project and
                            // cost code are both found; otherwise the transaction carries neither.
                            if (projectItemId > 0)
                            {
                                var stockType = ProductHelper.GetStockItemType(Company.Workspace, stockCode);
                                if (stockType == ItemType.StockItem || stockType == ItemType.LabourItem)
                                {
                                    int costCodeId = FieldHelper.GetInt(poItem.Fields, "COST_CODE_ID");
                                    var project = ProjectHelper.FindProject(Company.Workspace, projectItemId);
                                    var projectCostCode = ProjectHelper.FindProjectCostCode(Company.Workspace, costCodeId);
                                    if (project != null && projectCostCode != null)
                                    {
                                        tran.ProjectRef = project.Reference;
                                        tran.ProjectItem = projectCostCode.Reference;
                                    }
                                }
                            }

                            transactions.Add(tran);

                            // Reduces what is left to place for this code by what this line took.
                            skuQtys[stockCode] = (skuQtys[stockCode].Item1, skuQtys[stockCode].Item2 - qtyToInvoice);
                            lineInvoicedQtys[itemId] = qtyToInvoice;
                        }
                    }
                }
            } while (poItem.MoveNext());

            // Serialize the Transaction file
            Company c = new Company();
            c.Transactions = transactions;
            string xmlDataString = "";
            using (var ms = new System.IO.MemoryStream())
            {
                SerializeStreamHelper.Serialize(ms, c);
                // Rewinds the stream after serializing so the reader starts at the beginning
                // rather than at the end.
                ms.Position = 0;
                using (var reader = new System.IO.StreamReader(ms))
                {
                    xmlDataString = reader.ReadToEnd();
                }
            }

            // These temporary files receive the nested import's success and fail output and are
            // deleted in the finally block whether posting succeeds or throws.
            var inputTranFile = System.IO.Path.GetTempFileName();
            var failTranFile = System.IO.Path.GetTempFileName();

            try
            {
                // Import the Transactions
                ImportTransactions importTransactions = new ImportTransactions();
                // The serialized XML text itself, holding only the transactions, is assigned as
                // the nested import's input.
                importTransactions.InputFile = xmlDataString;
                importTransactions.SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, inputTranFile);
                importTransactions.FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, failTranFile);

                // Duplicate checking is switched off for the nested import; duplicates are checked
                // once per invoice by IsDuplicateRecord.
                importTransactions.PreventDuplicates = false;

                // The nested task shares this task's connection, debug setting and parent, and
                // writes its messages to the parent's log.
                importTransactions.ConnectionPointer = base.ConnectionPointer;
                importTransactions.DebugLoggingEnabled = base.DebugLoggingEnabled;
                importTransactions.Parent = base.Parent;

                importTransactions.Run(new Quaberia.Core.Progress.NullProgress(), base.Parent.Log, new QuaberiaObject());

                // Success needs both the task's own flag and an empty fail file, so a single
                // rejected transaction fails the whole invoice even if others were posted.
                if (importTransactions.Success && Convert.ToDouble(new System.Xml.XPath.XPathDocument(failTranFile).CreateNavigator().Evaluate("count(Company/Transactions/Transaction)")) == 0)
                {
                    var doc = new System.Xml.XPath.XPathDocument(inputTranFile);
                    System.Xml.XPath.XPathNavigator nav = doc.CreateNavigator();
                    //Update the unique id
                    var trnNumber = nav.SelectSingleNode("Company/Transactions/Transaction[1]/TransactionNumber")?.Value;
                    // The first posted transaction's number becomes the invoice's UniqueId; it is
                    // null when the success file has no such node.
                    purchaseInvoice.UniqueId = trnNumber;

                    return lineInvoicedQtys;
                }
                else
                {
                    // This exception cancels the order edit in ImportPurchaseInvoice and is logged
                    // there.
                    throw new Exception($"Failed to import the PI transaction for purchase order {purchaseInvoice.PurchaseOrderNumber}. See the log for more details.");
                }
            }
            finally
            {
                System.IO.File.Delete(inputTranFile);
                System.IO.File.Delete(failTranFile);
            }
        }

        /// <summary>
        /// Adds each posted quantity to its order line's QTY_INVOICED and writes that line back. It
        /// reports whether every line, including lines this invoice did not touch, is now invoiced
        /// at least up to its ordered quantity. For example, lines ordered 10 and 5 with 10 and 3
        /// invoiced afterwards return false.
        /// </summary>
        private bool UpdatePoLineInvoicedQuantities(PopRecord popRecord, Dictionary<int, double> lineInvoicedQtys)
        {
            bool maximumQtyInvoiced = true;
            PopItem poItem = (PopItem)popRecord.Link;
            poItem.MoveFirst();
            do
            {
                int itemId = FieldHelper.GetInt(poItem.Fields, "ITEMID");
                double qtyOrder = FieldHelper.GetDouble(poItem.Fields, "QTY_ORDER");
                double qtyInvoiced = FieldHelper.GetDouble(poItem.Fields, "QTY_INVOICED");

                if (lineInvoicedQtys.ContainsKey(itemId))
                {
                    qtyInvoiced += lineInvoicedQtys[itemId];
                    FieldHelper.SetField(poItem.Fields, "QTY_INVOICED", qtyInvoiced);
                    // Writes the changed line back at its current record position; lines without a
                    // posted quantity are not written.
                    poItem.Write(poItem.RecordNumber);
                }

                if (qtyInvoiced < qtyOrder)
                {
                    maximumQtyInvoiced = false;
                }
            } while (poItem.MoveNext());
            return maximumQtyInvoiced;
        }

        /// <summary>
        /// Gets the friendly record identifier.
        /// </summary>
        /// <param name="record">The record.</param>
        /// <returns></returns>
        protected override string GetFriendlyRecordIdentifier(PurchaseInvoice record)
        {
            // Messages about an invoice name its purchase order when one is set and otherwise fall
            // back to the base identifier.
            if (!string.IsNullOrEmpty(record.PurchaseOrderNumber))
                return $"purchase invoice for purchase order {record.PurchaseOrderNumber}";

            return base.GetFriendlyRecordIdentifier(record);
        }
    }
}
