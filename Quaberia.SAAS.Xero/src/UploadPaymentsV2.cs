/*
 * Uploads payments through the plain upload base class, without the contact handling the
 * business-document uploads use. The batch goes to Xero through Payments.Create, and no
 * post-upload step runs on the result. GetFriendlyRecordId builds a message label from the
 * payment's own reference or from the invoice or credit note it applies to.
 */
using System;
using System.Collections.Generic;
using Xero.Api.Core.Model.Types;
using Quaberia.Core.Attributes;
using Quaberia.SAAS.Xero.Objects;

namespace Quaberia.SAAS.Xero
{
    /// <summary>
    /// Uploads list of payments into Xero.
    /// </summary>
    [Serializable]
    [Task("Insert Payments", "Workflow")]
    [HelpLink("xero/import-payments.html")]
    public class UploadPaymentsV2 : BaseXeroUpload<XeroPayment, global::Xero.Api.Core.Model.Payment>
    {
        /// <inheritdoc />
        public UploadPaymentsV2()
            : base("payments")
        {
            Name = "Insert Payments";
            this.PreventReprocessing = true;
        }

        /// <inheritdoc />
        protected override IEnumerable<global::Xero.Api.Core.Model.Payment> UploadRecords(IEnumerable<global::Xero.Api.Core.Model.Payment> payments)
        {
            XeroApi.Payments.SummarizeErrors(false);
            // Unlike the document uploads, this uses Create rather than Update and returns the
            // Xero response directly.
            return XeroApi.Payments.Create(payments);
        }

        /// <inheritdoc />
        protected override string GetFriendlyRecordId(XeroPayment payment)
        {
            string idFieldType = string.Empty;
            string idFieldValue = string.Empty;

            // Reference wins. Otherwise the invoice is checked before the credit note, so a
            // payment that carries both is labelled by its invoice.
            if (!string.IsNullOrEmpty(payment.Reference))
            {
                idFieldType = "reference";
                idFieldValue = payment.Reference;
            }
            else if (payment.Invoice != null)
            {
                idFieldType = !string.IsNullOrEmpty(payment.Invoice.Number) ? "for invoice number" : "for invoice ID";
                // The ID is used only when the invoice number is empty. For example, this gives
                // "payment for invoice ID" followed by the ID text.
                idFieldValue = !string.IsNullOrEmpty(payment.Invoice.Number) ? payment.Invoice.Number : payment.Invoice.Id.ToString();
            }
            else if (payment.CreditNote != null)
            {
                idFieldType = !string.IsNullOrEmpty(payment.CreditNote.Number) ? "for credit note number" : "for credit note ID";
                idFieldValue = !string.IsNullOrEmpty(payment.CreditNote.Number) ? payment.CreditNote.Number : payment.CreditNote.Id.ToString();
            }

            // An empty idFieldType means no reference, invoice or credit note was present, so the
            // label is just "payment".
            if (!string.IsNullOrEmpty(idFieldType))
            {
                return string.Format("payment {0} {1}", idFieldType, idFieldValue);
            }

            return "payment";
        }
    }
}
