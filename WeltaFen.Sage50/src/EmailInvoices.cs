/*
 * Emails Sage invoices. It selects invoices not yet printed, each joined to its customer's sales
 * ledger account and optionally limited to those created on or after DateFrom. It then gives the
 * inherited EmailReports run the criteria for each invoice, a PDF file name and a way to set
 * flags. The overrides read each row from an XML node through its INVOICE_NUMBER and ACCOUNT_REF
 * attributes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using WeltaFen.Sage50;
using Quaberia.Core.Attributes;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.Progress;
using Quaberia.Database.SqlBuilder;
using Quaberia.Database.SqlBuilder.Converters;
using Quaberia.Database.SqlBuilder.Enums;
using Quaberia.Database.SqlBuilder.Objects;

namespace WeltaFen.Sage50
{
    [Serializable]
    [TaskAttribute("Email Invoices", "Workflow")]
    [HelpLink("sage-50-uk/email-invoices.html")]
    public class EmailInvoices : EmailReportsBaseTask
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public EmailInvoices()
        {
            Name = "Email Invoices";
            // DateFrom starts as a static value, and if it is left empty or cannot be parsed,
            // GetQuery adds no date filter.
            DateFrom = new QuaberiaObject(QuaberiaObjectType.StaticValue);
        }

        #endregion Constructors

        #region Public Properties

        [Category("Report Settings")]
        [DisplayName("Include Invoices From")]
        [Description("Only Invoices created in Sage after this date that aren't marked as Emailed will be sent.  Use the format 'yyyy-MM-dd HH:mm:ss'")]
        public QuaberiaObject DateFrom { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        [Browsable(false)]
        public override string ReportTypeName { get { return "invoice"; } }
        #endregion Public Properties

        #region Overrides

        /// <summary>
        /// Errors thrown from the run are logged and turned into ResultCode.Fail rather than
        /// propagated; progress is completed either way.
        /// </summary>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);

            try
            {
                // LastResult holds whatever EmailReports returns, and the catch below replaces it
                // with Fail.
                LastResult = EmailReports(progress);
            }
            catch (Exception ex)
            {
                log.Error(ex);
                LastResult = ResultCode.Fail;
            }

            // The catch swallows the exception, so both paths reach this line and progress is
            // always completed.
            progress.Complete();
            return new QuaberiaObject();
        }

        protected override SelectQuery GetQuery()
        {
            string fromDate = (string)DateFrom;

            SelectQuery query = new SelectQuery();
            query.Columns.Add("INVOICE.INVOICE_NUMBER");
            query.Columns.Add("SALES_LEDGER.ACCOUNT_REF");
            query.Columns.Add("SALES_LEDGER.NAME");
            query.Columns.Add("SALES_LEDGER.E_MAIL");
            query.Tables.Add("SALES_LEDGER");
            query.Tables.Add("INVOICE");
            // Both conditions sit in one clause at index 0: one joins the two tables on account
            // reference and the other keeps rows whose PRINTED_CODE is 0. The date condition below
            // is appended to this same clause.
            query.WhereClause.Add(new WhereClause()
            {
                Where = new List<Where>
                {
                    new Where() { FieldName="SALES_LEDGER.ACCOUNT_REF", Comparison=ComparisonEnum.Equals, LiteralValue=true, Value="INVOICE.ACCOUNT_REF"},
                    new Where() { FieldName="INVOICE.PRINTED_CODE", Comparison=ComparisonEnum.Equals, LiteralValue=true, Value="0" }
                }
            });

            DateTime dtFrom;
            // TryParse uses the current culture, so a value in the yyyy-MM-dd HH:mm:ss form
            // parses. It is rewritten with slashes in the date part and wrapped in single quotes
            // before it goes into the query.
            if (!String.IsNullOrEmpty(fromDate) && DateTime.TryParse(fromDate, out dtFrom))
                query.WhereClause[0].Where.Add(new Where() { FieldName = "INVOICE.RECORD_CREATE_DATE", Comparison = ComparisonEnum.GreaterOrEquals, LiteralValue = true, Value = "'" + dtFrom.ToString("yyyy/MM/dd HH:mm:ss") + "'" });

            return query;
        }

        protected override List<Variable> GetReportCriteria(XmlNode node)
        {
            // Each report is limited to the single invoice number taken from its row.
            return new List<Variable>
            {
                new Variable("INVOICE_NUMBER", node.Attributes["INVOICE_NUMBER"].Value, false)
            };
        }

        protected override string GetReportFilename(XmlNode node)
        {
            string accRef = node.Attributes["ACCOUNT_REF"].Value;
            string invoiceNumber = node.Attributes["INVOICE_NUMBER"].Value;
            // For example, account ref ABC01 with invoice number 42 gives ABC01_INV42.pdf.
            return String.Format("{0}_INV{1}.pdf", accRef, invoiceNumber);
        }

        protected override void SetFlags(XmlNode node, bool printed, bool emailed)
        {
            // In TestMode nothing is written. Otherwise one UpdateInvoice instance is reused, and
            // only Field changes between runs, so each requested field on the invoice is set to 1.
            if (!TestMode && (printed | emailed))
            {
                UpdateInvoice task = new UpdateInvoice() { Parent = Parent, ConnectionPointer = ConnectionPointer, KeyValue = node.Attributes["INVOICE_NUMBER"].Value, UpdateValue = "1" };
                if (printed)
                {
                    task.Field = "PRINTED_CODE";
                    task.Run(new NullProgress(), Parent.Log);
                }

                if (emailed)
                {
                    task.Field = "EMAILED";
                    task.Run(new NullProgress(), Parent.Log);
                }
            }
        }
        #endregion Overrides
    }
}
