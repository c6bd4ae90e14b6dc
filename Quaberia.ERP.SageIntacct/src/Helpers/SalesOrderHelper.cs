/*
 * Converts the XML of one imported sales order into Sage Intacct SDK order entry create or update
 * functions, and also builds a lookup filter, a readable label and a pre-validation result for
 * that order. Both generator methods fill the header through one shared mapper, then add header
 * custom fields, then walk the SODOCUMENTENTRIES/sodocumententry children and build one line
 * function per entry with a generic line mapper that also adds line custom fields. Element names
 * come from nameof on XElementExtensions members, so each lookup uses the member's name as the XML
 * element name.
 */
using Intacct.SDK.Functions.OrderEntry;
using Intacct.SDK.Functions.Common.NewQuery.QueryFilter;
using Quaberia.ERP.SageIntacct.Extensions;
using Quaberia.ERP.SageIntacct.Model.Import;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Linq;
using System;
using System.Xml.XPath;

namespace Quaberia.ERP.SageIntacct.Helpers
{
    /// <summary>
    /// Holds no state; every method works only from its arguments, so calls can happen in any
    /// order.
    /// </summary>
    public static class SalesOrderHelper
    {
        /// <summary>
        /// Matches an existing order on two fields: the transaction definition (DOCPARID) and the
        /// reference (PONUMBER). These are the same two elements GenerateSalesOrderFunction copies
        /// to TransactionDefinition and ReferenceNumber.
        /// </summary>
        public static IFilter GenerateFindQueryFilter(QuaberiaSageIntacctImportItem salesOrderImportItem)
        {
            return new AndOperator(new()
            {
                new Filter(nameof(XElementExtensions.DOCPARID)).SetEqualTo(salesOrderImportItem.Xml.GetString(nameof(XElementExtensions.DOCPARID))),
                new Filter(nameof(XElementExtensions.PONUMBER)).SetEqualTo(salesOrderImportItem.Xml.GetString(nameof(XElementExtensions.PONUMBER)))
            });
        }

        /// <summary>
        /// Returns the first non-empty identifier in a fixed order: PONUMBER, DOCNO, DOCID,
        /// BILLTO/NAME, SHIPTO/NAME, and finally the item's Index. For example, an empty PONUMBER
        /// and a DOCNO of SO-7 give "with document number 'SO-7'".
        /// </summary>
        public static string GetFriendlyIdentifier(QuaberiaSageIntacctImportItem salesOrderImportItem)
        {
            string reference = salesOrderImportItem.Xml.GetString(nameof(XElementExtensions.PONUMBER));
            if (!string.IsNullOrEmpty(reference)) return $"with reference '{reference}'";

            string documentNumber = salesOrderImportItem.Xml.GetString(nameof(XElementExtensions.DOCNO));
            if (!string.IsNullOrEmpty(documentNumber)) return $"with document number '{documentNumber}'";

            string documentId = salesOrderImportItem.Xml.GetString(nameof(XElementExtensions.DOCID));
            if (!string.IsNullOrEmpty(documentId)) return $"with document id '{documentId}'";

            // The null-conditional returns null when there is no BILLTO element, and IsNullOrEmpty
            // treats that null like an empty name, so the checks fall through to the next
            // identifier.
            string invoiceTo = salesOrderImportItem.Xml.Element("BILLTO")?.GetString(nameof(XElementExtensions.NAME));
            if (!string.IsNullOrEmpty(invoiceTo)) return $"with bill to contact '{invoiceTo}'";

            string shipTo = salesOrderImportItem.Xml.Element("SHIPTO")?.GetString(nameof(XElementExtensions.NAME));
            if (!string.IsNullOrEmpty(shipTo)) return $"with ship to contact '{shipTo}'";

            // This is reached only when all five XML identifiers are null or empty, so the label
            // always has a value.
            return $"at position {salesOrderImportItem.Index}";
        }

