/*
 * Turns an accounts-receivable invoice held as an XElement into the Intacct SDK's InvoiceCreate or
 * InvoiceUpdate request objects. Each header field is read from a child element by name through
 * the typed Get extension methods, and custom fields are copied into the request's CustomFields.
 * Each ARINVOICEITEMS/arinvoiceitem child becomes a line through GenerateInvoiceLineQuery. A line
 * carrying LINE_NO is built as an InvoiceLineUpdate with that number, and one without it as an
 * InvoiceLineCreate. The methods keep no state, so they can be called in any order.
 */
using Intacct.SDK.Functions.AccountsReceivable;
using System;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using Quaberia.ERP.SageIntacct.Extensions;

namespace Quaberia.ERP.SageIntacct.Helpers
{
    public static class InvoiceHelper
    {
        /// <summary>
        /// Builds a create request from the same header elements that GenerateUpdateQuery reads.
        /// The two methods differ only in the request type and in how header custom fields are
        /// found.
        /// </summary>
        public static InvoiceCreate GenerateCreateQuery(XElement invoiceXml)
        {
            // Element names such as WHENDUE, WHENPOSTED and RECORDID map to DueDate,
            // TransactionDate and InvoiceNumber. Any field added here needs the matching line in
            // GenerateUpdateQuery, whose initializer lists the same elements.
            var arInvoice = new InvoiceCreate
            {
                Action = invoiceXml.GetString("ACTION"),
                AttachmentsId = invoiceXml.GetString("ATTACHMENTSID"),
                BaseCurrency = invoiceXml.GetString("BASECURR"),
                BillToContactName = invoiceXml.GetString("BILLTOCONTACTNAME"),
                CustomerId = invoiceXml.GetString("CUSTOMERID"),
                Description = invoiceXml.GetString("DESCRIPTION"),
                DoNotPostToGl = invoiceXml.GetBool("DONOTPOSTTOGL"),
                DueDate = invoiceXml.GetDateTime("WHENDUE"),
                ExchangeRateDate = invoiceXml.GetDateTime("EXCH_RATE_DATE"),
                ExchangeRateType = invoiceXml.GetString("EXCH_RATE_TYPE_ID"),
                ExchangeRateValue = invoiceXml.GetDecimal("EXCHANGE_RATE"),
                ExternalId = invoiceXml.GetString("EXTERNALID"),
                GlPostingDate = invoiceXml.GetDateTime("GLPOSTINGDATE"),
                InvoiceNumber = invoiceXml.GetString("RECORDID"),
                OnHold = invoiceXml.GetBool("ONHOLD"),
                PaymentTerm = invoiceXml.GetString("TERMNAME"),
                RecordNo = invoiceXml.GetInt("RECORDNO"),
                ReferenceNumber = invoiceXml.GetString("DOCNUMBER"),
                ShipToContactName = invoiceXml.GetString("SHIPTOCONTACTNAME"),
                SummaryRecordNo = invoiceXml.GetInt("SUMMARYRECORDNO"),
                TaxSolutionId = invoiceXml.GetString("TAXSOLUTIONID"),
                TransactionCurrency = invoiceXml.GetString("CURRENCY"),
                TransactionDate = invoiceXml.GetDateTime("WHENPOSTED"),
            };
            // Custom fields come from the shared helper, which returns a flag and a list. The list
            // is read only when the flag is set.
            var customFields = QuaberiaSageIntacctHelper.CheckCustomFieldsExist(invoiceXml);

            if (customFields.Item1)
                for (var indexCF = 0; indexCF < customFields.Item2.Count; indexCF++) 
                { 
                    var customField = customFields.Item2[indexCF];
                    // Interpolating the name turns the XName into a string. A field in an XML
                    // namespace would therefore be keyed as "{namespace}local" rather than by its
                    // local name alone.
                    arInvoice.CustomFields.Add($"{customField.Name}", customField.Value);
                }

            // The path is relative to the invoice element and, as XPath, case sensitive. Lines
            // must sit as lowercase arinvoiceitem children of an uppercase ARINVOICEITEMS element,
            // otherwise no lines are added.
            var arInvoiceLines = invoiceXml.XPathSelectElements("ARINVOICEITEMS/arinvoiceitem");
            if (arInvoiceLines != null && arInvoiceLines.Any())
            {
                foreach (var arInvoiceLine in arInvoiceLines)
                {
                    var lineNo = arInvoiceLine.GetInt("LINE_NO");
                    if (lineNo.HasValue)
                    {
                        var invoiceLineQuery = GenerateInvoiceLineQuery<InvoiceLineUpdate>(arInvoiceLine);
                        // LineNo is set here after the shared mapping because
                        // GenerateInvoiceLineQuery does not read LINE_NO.
                        invoiceLineQuery.LineNo = lineNo.Value;
                        arInvoice.Lines.Add(invoiceLineQuery);
                    }
                    else
                        arInvoice.Lines.Add(GenerateInvoiceLineQuery<InvoiceLineCreate>(arInvoiceLine));
                }
            }

            return arInvoice;
        }

        /// <summary>
        /// Fills any line type derived from AbstractInvoiceLine that has a parameterless
        /// constructor, so create and update lines share one field mapping. Callers set any
        /// type-specific field afterwards.
        /// </summary>
        public static TInvoiceLineQuery GenerateInvoiceLineQuery<TInvoiceLineQuery>(XElement arInvoiceLine)
                    where TInvoiceLineQuery : AbstractInvoiceLine, new()

