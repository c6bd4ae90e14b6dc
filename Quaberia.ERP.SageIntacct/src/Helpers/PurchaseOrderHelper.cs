/*
 * Turns one imported purchase order, held as XML, into Sage Intacct purchasing transaction objects
 * and supports the import around them. Create and update both fill the header through one shared
 * mapper, then add custom fields, then walk the PODOCUMENTENTRIES/podocumententry entries. Each
 * entry goes through a second shared mapper for line fields and line custom fields. An update also
 * sets the document id from DOCID and treats any entry carrying LINE_NO as an edit to that
 * existing line, while entries without it are added as new lines. The find filter requires
 * DOCPARID and PONUMBER to match together, GetFriendlyIdentifier labels an item for error logs,
 * and PreValidate checks the item's XML before any function is built from it.
 */
using Intacct.SDK.Functions.Common.NewQuery.QueryFilter;
using Intacct.SDK.Functions.Purchasing;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using Quaberia.ERP.SageIntacct.Extensions;
using Quaberia.ERP.SageIntacct.Model.Import;

namespace Quaberia.ERP.SageIntacct.Helpers
{
    /// <summary>
    /// Helper methods for generating Sage Intacct Purchase Order functions
    /// </summary>
    public static class PurchaseOrderHelper
    {
        /// <summary>
        /// Generates the filter for a given purchase order import item
        /// </summary>
        /// <param name="purchaseOrderImportItem">The purchase order import item</param>
        /// <returns>The find query filter</returns>
        public static IFilter GenerateFindQueryFilter(QuaberiaSageIntacctImportItem purchaseOrderImportItem)
        {
            // ===================================
            // Generate Filter
            // ===================================
            return new AndOperator(new List<IFilter>
            {
                new Filter("DOCPARID").SetEqualTo(purchaseOrderImportItem.Xml.GetString("DOCPARID")),
                new Filter("PONUMBER").SetEqualTo(purchaseOrderImportItem.Xml.GetString("PONUMBER"))
            });
        }

        /// <summary>
        /// Gets a more friendly identifier for logging errors from a single purchase order import item
        /// </summary>
        /// <param name="purchaseOrderImportItem">The purchase order import item</param>
        /// <returns>The friendly error message identifier to be used in the error log</returns>
        public static string GetFriendlyIdentifier(QuaberiaSageIntacctImportItem purchaseOrderImportItem)
        {
            // Tries identifiers in a fixed order and returns the first that is non-empty:
            // PONUMBER, DOCNO, DOCID, then the NAME child of DELIVERTO, BILLTO and SHIPTO, and
            // finally the item's Index. For example, with no PONUMBER but DOCNO set to 1001, the
            // result is "with document number '1001'". Each value is read twice, once for the test
            // and once for the text.
            if (!string.IsNullOrEmpty(purchaseOrderImportItem.Xml.GetString("PONUMBER")))
            {
                return $"with reference '{purchaseOrderImportItem.Xml.GetString("PONUMBER")}'";
            }
            else if (!string.IsNullOrEmpty(purchaseOrderImportItem.Xml.GetString("DOCNO")))
            {
                return $"with document number '{purchaseOrderImportItem.Xml.GetString("DOCNO")}'";
            }
            else if (!string.IsNullOrEmpty(purchaseOrderImportItem.Xml.GetString("DOCID")))
            {
                return $"with document id '{purchaseOrderImportItem.Xml.GetString("DOCID")}'";
            }
            else if (!string.IsNullOrEmpty(purchaseOrderImportItem.Xml.Element("DELIVERTO")?.GetString("NAME")))
            {
                // A missing DELIVERTO element makes the ?. yield null, which IsNullOrEmpty treats
                // as empty, so the search moves on to BILLTO instead of throwing.
                return $"with deliver to contact '{purchaseOrderImportItem.Xml.Element("DELIVERTO")?.GetString("NAME")}'";
            }
            else if (!string.IsNullOrEmpty(purchaseOrderImportItem.Xml.Element("BILLTO")?.GetString("NAME")))
            {
                // No null-conditional is needed on this line because the branch is reached only
                // after the test above found BILLTO with a non-empty NAME. The same holds for
                // SHIPTO in the next branch.
                return $"with bill to contact '{purchaseOrderImportItem.Xml.Element("BILLTO").GetString("NAME")}'";
            }
            else if (!string.IsNullOrEmpty(purchaseOrderImportItem.Xml.Element("SHIPTO")?.GetString("NAME")))
            {
                return $"with ship to contact '{purchaseOrderImportItem.Xml.Element("SHIPTO").GetString("NAME")}'";
            }
            else
            {
                // Reached only when every earlier value is missing or empty, so the label falls
                // back to the item's Index within the import.
                return $"at position {purchaseOrderImportItem.Index}";
            }

        }

