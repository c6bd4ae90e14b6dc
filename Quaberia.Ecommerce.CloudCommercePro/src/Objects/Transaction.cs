/*
 * Maps transaction records from the transaction service's TransactionWrapper into a local
 * Transaction, and back again. The local type adds slots for an internal ID, an external ID,
 * custom fields, faults and an error. A transaction holds up to five sales documents. The
 * constructor fills every slot with an empty object, the conversions copy a document across only
 * when its ID is positive, and the ShouldSerialize methods drop empty parts from XML output.
 * InternalId is composed from the IDs of the documents present, in a fixed order, and
 * TransactionList converts only from the service array to the local list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService;
using Quaberia.Ecommerce.CloudCommercePro.Helpers;
using Quaberia.Ecommerce.CloudCommercePro.Interfaces;
using TransactionType = Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.TransactionType;

namespace Quaberia.Ecommerce.CloudCommercePro.Objects {

    [System.Xml.Serialization.XmlType("TransactionWrappers")]
    public class TransactionList : List<Transaction> {
        /// <summary>
        /// A null or empty array yields an empty list. Each wrapper goes through Transaction's
        /// implicit conversion, which builds its InternalId.
        /// </summary>
        public static implicit operator TransactionList(TransactionWrapper[] wrappers) {
            var transactionList = new TransactionList();
            if (wrappers != null && wrappers.Count() > 0) {
                foreach (TransactionWrapper wrapper in wrappers) {
                    transactionList.Add(wrapper);
                }
            }
            return transactionList;
        }
    }

    [System.Xml.Serialization.XmlType("TransactionWrapper")]
    public class Transaction : IHasExternalId, IHasCustomFieldCollection, IHasErrorCollection {
        /// <summary>
        /// The two collections, Error and the five sales documents all start non-null, so readers
        /// of a new Transaction need not null-check them. The ShouldSerialize methods below treat
        /// these empty defaults as absent.
        /// </summary>
        public Transaction() {
            ApiFaults = new ApiFaultList();
            CustomFields = new List<CustomField>();
            Error = new Error();
            SalesAllocation = new SalesAllocation();
            SalesCreditNote = new SalesCreditNote();
            SalesInvoice = new SalesInvoice();
            SalesPayment = new SalesPayment();
            SalesReceipt = new SalesReceipt();
        }
        public string ExternalId { get; set; }
        public ApiFaultList ApiFaults { get; set; }
        public Error Error { get; set; }
        public string InternalId { get; set; }
        public ExtensionDataObject ExtensionData { get; set; }
        public DateTime Date { get; set; }
        public int CustomerID { get; set; }
        public string SageAccountRef { get; set; }
        public string CustomerName { get; set; }
        public TransactionType transactionType { get; set; }
        public SalesAllocation SalesAllocation { get; set; }
        public SalesInvoice SalesInvoice { get; set; }
        public SalesCreditNote SalesCreditNote { get; set; }
        public SalesReceipt SalesReceipt { get; set; }
        public SalesPayment SalesPayment { get; set; }
        public List<CustomField> CustomFields { get; set; }

        /// <summary>
        /// XmlSerializer calls ShouldSerialize{Property} methods to decide whether to write each
        /// property. Empty strings, empty lists, an Error without a message and documents whose ID
        /// is not positive are left out.
        /// </summary>
        public Boolean ShouldSerializeExternalId() {
            return !string.IsNullOrEmpty(ExternalId);
        }
        public Boolean ShouldSerializeApiFaults() {
            return ApiFaults != null && ApiFaults.Count > 0;
        }
        public Boolean ShouldSerializeError() {
            return Error != null && !String.IsNullOrEmpty(Error.Message);
        }
        public Boolean ShouldSerializeCustomFields() {
            return CustomFields != null && CustomFields.Count > 0;
        }
        public Boolean ShouldSerializeSalesAllocation() {
            return SalesAllocation != null && SalesAllocation.ID > 0;
        }
        public Boolean ShouldSerializeSalesInvoice() {
            return SalesInvoice != null && SalesInvoice.ID > 0;
        }
        public Boolean ShouldSerializeSalesCreditNote() {
            return SalesCreditNote != null && SalesCreditNote.ID > 0;
        }
        public Boolean ShouldSerializeSalesReceipt() {
            return SalesReceipt != null && SalesReceipt.ID > 0;
        }
        public Boolean ShouldSerializeSalesPayment() {
            return SalesPayment != null && SalesPayment.ID > 0;
        }

        /// <summary>
        /// Builds InternalId from the wrapper first, then copies the scalar fields. A null wrapper
        /// throws as soon as BuildInternalId reads its properties.
        /// </summary>
        public static implicit operator Transaction(TransactionWrapper wrapper) {
            var transaction = new Transaction();
            transaction.InternalId = Transaction.BuildInternalId(wrapper);
            transaction.ExtensionData = wrapper.ExtensionData;
            transaction.Date = wrapper.Date;
            transaction.CustomerID = wrapper.CustomerID;
            transaction.SageAccountRef = wrapper.SageAccountRef;
            transaction.CustomerName = wrapper.CustomerName;
            transaction.transactionType = wrapper.transactionType;
            // A document with a missing or non-positive ID is skipped. The property keeps the
            // empty instance the constructor created, so it is never null afterwards.
            if (wrapper.SalesAllocation != null && wrapper.SalesAllocation.ID > 0) {
                transaction.SalesAllocation = wrapper.SalesAllocation;
            }
            if (wrapper.SalesInvoice != null && wrapper.SalesInvoice.ID > 0) {
                transaction.SalesInvoice = wrapper.SalesInvoice;
            }
            if (wrapper.SalesCreditNote != null && wrapper.SalesCreditNote.ID > 0) {
                transaction.SalesCreditNote = wrapper.SalesCreditNote;
            }
            if (wrapper.SalesReceipt != null && wrapper.SalesReceipt.ID > 0) {
                transaction.SalesReceipt = wrapper.SalesReceipt;
            }
            if (wrapper.SalesPayment != null && wrapper.SalesPayment.ID > 0) {
                transaction.SalesPayment = wrapper.SalesPayment;
            }
            // Runs after every other field is set and passes the wrapper and the new transaction
            // to SerializeHelper's custom-field mapping. This is the only place the conversion
            // touches custom fields.
            SerializeHelper<Transaction>.MapCustomFieldsFromCloudCommercePro(wrapper, transaction);
            return transaction;
        }

        /// <summary>
        /// Copies only the service-facing fields. InternalId, ExternalId, ApiFaults, Error and
        /// CustomFields are not written to the wrapper, so a round trip through TransactionWrapper
        /// loses them. A null transaction throws on the first property read.
        /// </summary>
        public static implicit operator TransactionWrapper(Transaction transaction) {
            var wrapper = new TransactionWrapper();
            wrapper.ExtensionData = transaction.ExtensionData;
            wrapper.Date = transaction.Date;
            wrapper.CustomerID = transaction.CustomerID;
            wrapper.SageAccountRef = transaction.SageAccountRef;
            wrapper.CustomerName = transaction.CustomerName;
            wrapper.transactionType = transaction.transactionType;
            // Applies the same positive-ID filter as the incoming conversion. An unset document
            // leaves the wrapper's property as the new TransactionWrapper had it.
            if (transaction.SalesAllocation != null && transaction.SalesAllocation.ID > 0) {
                wrapper.SalesAllocation = transaction.SalesAllocation;
            }
            if (transaction.SalesInvoice != null && transaction.SalesInvoice.ID > 0) {
                wrapper.SalesInvoice = transaction.SalesInvoice;
            }
            if (transaction.SalesCreditNote != null && transaction.SalesCreditNote.ID > 0) {
                wrapper.SalesCreditNote = transaction.SalesCreditNote;
            }
            if (transaction.SalesPayment != null && transaction.SalesPayment.ID > 0) {
                wrapper.SalesPayment = transaction.SalesPayment;
            }
            if (transaction.SalesReceipt != null && transaction.SalesReceipt.ID > 0) {
                wrapper.SalesReceipt = transaction.SalesReceipt;
            }
            return wrapper;
        }

        /// <summary>
        /// Computes, from a local Transaction, the same string that the conversion from
        /// TransactionWrapper stores in InternalId. A null transaction throws.
        /// </summary>
        public static string BuildInternalId(Transaction transaction) {
            return BuildInternalId(transaction.SalesAllocation,
                            transaction.SalesCreditNote,
                            transaction.SalesInvoice,
                            transaction.SalesPayment,
                            transaction.SalesReceipt
                        );
        }
        /// <summary>
        /// Casts each wrapper document to the local type, so both overloads share one composing
        /// routine and give identical strings for identical IDs.
        /// </summary>
        private static string BuildInternalId(TransactionWrapper wrapper) {
            return BuildInternalId((SalesAllocation)wrapper.SalesAllocation,
                            (SalesCreditNote)wrapper.SalesCreditNote,
                            (SalesInvoice)wrapper.SalesInvoice,
                            (SalesPayment)wrapper.SalesPayment,
                            (SalesReceipt)wrapper.SalesReceipt
                        );
        }
        /// <summary>
        /// Joins a prefixed token for each document with a positive ID, always in the order credit
        /// note, allocation, invoice, payment, receipt, whatever the argument order. A dash
        /// separates tokens only once something has been written. Example: no credit note,
        /// allocation 12 and invoice 34, with the rest absent, gives SA-12-SI-34. If every document
        /// is absent or has a zero ID, the result is an empty string.
        /// </summary>
        private static string BuildInternalId(SalesAllocation salesAllocation, SalesCreditNote salesCredit, SalesInvoice salesInvoice, SalesPayment salesPayment, SalesReceipt salesReceipt) {
            var sb = new StringBuilder();
            // The credit note token comes first, so it never needs a leading dash.
            if (salesCredit != null && salesCredit.ID > 0) {
                sb.Append("SC-" + salesCredit.ID.ToString());
            }
            if (salesAllocation != null && salesAllocation.ID > 0) {
                var innerSB = new StringBuilder();
                // sb.Length is non-zero only when an earlier token was appended, which keeps the
                // result from starting with a dash.
                if (sb.Length > 0) {
                    innerSB.Append("-");
                }
                innerSB.Append("SA-" + salesAllocation.ID.ToString());
                sb.Append(innerSB);
            }
            if (salesInvoice != null && salesInvoice.ID > 0) {
                var innerSB = new StringBuilder();
                if (sb.Length > 0) {
                    innerSB.Append("-");
                }
                innerSB.Append("SI-" + salesInvoice.ID.ToString());
                sb.Append(innerSB);
            }
            if (salesPayment != null && salesPayment.ID > 0) {
                var innerSB = new StringBuilder();
                if (sb.Length > 0) {
                    innerSB.Append("-");
                }
                innerSB.Append("SP-" + salesPayment.ID.ToString());
                sb.Append(innerSB);
            }
            if (salesReceipt != null && salesReceipt.ID > 0) {
                var innerSB = new StringBuilder();
                if (sb.Length > 0) {
                    innerSB.Append("-");
                }
                innerSB.Append("SR-" + salesReceipt.ID.ToString());
                sb.Append(innerSB);
            }
            return sb.ToString();
        }
    }
}