        /// <summary>
        /// Steps run in a fixed order: header fields first, then header custom fields, then lines.
        /// Every entry becomes a new line, even one that has a LINE_NO.
        /// </summary>
        public static OrderEntryTransactionCreate GenerateCreateFunction(XElement salesOrderXml)
        {
            OrderEntryTransactionCreate createFunction = new();

            GenerateSalesOrderFunction(createFunction, salesOrderXml);
            AddCustomFieldsToSalesOrderFunction(createFunction, salesOrderXml);

            // The XPath is relative to the order element and is case-sensitive. Lines are added in
            // document order.
            foreach (XElement salesOrderItemXml in salesOrderXml.XPathSelectElements("SODOCUMENTENTRIES/sodocumententry")?.ToList())
            {
                if (salesOrderItemXml == null) continue;

                OrderEntryTransactionLineCreate detailFunction = GenerateSalesOrderItemFunction<OrderEntryTransactionLineCreate>(salesOrderItemXml);
                createFunction.Lines.Add(detailFunction);
            }

            return createFunction;
        }

        /// <summary>
        /// DOCID becomes TransactionId, which selects the transaction to update. After that, header
        /// mapping and custom fields follow the same steps as creation.
        /// </summary>
        public static OrderEntryTransactionUpdate GenerateUpdateFunction(XElement salesOrderXml)
        {
            OrderEntryTransactionUpdate updateFunction = new()
            {
                TransactionId = salesOrderXml.GetString(nameof(XElementExtensions.DOCID))
            };

            GenerateSalesOrderFunction(updateFunction, salesOrderXml);
            AddCustomFieldsToSalesOrderFunction(updateFunction, salesOrderXml);

            foreach (XElement salesOrderItemXml in salesOrderXml.XPathSelectElements("SODOCUMENTENTRIES/sodocumententry")?.ToList())
            {
                if (salesOrderItemXml == null) continue;

                // LINE_NO decides what happens to an entry. With a number, the entry updates that
                // existing line. Without one, it is added as a new line in the same update
                // request.
                int? lineNo = salesOrderItemXml.GetInt(nameof(XElementExtensions.LINE_NO)) ?? null;

                if (lineNo != null)
                {
                    OrderEntryTransactionLineUpdate detailFunction = GenerateSalesOrderItemFunction<OrderEntryTransactionLineUpdate>(salesOrderItemXml);
                    // LineNo is set after construction because the generic mapper only knows
                    // members of the shared base line type.
                    detailFunction.LineNo = lineNo.Value;

                    updateFunction.Lines.Add(detailFunction);
                }
                else
                {
                    OrderEntryTransactionLineCreate detailFunction = GenerateSalesOrderItemFunction<OrderEntryTransactionLineCreate>(salesOrderItemXml);
                    updateFunction.Lines.Add(detailFunction);
                }
            }

            return updateFunction;
        }

        /// <summary>
        /// Copies header values onto a create or update function through their common base type.
        /// BILLTO, SHIPTO and TERM are container elements whose NAME child is read, and a missing
        /// container gives null through the null-conditional.
        /// </summary>
        private static void GenerateSalesOrderFunction(AbstractOrderEntryTransaction salesOrderFunction, XElement salesOrderXml)
        {
            salesOrderFunction.AttachmentsId = salesOrderXml.GetString(nameof(XElementExtensions.SUPDOCID));
            salesOrderFunction.BaseCurrency = salesOrderXml.GetString(nameof(XElementExtensions.BASECURR));
            salesOrderFunction.BillToContactName = salesOrderXml.Element("BILLTO")?.GetString(nameof(XElementExtensions.NAME));
            salesOrderFunction.CustomerId = salesOrderXml.GetString(nameof(XElementExtensions.CUSTVENDID));
            salesOrderFunction.CreatedFrom = salesOrderXml.GetString(nameof(XElementExtensions.CREATEDFROM));
            salesOrderFunction.DocumentNumber = salesOrderXml.GetString(nameof(XElementExtensions.DOCNO));
            salesOrderFunction.DueDate = salesOrderXml.GetDateTime(nameof(XElementExtensions.WHENDUE));
            salesOrderFunction.ExchangeRateDate = salesOrderXml.GetDateTime(nameof(XElementExtensions.EXCHRATEDATE));
            salesOrderFunction.ExchangeRateType = salesOrderXml.GetString(nameof(XElementExtensions.EXCHRATETYPE));
            salesOrderFunction.ExchangeRateValue = salesOrderXml.GetDecimal(nameof(XElementExtensions.EXCHRATE));
            salesOrderFunction.GlPostingDate = salesOrderXml.GetDateTime(nameof(XElementExtensions.WHENPOSTED));
            salesOrderFunction.Message = salesOrderXml.GetString(nameof(XElementExtensions.MESSAGE));
            salesOrderFunction.OriginalDocumentDate = salesOrderXml.GetDateTime(nameof(XElementExtensions.ORIGDOCDATE));
            salesOrderFunction.PaymentTerm = salesOrderXml.Element("TERM")?.GetString(nameof(XElementExtensions.NAME));
            salesOrderFunction.ProjectId = salesOrderXml.GetString(nameof(XElementExtensions.PROJECTID));
            salesOrderFunction.ReferenceNumber = salesOrderXml.GetString(nameof(XElementExtensions.PONUMBER));
            salesOrderFunction.ShippingMethod = salesOrderXml.GetString(nameof(XElementExtensions.SHIPPINGMETHOD));
            salesOrderFunction.ShipToContactName = salesOrderXml.Element("SHIPTO")?.GetString(nameof(XElementExtensions.NAME));
            salesOrderFunction.State = salesOrderXml.GetString(nameof(XElementExtensions.STATE));
            salesOrderFunction.TransactionCurrency = salesOrderXml.GetString(nameof(XElementExtensions.CURRENCY));
            salesOrderFunction.TransactionDate = salesOrderXml.GetDateTime(nameof(XElementExtensions.WHENCREATED));
            salesOrderFunction.TransactionDefinition = salesOrderXml.GetString(nameof(XElementExtensions.DOCPARID));
        }

