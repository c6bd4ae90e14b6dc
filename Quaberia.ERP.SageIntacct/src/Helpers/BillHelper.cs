/*
 * Turns Sage Intacct accounts-payable bill XML into SDK request objects: a BillCreate for a new
 * bill or a BillUpdate for an existing one. Both builders copy top-level child values through the
 * typed Get extension methods. They then copy every direct child flagged ISCUSTOM='true' into
 * CustomFields. Finally they build one line object per APBILLITEMS/apbillitem element through the
 * shared generic line builder. The update builder decides per line whether that line edits an
 * existing one or adds a new one.
 */
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using Intacct.SDK.Functions.AccountsPayable;
using Quaberia.ERP.SageIntacct.Extensions;

namespace Quaberia.ERP.SageIntacct.Helpers
{
    public static class BillHelper
    {
        /// <summary>
        /// Maps a bill element to a create request; every line found is added as a BillLineCreate,
        /// and LINE_NO is never read here.
        /// </summary>
        public static BillCreate GenerateBillCreateQuery(XElement bill)
        {
            BillCreate billCreate = new BillCreate()
            {
                Action = bill.GetString("ACTION"),
                AttachmentsId = bill.GetString("ATTACHMENTSID"),
                BaseCurrency = bill.GetString("BASECURR"),
                BillNumber = bill.GetString("RECORDNO"),
                Description = bill.GetString("DESCRIPTION"),
                DoNotPostToGL = bill.GetBool("DoNotPostToGL"),
                DueDate = bill.GetDateTime("WHENDUE"),
                ExchangeRateDate = bill.GetDateTime("EXCH_RATE_DATE"),
                ExchangeRateType = bill.GetString("EXCH_RATE_TYPE_ID"),
                ExchangeRateValue = bill.GetDecimal("EXCHANGE_RATE"),
                ExternalId = bill.GetString("EXTERNALID"),
                GlPostingDate = bill.GetDateTime("GLPOSTINGDATE"),
                OnHold = bill.GetBool("ONHOLD"),
                PaymentTerm = bill.GetString("TERMNAME"),
                PayToContactName = bill.GetString("PAYTOCONTACTNAME"),
                ReferenceNumber = bill.GetString("DOCNUMBER"),
                ReturnToContactName = bill.GetString("RETURNTOCONTACTNAME"),
                SummaryRecordNo = bill.GetInt("SUMMARYRECORDNO"),
                TransactionCurrency = bill.GetString("CURRENCY"),
                TransactionDate = bill.GetDateTime("TRANSACTIONDATE"),
                VendorId = bill.GetString("VENDORID"),
            };
            // Only direct children carrying ISCUSTOM='true' are selected; each is stored under its
            // element name as a string, which includes the namespace in braces when the element
            // has one.
            var customFields = bill.XPathSelectElements("*[@ISCUSTOM='true']");
            if (customFields != null && customFields.Any())
            {
                foreach (XElement x in customFields)
                {
                    billCreate.CustomFields.Add($"{x.Name}", x?.Value);
                }
            }

            // A bill with no APBILLITEMS/apbillitem children yields a request with an empty Lines
            // collection.
            foreach (XElement apBillLine in bill.XPathSelectElements(@"APBILLITEMS/apbillitem"))
            {
                billCreate.Lines.Add(GenerateBillLineQuery<BillLineCreate>(apBillLine));
            }

            return billCreate;
        }