        /// <summary>
        /// Generates a Sage Intacct Purchase Order creation function
        /// </summary>
        /// <param name="purchaseOrderXml">The purchase order XmlElement</param>
        /// <returns>The purchase order creation function</returns>
        public static PurchasingTransactionCreate GenerateCreateFunction(XElement purchaseOrderXml)
        {
            // ===================================
            // Header
            // ===================================
            // Sequence
            PurchasingTransactionCreate purchaseOrderFunction = new PurchasingTransactionCreate();
            // The update builder runs the same two header steps, so a field added to either mapper
            // applies to both create and update.
            GeneratePurchaseOrderFunction(purchaseOrderFunction, purchaseOrderXml);
            AddCustomFieldsToPurchaseOrderFunction(purchaseOrderFunction, purchaseOrderXml);

            // XPath names are case-sensitive, so only podocumententry children of
            // PODOCUMENTENTRIES are selected, in document order. An order with no such elements
            // yields an empty list and gets no lines.
            var lineItemsXml = purchaseOrderXml.XPathSelectElements("PODOCUMENTENTRIES/podocumententry")?.ToList();
            for (int i = 0; i < lineItemsXml.Count; i++)
            {
                var lineItemXml = lineItemsXml[i];
                if (lineItemXml != null)
                {
                    // Every selected entry becomes a new line here, even one carrying LINE_NO,
                    // because LINE_NO is read only by the update path.
                    var lineCreateFunction = GeneratePurchaseOrderLineCreateQuery(lineItemXml);
                    purchaseOrderFunction.Lines.Add(lineCreateFunction);
                }
            }

            return purchaseOrderFunction;
        }

        /// <summary>
        /// Generates a Sage Intacct Purchase Order update function
        /// </summary>
        /// <param name="purchaseOrderXml">The purchase order XmlElement</param>
        /// <returns>The purchase order update function</returns>
        public static PurchasingTransactionUpdate GenerateUpdateFunction(XElement purchaseOrderXml)
        {
            // ===================================
            // Header
            // ===================================
            PurchasingTransactionUpdate purchaseOrderFunction = new PurchasingTransactionUpdate()
            {
                DocumentId = purchaseOrderXml.GetString("DOCID")
            };
            // DocumentId, set just above from DOCID, names the existing transaction to change. The
            // rest of the header is filled exactly as for create.
            GeneratePurchaseOrderFunction(purchaseOrderFunction, purchaseOrderXml);
            AddCustomFieldsToPurchaseOrderFunction(purchaseOrderFunction, purchaseOrderXml);

            // Same selection as in create, and the order of entries in the XML becomes the order
            // of Lines.
            var lineItemsXml = purchaseOrderXml.XPathSelectElements("PODOCUMENTENTRIES/podocumententry")?.ToList();
            for (int i = 0; i < lineItemsXml.Count; i++)
            {
                var lineItemXml = lineItemsXml[i];
                if (lineItemXml != null)
                {
                    var lineNo = lineItemXml.GetInt("LINE_NO");
                    if (lineNo != null)
                    {
                        var lineUpdateFunction = GeneratePurchaseOrderLineUpdateQuery(lineItemXml);
                        // The cast cannot fail because the null case was ruled out just above.
                        // LineNo is set after the shared mapper, which does not read LINE_NO.
                        lineUpdateFunction.LineNo = (int)lineNo;
                        purchaseOrderFunction.Lines.Add(lineUpdateFunction);
                    }
                    else
                    {
                        // Without LINE_NO the entry points at no existing line, so it is added as
                        // a new line with the same field mapping used in create.
                        var lineCreateFunction = GeneratePurchaseOrderLineCreateQuery(lineItemXml);
                        purchaseOrderFunction.Lines.Add(lineCreateFunction);
                    }
                }
            }

            return purchaseOrderFunction;
        }