        /// <summary>
        /// CheckCustomFieldsExist returns a flag and a list of elements. Each element's XName
        /// string becomes the key: just the local name with no namespace, or {namespace}local with
        /// one. The element's text becomes the value.
        /// </summary>
        private static void AddCustomFieldsToSalesOrderFunction(AbstractOrderEntryTransaction salesOrderFunction, XElement salesOrderXml)
        {
            var (exists, customFields) = QuaberiaSageIntacctHelper.CheckCustomFieldsExist(salesOrderXml);
            if (exists)
            {
                for (int i = 0; i < customFields.Count; i++)
                {
                    XElement cf = customFields[i];
                    salesOrderFunction.CustomFields.Add($"{cf.Name}", cf.Value);
                }
            }
        }

        /// <summary>
        /// The constraints let creation and update share one field mapping: the base type exposes
        /// the shared properties, and new() lets the method construct either concrete line type.
        /// </summary>
        private static TSalesOrderItemFunction GenerateSalesOrderItemFunction<TSalesOrderItemFunction>(XElement salesOrderItemXml) where TSalesOrderItemFunction : AbstractOrderEntryTransactionLine, new()
        {
            TSalesOrderItemFunction salesOrderItemFunction = new()
            {
                BillingTemplate = salesOrderItemXml.GetString(nameof(XElementExtensions.BILLINGTEMPLATE)),
                BundleNumber = salesOrderItemXml.GetString(nameof(XElementExtensions.BUNDLENUMBER)),
                ClassId = salesOrderItemXml.GetString(nameof(XElementExtensions.CLASSID)),
                ContractId = salesOrderItemXml.GetString(nameof(XElementExtensions.CONTRACTID)),
                CustomerId = salesOrderItemXml.GetString(nameof(XElementExtensions.CUSTOMERID)),
                DepartmentId = salesOrderItemXml.GetString(nameof(XElementExtensions.DEPARTMENTID)),
                DiscountPercent = salesOrderItemXml.GetDecimal(nameof(XElementExtensions.DISCOUNTPERCENT)),
                DiscountSurchargeMemo = salesOrderItemXml.GetString(nameof(XElementExtensions.DISCOUNT_MEMO)),
                DropShip = salesOrderItemXml.GetBool(nameof(XElementExtensions.DROPSHIP)),
                EmployeeId = salesOrderItemXml.GetString(nameof(XElementExtensions.EMPLOYEEID)),
                ItemDescription = salesOrderItemXml.GetString(nameof(XElementExtensions.ITEMDESC)),
                ItemId = salesOrderItemXml.GetString(nameof(XElementExtensions.ITEMID)),
                LineShipToContactName = salesOrderItemXml.Element("SHIPTO")?.GetString(nameof(XElementExtensions.NAME)),
                LineLevelSimpleTaxType = salesOrderItemXml.GetString(nameof(XElementExtensions.LINELEVELSIMPLETAXTYPE)),
                LocationId = salesOrderItemXml.GetString(nameof(XElementExtensions.LOCATIONID)),
                Memo = salesOrderItemXml.GetString(nameof(XElementExtensions.MEMO)),
                Price = salesOrderItemXml.GetDecimal(nameof(XElementExtensions.PRICE)),
                ProjectId = salesOrderItemXml.GetString(nameof(XElementExtensions.PROJECTID)),
                Quantity = salesOrderItemXml.GetDecimal(nameof(XElementExtensions.QUANTITY)),
                RenewalMacro = salesOrderItemXml.GetString(nameof(XElementExtensions.RENEWALMACRO)),
                RevRecEndDate = salesOrderItemXml.GetDateTime(nameof(XElementExtensions.REVRECENDDATE)),
                RevRecStartDate = salesOrderItemXml.GetDateTime(nameof(XElementExtensions.REVRECSTARTDATE)),
                RevRecTemplate = salesOrderItemXml.GetString(nameof(XElementExtensions.REVRECTEMPLATE)),
                TaskNumber = salesOrderItemXml.GetString(nameof(XElementExtensions.TASKID)),
                Taxable = salesOrderItemXml.GetBool(nameof(XElementExtensions.TAXABLE)),
                Unit = salesOrderItemXml.GetString(nameof(XElementExtensions.UNIT)),
                VendorId = salesOrderItemXml.GetString(nameof(XElementExtensions.VENDORID)),
                WarehouseId = salesOrderItemXml.GetString(nameof(XElementExtensions.WAREHOUSEID))
            };

            // Custom fields are added after the typed properties, so every line of either kind
            // carries them.
            AddCustomFieldsToSalesOrderItemFunction(salesOrderItemFunction, salesOrderItemXml);

            return salesOrderItemFunction;
        }

