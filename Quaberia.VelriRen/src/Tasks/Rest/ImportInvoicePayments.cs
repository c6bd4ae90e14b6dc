/*
 * Upserts invoice payments, each tied to an invoice found by id or by invoice number. GetParentId
 * resolves the invoice and, for operations other than update, lowers the payment amount to the
 * invoice total. Matching searches the payments under that invoice, and the ProcessSearchResult
 * override takes the first payment-type entry, either adding its amount to the input amount on
 * update or copying its fields on remove.
 */
#region

using System.Collections.Generic;
using System.Linq;
using Quaberia.VelriRen.Objects.Rest;
using Quaberia.VelriRen.RestApiClient;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Exceptions;

#endregion

namespace Quaberia.VelriRen.Tasks.Rest
{
    /// <summary>
    /// This task is used to upsert invoice pamyents in VelriRen
    /// </summary>
    [System.Serializable]
    [Task("Import Invoice Payments", "Workflow")]
    [HelpLink("velriren/import-invoice-payments.html")]
    public class ImportInvoicePayments : BaseVelriRenRestUpsert<InvoicePayment>
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="ImportInvoicePayments"/> class.
        /// </summary>
        public ImportInvoicePayments()
        {
            Name = "Import Invoice Payments";
        }

        protected override bool MatchRecord(InvoicePayment record)
        {
            if (BaseMatchRecord(record))
            {
                return true;
            }
            if (record.invoice != null)
            {
                if (record.invoice.id.HasValue)
                {
                    // No conditions are given, so every payment under the invoice comes back and
                    // the override below decides the match; with no invoice id, the record does
                    // not match.
                    return SearchRecords(record, record.invoice.id.Value, new RequestParameters());
                }
            }
            return false;
        }

        /// <summary>
        /// Only InvoicePayment results are handled here, and lookupType and errorOnMultipleMatches
        /// are ignored for them, so several payments on one invoice never raise an error.
        /// </summary>
        protected override bool ProcessSearchResult<TRecord>(TRecord record, GetResponse<List<TRecord>> result, LookupTypeEnum lookupType = LookupTypeEnum.One, bool errorOnMultipleMatches = true)
        {
            if (record is InvoicePayment)
            {
                return ProcessInvoicePaymentSearchResults(record as InvoicePayment, result as GetResponse<List<InvoicePayment>>);
            }
            else
            {
                return base.ProcessSearchResult(record, result, lookupType, errorOnMultipleMatches);
            }
        }

        private bool ProcessInvoicePaymentSearchResults(InvoicePayment record, GetResponse<List<InvoicePayment>> result)
        {
            InvoicePayment match = null;
            // Only records of type payment can match; any other type leaves match null and returns
            // false.
            if(record.type == InvoicePaymentTypeEnum.payment)
            {
                match = result.Data.FirstOrDefault(t => t.type == InvoicePaymentTypeEnum.payment);
            }
            if (match != null)
            {
                record.id = match.id;
                if (record.operation == OperationEnum.update)
                {
                    // Update adds the stored amount to the input amount; for example, input 50
                    // against a stored 100 sends 150.
                    record.amount += match.amount;
                }
                else if (record.operation == OperationEnum.remove)
                {
                    // Remove copies the stored amount, applier, externalId and date onto the
                    // record, so the input need not carry them.
                    record.amount = match.amount;
                    record.appliedBy = match.appliedBy;
                    record.externalId = match.externalId;
                    record.paymentDate = match.paymentDate;
                }
                _lastSearchResult = match;
            }
            return match != null;
        }

        /// <summary>
        /// An invoice with no id but an identifier is resolved through an invoiceNumber search; a
        /// missing invoice, or one with neither id nor identifier, throws.
        /// </summary>
        protected override int? GetParentId(InvoicePayment record)
        {
            if (record.invoice != null)
            {
                if (record.invoice.id == null && !string.IsNullOrEmpty(record.invoice.identifier))
                {
                    var invoice = new Invoice();
                    if (SearchRecords(invoice, new RequestParameters()
                    {
                        Conditions = new List<Condition>()
                        {
                            new Condition()
                            {
                                Field = "invoiceNumber",
                                Comparison = ComparisonEnum.Equals,
                                Value = FormatValue("invoiceNumber", ValueTypeEnum.String, record.invoice.identifier)
                            }
                        }
                    }, errorOnMultipleMatches: true))
                    {
                        // Relies on the search having filled invoice.id when a single invoice
                        // matched.
                        record.invoice.id = invoice.id;
                    }
                    else
                    {
                        throw new QuaberiaException($"Couldn't find an invoice on VelriRen with identifier (invoiceNumber) of {record.invoice.identifier}.");
                    }
                }

                if (record.invoice.id == null)
                {
                    throw new QuaberiaException($"An invoice must have an id or an identifier (invoiceNumber) to find an invoice to associate the payment with.");
                }
                // For every operation but update, the invoice is read by id and the amount is
                // capped at its total; for example, 120 against a total of 100 becomes 100. A null
                // total makes the comparison false and leaves the amount unchanged.
                if (record.operation != OperationEnum.update)
                {
                    var invoices = Client.Get<Invoice>(new RequestParameters()
                    {
                        Conditions = new List<Condition>()
                        {
                            new Condition()
                            {
                                Field = "id",
                                Comparison = ComparisonEnum.Equals,
                                Value = string.Format("{0}", record.invoice.id.Value)
                            }
                        }
                    });
                    if (invoices != null && invoices.Data?.Count > 0)
                    {
                        if (System.Convert.ToDecimal(record.amount) > invoices?.Data[0].total)
                        {
                            record.amount = System.Convert.ToDouble(invoices?.Data[0].total);
                        }
                    }
                }
            }
            else
            {
                throw new QuaberiaException("An invoice must be provided for the payment to be associated with.");
            }
            return record?.invoice?.id;
        }

        /// <summary>
        /// Uses the invoice id when present, then the invoice identifier, then the base
        /// description.
        /// </summary>
        protected override string GetFriendlyIdentifierFromRecord(InvoicePayment record)
        {
            if (record.invoice != null)
            {
                if (record.invoice.id != null)
                {
                    return $"payment for invoice with ID '{record.invoice.id}'";
                }
            }
            if (record.invoice != null && !string.IsNullOrEmpty(record.invoice.identifier))
            {
                return $"payment for invoice with identifier '{record.invoice.identifier}'";
            }
            return base.GetFriendlyIdentifierFromRecord(record);
        }
    }
}