        /// <summary>
        /// Generates a Sage Intacct Purchase Order Header function
        /// </summary>
        /// <param name="purchaseOrderXml">The purchase order XmlElement</param>
        /// <param name="purchaseOrderFunction">The Sage Intacct purchase order function</param>
        private static void GeneratePurchaseOrderFunction(AbstractPurchasingTransaction purchaseOrderFunction, XElement purchaseOrderXml)
        {
            // Sequence
            purchaseOrderFunction.AttachmentsId = purchaseOrderXml.GetString("SUPDOCID");
            // Scalar values come from same-named direct children of the header element through the
            // GetString, GetDateTime and GetDecimal extensions. What an absent element yields is
            // therefore decided by those extensions.
            purchaseOrderFunction.BaseCurrency = purchaseOrderXml.GetString("BASECURR");
            purchaseOrderFunction.CreatedFrom = purchaseOrderXml.GetString("CREATEDFROM");
            // Contact and term names sit one level down, in the NAME child of a container element,
            // and ?. leaves the property null when the container is absent. The deliver-to contact
            // is taken from DELIVERY_OPTIONS.
            purchaseOrderFunction.DeliverToContactName = purchaseOrderXml.Element("DELIVERY_OPTIONS")?.GetString("NAME");
            purchaseOrderFunction.DocumentNumber = purchaseOrderXml.GetString("DOCNO");
            // WHENDUE, EXCHRATEDATE, WHENPOSTED, ORIGDOCDATE and WHENCREATED are parsed as dates
            // by GetDateTime. WHENDUE and WHENCREATED are also compared by PreValidate.
            purchaseOrderFunction.DueDate = purchaseOrderXml.GetDateTime("WHENDUE");
            purchaseOrderFunction.ExchangeRateDate = purchaseOrderXml.GetDateTime("EXCHRATEDATE");
            purchaseOrderFunction.ExchangeRateType = purchaseOrderXml.GetString("EXCHRATETYPE");
            purchaseOrderFunction.ExchangeRateValue = purchaseOrderXml.GetDecimal("EXCHRATE");
            purchaseOrderFunction.GlPostingDate = purchaseOrderXml.GetDateTime("WHENPOSTED");
            purchaseOrderFunction.Message = purchaseOrderXml.GetString("MESSAGE");
            purchaseOrderFunction.OriginalDocumentDate = purchaseOrderXml.GetDateTime("ORIGDOCDATE");
            purchaseOrderFunction.PaymentTerm = purchaseOrderXml.Element("TERM")?.GetString("NAME");
            // BILLTO supplies the pay-to contact and SHIPTO the return-to contact, the same
            // elements GetFriendlyIdentifier reads for its labels.
            purchaseOrderFunction.PayToContactName = purchaseOrderXml.Element("BILLTO")?.GetString("NAME");
            purchaseOrderFunction.ProjectId = purchaseOrderXml.GetString("PROJECTID");
            // PONUMBER becomes the reference number and DOCPARID, further down, the transaction
            // definition. These are the two values the find filter matches on, so changing either
            // mapping changes what a lookup can find.
            purchaseOrderFunction.ReferenceNumber = purchaseOrderXml.GetString("PONUMBER");
            purchaseOrderFunction.ReturnToContactName = purchaseOrderXml.Element("SHIPTO")?.GetString("NAME");
            purchaseOrderFunction.ShippingMethod = purchaseOrderXml.GetString("SHIPVIA");
            purchaseOrderFunction.State = purchaseOrderXml.GetString("STATE");
            purchaseOrderFunction.TransactionCurrency = purchaseOrderXml.GetString("CURRENCY"); ;
            purchaseOrderFunction.TransactionDate = purchaseOrderXml.GetDateTime("WHENCREATED");
            purchaseOrderFunction.TransactionDefinition = purchaseOrderXml.GetString("DOCPARID");
            purchaseOrderFunction.VendorDocNumber = purchaseOrderXml.GetString("VENDORDOCNUMBER");
            // CUSTVENDID supplies the header vendor id. Lines read their own VENDORID separately.
            purchaseOrderFunction.VendorId = purchaseOrderXml.GetString("CUSTVENDID");
        }

        /// <summary>
        /// Adds all custom fields to the given Purchase Order function
        /// </summary>
        /// <param name="purchaseOrderFunction">The Sage Intacct Purchase Order function</param>
        /// <param name="purchaseOrderXml">The Purchase Order XmlElement</param>
        private static void AddCustomFieldsToPurchaseOrderFunction(AbstractPurchasingTransaction purchaseOrderFunction, XElement purchaseOrderXml)
        {
            // ===================================
            // Custom Fields
            // ===================================
            (bool customFieldsExist, List<XElement> customFieldElements) = QuaberiaSageIntacctHelper.CheckCustomFieldsExist(purchaseOrderXml);
            // QuaberiaSageIntacctHelper.CheckCustomFieldsExist decides whether custom fields exist
            // and which elements count as custom fields. Nothing is added when it reports false.
            if (customFieldsExist)
            {
                for (int i = 0; i < customFieldElements.Count; i++)
                {
                    XElement customFieldElement = customFieldElements[i];
                    // Each field is keyed by the element's name as text, which includes the
                    // namespace in braces for a namespaced element. Its value is the element's
                    // text, which for an element with children is all descendant text joined.
                    purchaseOrderFunction.CustomFields.Add(string.Format("{0}", customFieldElement.Name), customFieldElement.Value);
                }
            }
        }