        /// <summary>
        /// Works the same way as the header version but on a line. Its parameter is named
        /// salesOrderFunction, yet it receives the line object.
        /// </summary>
        private static void AddCustomFieldsToSalesOrderItemFunction(AbstractOrderEntryTransactionLine salesOrderFunction, XElement salesOrderItemXml)
        {
            var (exists, customFields) = QuaberiaSageIntacctHelper.CheckCustomFieldsExist(salesOrderItemXml);
            if (exists)
            {
                for (int i = 0; i < customFields.Count; i++)
                {
                    XElement cf = customFields[i];
                    salesOrderFunction.CustomFields.Add($"{cf.Name}", cf.Value);
                }
            }
        }

        /// <summary>
        /// Collects errors without stopping, and reports success only when none were found. Each
        /// error carries the item's ShouldBreakOnFailure flag so the caller can decide whether to
        /// stop the import.
        /// </summary>
        public static (bool success, List<QuaberiaSageIntacctImportItemError> errors) PreValidate(ref QuaberiaSageIntacctImportItem salesOrderImportItem)
        {
            List<QuaberiaSageIntacctImportItemError> errors = new();

            salesOrderImportItem.Xml.CheckElement(nameof(XElementExtensions.DOCPARID), "Sales Order", false);

            // Both dates are nullable. The order check below runs only when both WHENDUE and
            // WHENCREATED parse to a value, so a missing date raises no error here.
            DateTime? whenDue = salesOrderImportItem.Xml.GetDateTime(nameof(XElementExtensions.WHENDUE));
            DateTime? whenCreated = salesOrderImportItem.Xml.GetDateTime(nameof(XElementExtensions.WHENCREATED));

            // Comparing Ticks fails a due date that is even one tick earlier than the creation
            // date, while equal values pass. For example, a due date one day before creation adds
            // one error.
            if (whenDue != null && whenCreated != null)
                if (whenDue.Value.Ticks < whenCreated.Value.Ticks)
                    errors.Add(new QuaberiaSageIntacctImportItemError($"The ship date ('{whenDue}') cannot precede the document date ('{nameof(XElementExtensions.WHENCREATED)}'). Please ensure the ship date is equal to or later than the document date.", salesOrderImportItem.ShouldBreakOnFailure));

            // The boolean is derived from the list, so success and an empty error list always
            // agree.
            return (errors.Count == 0, errors);
        }
    }
}