        {
            var arInvoiceLineQuery = new TInvoiceLineQuery
            {
                AccountLabel = arInvoiceLine.GetString("ACCOUNTLABEL"),
                GlAccountNumber = arInvoiceLine.GetString("ACCOUNTNO"),
                AllocationId = arInvoiceLine.GetString("ALLOCATIONID"),
                ClassId = arInvoiceLine.GetString("CLASSID"),
                ContractId = arInvoiceLine.GetString("CONTRACTID"),
                CustomerId = arInvoiceLine.GetString("CUSTOMERID"),
                DeferredRevGlAccountNo = arInvoiceLine.GetString("DEFERREDREVACCTNO"),
                DepartmentId = arInvoiceLine.GetString("DEPARTMENTID"),
                EmployeeId = arInvoiceLine.GetString("EMPLOYEEID"),
                ItemId = arInvoiceLine.GetString("ITEMID"),
                LocationId = arInvoiceLine.GetString("LOCATIONID"),
                Memo = arInvoiceLine.GetString("MEMO"),
                OffsetGlAccountNumber = arInvoiceLine.GetString("OFFSETGLACCOUNTNO"),
                ProjectId = arInvoiceLine.GetString("PROJECTID"),
                RevRecEndDate = arInvoiceLine.GetDateTime("REVRECENDDATE"),
                RevRecStartDate = arInvoiceLine.GetDateTime("REVRECSTARTDATE"),
                RevRecTemplateId = arInvoiceLine.GetString("REVRECTEMPLATE"),
                TransactionAmount = arInvoiceLine.GetDecimal("AMOUNT"),
                TotalDue = arInvoiceLine.GetDecimal("TOTALDUE"),
                VendorId = arInvoiceLine.GetString("VENDORID"),
                WarehouseId = arInvoiceLine.GetString("WAREHOUSEID"),
            };

            // Custom fields on a line are its direct children marked ISCUSTOM="true". The
            // attribute value must be exactly the lowercase string true, so "True" or "1" is not
            // picked up.
            var customFields = arInvoiceLine.XPathSelectElements("*[@ISCUSTOM='true']");
            if (customFields != null && customFields.Any())
                foreach (var customField in customFields)
                    arInvoiceLineQuery.CustomFields.Add($"{customField.Name}", customField?.Value);

            return arInvoiceLineQuery;
        }

        /// <summary>
        /// Builds an update request and mirrors GenerateCreateQuery, including turning lines with
        /// LINE_NO into line updates and the rest into new lines.
        /// </summary>
        public static InvoiceUpdate GenerateUpdateQuery(XElement invoice)
        {
            var arInvoice = new InvoiceUpdate
            {
                Action = invoice.GetString("ACTION"),
                AttachmentsId = invoice.GetString("ATTACHMENTSID"),
                BaseCurrency = invoice.GetString("BASECURR"),
                BillToContactName = invoice.GetString("BILLTOCONTACTNAME"),
                CustomerId = invoice.GetString("CUSTOMERID"),
                Description = invoice.GetString("DESCRIPTION"),
                DoNotPostToGl = invoice.GetBool("DONOTPOSTTOGL"),
                DueDate = invoice.GetDateTime("WHENDUE"),
                ExchangeRateDate = invoice.GetDateTime("EXCH_RATE_DATE"),
                ExchangeRateType = invoice.GetString("EXCH_RATE_TYPE_ID"),
                ExchangeRateValue = invoice.GetDecimal("EXCHANGE_RATE"),
                ExternalId = invoice.GetString("EXTERNALID"),
                GlPostingDate = invoice.GetDateTime("GLPOSTINGDATE"),
                InvoiceNumber = invoice.GetString("RECORDID"),
                OnHold = invoice.GetBool("ONHOLD"),
                PaymentTerm = invoice.GetString("TERMNAME"),
                RecordNo = invoice.GetInt("RECORDNO"),
                ReferenceNumber = invoice.GetString("DOCNUMBER"),
                ShipToContactName = invoice.GetString("SHIPTOCONTACTNAME"),
                SummaryRecordNo = invoice.GetInt("SUMMARYRECORDNO"),
                TaxSolutionId = invoice.GetString("TAXSOLUTIONID"),
                TransactionCurrency = invoice.GetString("CURRENCY"),
                TransactionDate = invoice.GetDateTime("WHENPOSTED"),
            };

            // Unlike GenerateCreateQuery, header custom fields are found here directly by the
            // ISCUSTOM="true" attribute on the invoice's own children, so deeper elements are not
            // considered.
            var customFields = invoice.XPathSelectElements("*[@ISCUSTOM='true']");
            if (customFields != null && customFields.Any())
                foreach (var customField in customFields)
                    arInvoice.CustomFields.Add($"{customField.Name}", customField?.Value);


            // Uses the same line split as GenerateCreateQuery: lines with LINE_NO update existing
            // lines, and the rest are added as new ones.
            var arInvoiceLines = invoice.XPathSelectElements("ARINVOICEITEMS/arinvoiceitem");
            if (arInvoiceLines != null && arInvoiceLines.Any())
            {
                foreach (var arInvoiceLine in arInvoiceLines)
                {
                    var lineNo = arInvoiceLine.GetInt("LINE_NO");
                    if (lineNo.HasValue)
                    {
                        var invoiceLineQuery = GenerateInvoiceLineQuery<InvoiceLineUpdate>(arInvoiceLine);
                        invoiceLineQuery.LineNo = lineNo.Value;
                        arInvoice.Lines.Add(invoiceLineQuery);
                    }
                    else
                        arInvoice.Lines.Add(GenerateInvoiceLineQuery<InvoiceLineCreate>(arInvoiceLine));
                }
            }

            // Nothing is sent here; the request is only built and returned.
            return arInvoice;
        }
    }
}