        /// <summary>
        /// Generates a SageIntacct Purchase Order Item create function
        /// </summary>
        /// <param name="purchaseOrderItemXml">The purchase order item XmlElement</param>
        /// <returns>The purchase order item create function</returns>
        private static PurchasingTransactionLineCreate GeneratePurchaseOrderLineCreateQuery(XElement purchaseOrderItemXml)
        {
            // ===================================
            // Lines
            // ===================================
            // Sequence
            PurchasingTransactionLineCreate purchaseOrderItemFunction = new PurchasingTransactionLineCreate();
            // Same two-step shape as the header: shared field mapping, then custom fields. The
            // update line builder reuses both steps.
            GeneratePurchaseOrderLineFunction(purchaseOrderItemFunction, purchaseOrderItemXml);
            AddCustomFieldsToPurchaseOrderItemFunction(purchaseOrderItemFunction, purchaseOrderItemXml);
            return purchaseOrderItemFunction;
        }

        /// <summary>
        /// Generates a SageIntacct Purchase Order Item update function
        /// </summary>
        /// <param name="purchaseOrderItemXml">The purchase order item XmlElement</param>
        /// <returns>The purchase order item update function</returns>
        private static PurchasingTransactionLineUpdate GeneratePurchaseOrderLineUpdateQuery(XElement purchaseOrderItemXml)
        {
            // ===================================
            // Lines
            // ===================================
            // Sequence
            PurchasingTransactionLineUpdate purchaseOrderItemFunction = new PurchasingTransactionLineUpdate();
            // Identical to the create line builder except for the returned type. The caller sets
            // LineNo afterwards.
            GeneratePurchaseOrderLineFunction(purchaseOrderItemFunction, purchaseOrderItemXml);
            AddCustomFieldsToPurchaseOrderItemFunction(purchaseOrderItemFunction, purchaseOrderItemXml);

            return purchaseOrderItemFunction;
        }

        /// <summary>
        /// Generates a Sage Intacct Purchase Order Line Item function
        /// </summary>
        /// <param name="purchaseOrderItemXml">The purchase order item XmlElement</param>
        /// <param name="purchaseOrderItemFunction">The Sage Intacct purchase order function</param>
        private static void GeneratePurchaseOrderLineFunction(AbstractPurchasingTransactionLine purchaseOrderItemFunction, XElement purchaseOrderItemXml)
        {
            // Sequence
            purchaseOrderItemFunction.Billable = purchaseOrderItemXml.GetBool("BILLABLE");
            // Line fields come from same-named children of the podocumententry element through the
            // GetBool, GetString and GetDecimal extensions. LINE_NO is not mapped here.
            purchaseOrderItemFunction.ClassId = purchaseOrderItemXml.GetString("CLASSID");
            purchaseOrderItemFunction.ContractId = purchaseOrderItemXml.GetString("CONTRACTID");
            purchaseOrderItemFunction.CustomerId = purchaseOrderItemXml.GetString("CUSTOMERID");
            purchaseOrderItemFunction.DepartmentId = purchaseOrderItemXml.GetString("DEPARTMENTID");
            purchaseOrderItemFunction.EmployeeId = purchaseOrderItemXml.GetString("EMPLOYEEID");
            purchaseOrderItemFunction.Form1099 = purchaseOrderItemXml.GetBool("FORM1099");
            purchaseOrderItemFunction.Form1099Box = purchaseOrderItemXml.GetString("FORM1099BOX");
            purchaseOrderItemFunction.Form1099Type = purchaseOrderItemXml.GetString("FORM1099TYPE");
            purchaseOrderItemFunction.ItemDescription = purchaseOrderItemXml.GetString("ITEMDESC");
            purchaseOrderItemFunction.ItemId = purchaseOrderItemXml.GetString("ITEMID");
            // The line's deliver-to contact is the NAME child of the line's own DELIVERTO element,
            // and it is null when that element is absent.
            purchaseOrderItemFunction.LineDeliverToContactName = purchaseOrderItemXml.Element("DELIVERTO")?.GetString("NAME");
            purchaseOrderItemFunction.LineLevelSimpleTaxType = purchaseOrderItemXml.GetString("LINELEVELSIMPLETAXTYPE");
            purchaseOrderItemFunction.LocationId = purchaseOrderItemXml.GetString("LOCATIONID");
            purchaseOrderItemFunction.Memo = purchaseOrderItemXml.GetString("MEMO");
            // Price, Quantity and OverrideTaxAmount are decimals passed on as read; no line total
            // or tax is computed here.
            purchaseOrderItemFunction.OverrideTaxAmount = purchaseOrderItemXml.GetDecimal("OVERRIDETAXAMOUNT");
            purchaseOrderItemFunction.Price = purchaseOrderItemXml.GetDecimal("PRICE");
            purchaseOrderItemFunction.ProjectId = purchaseOrderItemXml.GetString("PROJECTID");
            purchaseOrderItemFunction.Quantity = purchaseOrderItemXml.GetDecimal("QUANTITY");
            purchaseOrderItemFunction.Taxable = purchaseOrderItemXml.GetBool("TAXABLE");
            purchaseOrderItemFunction.Unit = purchaseOrderItemXml.GetString("UNIT");
            // VENDORID on a line is read independently of the header's CUSTVENDID.
            purchaseOrderItemFunction.VendorId = purchaseOrderItemXml.GetString("VENDORID");
            purchaseOrderItemFunction.WarehouseId = purchaseOrderItemXml.GetString("WAREHOUSEID");
        }