        /// <summary>
        /// Same mapping as the create builder with three differences: BillNumber comes from
        /// RECORDID, RecordNo is parsed from RECORDNO, and TransactionDate comes from WHENPOSTED
        /// rather than TRANSACTIONDATE.
        /// </summary>
        public static BillUpdate GenerateBillUpdateQuery(XElement bill)
        {
            BillUpdate billUpdate = new BillUpdate()
            {
                Action = bill.GetString("ACTION"),
                AttachmentsId = bill.GetString("ATTACHMENTSID"),
                BaseCurrency = bill.GetString("BASECURR"),
                BillNumber = bill.GetString("RECORDID"),
                Description = bill.GetString("DESCRIPTION"),
                DoNotPostToGL = bill.GetBool("DoNotPostToGL"),
                DueDate = bill.GetDateTime("WHENDUE"),
                ExchangeRateDate = bill.GetDateTime("EXCH_RATE_DATE"),
                ExchangeRateType = bill.GetString("EXCH_RATE_TYPE_ID"),
                ExchangeRateValue = bill.GetDecimal("EXCHANGE_RATE"),
                ExternalId = bill.GetString("EXTERNALID"),
                GlPostingDate = bill.GetDateTime("GLPOSTINGDATE"),
                OnHold = bill.GetBool("ONHOLD"),
                PaymentTerm = bill.GetString("TERMNAME"),
                PayToContactName = bill.GetString("PAYTOCONTACTNAME"),
                RecordNo = bill.GetInt("RECORDNO"),
                ReferenceNumber = bill.GetString("DOCNUMBER"),
                ReturnToContactName = bill.GetString("RETURNTOCONTACTNAME"),
                SummaryRecordNo = bill.GetInt("SUMMARYRECORDNO"),
                TransactionCurrency = bill.GetString("CURRENCY"),
                TransactionDate = bill.GetDateTime("WHENPOSTED"),
                VendorId = bill.GetString("VENDORID"),
            };
            var customFields = bill.XPathSelectElements("*[@ISCUSTOM='true']");
            if (customFields != null && customFields.Any())
            {
                foreach (XElement x in customFields)
                {
                    billUpdate.CustomFields.Add($"{x.Name}", x?.Value);
                }
            }

            // Lines are read from the same APBILLITEMS/apbillitem path as in the create builder,
            // so the same input shape serves both requests.
            var lines = bill.XPathSelectElements(@"APBILLITEMS/apbillitem");
            if (lines != null && lines.Any())
            {
                foreach (XElement apBillLine in lines)
                {
                    // LINE_NO decides the line's role. A line whose LINE_NO yields 3 becomes a
                    // BillLineUpdate with LineNo 3. A line for which GetInt yields null becomes a
                    // BillLineCreate, so one update can both edit and append lines.
                    int? lineNo = apBillLine.GetInt("LINE_NO");
                    if (lineNo != null)
                    {
                        BillLineUpdate line = GenerateBillLineQuery<BillLineUpdate>(apBillLine);
                        // LineNo is set here because the shared line builder fills only the fields
                        // common to both line types.
                        line.LineNo = (int)lineNo;
                        billUpdate.Lines.Add(line);
                    }
                    else
                        billUpdate.Lines.Add(GenerateBillLineQuery<BillLineCreate>(apBillLine));
                }
            }

            return billUpdate;
        }

        /// <summary>
        /// Fills the fields shared by create and update lines for any AbstractBillLine subtype that
        /// has a parameterless constructor. Type-specific fields such as LineNo are left for the
        /// caller to set.
        /// </summary>
        public static TBillLineQuery GenerateBillLineQuery<TBillLineQuery>(XElement apBillLine) where TBillLineQuery : AbstractBillLine, new()
        {
            TBillLineQuery line = new TBillLineQuery()
            {
                AccountLabel = apBillLine.GetString("ACCOUNTLABEL"),
                GlAccountNumber = apBillLine.GetString("ACCOUNTNO"),
                AllocationId = apBillLine.GetString("ALLOCATIONID"),
                Billable = apBillLine.GetBool("BILLABLE"),
                ClassId = apBillLine.GetString("CLASSID"),
                ContractId = apBillLine.GetString("CONTRACTID"),
                CustomerId = apBillLine.GetString("CUSTOMERID"),
                DepartmentId = apBillLine.GetString("DEPARTMENTID"),
                EmployeeId = apBillLine.GetString("EMPLOYEEID"),
                Form1099 = apBillLine.GetBool("FORM1099"),
                ItemId = apBillLine.GetString("ITEMID"),
                LocationId = apBillLine.GetString("LOCATIONID"),
                Memo = apBillLine.GetString("MEMO"),
                OffsetGlAccountNumber = apBillLine.GetString("OFFSETGLACCOUNTNO"),
                ProjectId = apBillLine.GetString("PROJECTID"),
                TaskId = apBillLine.GetString("TASKID"),
                TransactionAmount = apBillLine.GetDecimal("AMOUNT"),
                VendorId = apBillLine.GetString("VENDORID"),
                WarehouseId = apBillLine.GetString("WAREHOUSEID"),
            };

            return line;
        }
    }
}