        /// <summary>
        /// Adds all custom fields to the given Purchase Order line item function
        /// </summary>
        /// <param name="purchaseOrderItemFunction">The Sage Intacct Purchase Order line item function</param>
        /// <param name="purchaseOrderItemXml">The Purchase Order line item XmlElement</param>
        private static void AddCustomFieldsToPurchaseOrderItemFunction(AbstractPurchasingTransactionLine purchaseOrderItemFunction, XElement purchaseOrderItemXml)
        {
            // ===================================
            // Custom Fields
            // ===================================
            (bool customFieldsExist, List<XElement> customFieldElements) = QuaberiaSageIntacctHelper.CheckCustomFieldsExist(purchaseOrderItemXml);
            // Same logic as the header custom fields, applied to the line element, so line custom
            // fields follow the same keying and value rules.
            if (customFieldsExist)
            {
                for (int i = 0; i < customFieldElements.Count; i++)
                {
                    XElement customFieldElement = customFieldElements[i];
                    purchaseOrderItemFunction.CustomFields.Add(string.Format("{0}", customFieldElement.Name), customFieldElement.Value);
                }
            }
        }

        /// <summary>
        /// Run pre-validation checks against a given purchase order item & return any errors
        /// </summary>
        /// <param name="purchaseOrderImportItem">The purchase order import item being validated</param>
        public static (bool isValid, List<QuaberiaSageIntacctImportItemError> errors) PreValidate(ref QuaberiaSageIntacctImportItem purchaseOrderImportItem)
        {
            // Errors collect here, and the item counts as valid only if none are added.
            List<QuaberiaSageIntacctImportItemError> purchaseOrderErrors = new List<QuaberiaSageIntacctImportItemError>();

            // Runs the shared element check on DOCPARID. Its result is not captured, so it never
            // adds to this error list, and any effect stays inside CheckElement.
            purchaseOrderImportItem.Xml.CheckElement("DOCPARID", "Purchase Order", false);

            DateTime? dueDate = purchaseOrderImportItem.Xml.GetDateTime("WHENDUE");
            DateTime? documentDate = purchaseOrderImportItem.Xml.GetDateTime("WHENCREATED");
            // The date-order check runs only when both WHENDUE and WHENCREATED parse to values. If
            // either is missing, nothing is reported.
            if (dueDate.HasValue && documentDate.HasValue)
            {
                // Ticks are compared directly, so a due date equal to the document date passes and
                // one a day earlier adds one error. DateTimeKind is not taken into account.
                if (dueDate.Value.Ticks < documentDate.Value.Ticks)
                {
                    // The error carries the item's ShouldBreakOnFailure flag, so whether it stops
                    // the import is set by the item, not here.
                    purchaseOrderErrors.Add(new QuaberiaSageIntacctImportItemError($"The due date ('{dueDate}') cannot precede the document date ('{documentDate}'). Please ensure the due date is equal to or later than the document date.",
                                                                               purchaseOrderImportItem.ShouldBreakOnFailure));
                }
            }

            // Returns true with an empty list when no check failed, otherwise false with every
            // error found.
            return (purchaseOrderErrors.Count == 0, purchaseOrderErrors);
        }
    }
}
