using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService;
using Quaberia.Ecommerce.CloudCommercePro.Helpers;
using Quaberia.Ecommerce.CloudCommercePro.Interfaces;

namespace Quaberia.Ecommerce.CloudCommercePro.Objects
{
    /// <summary>
    /// Shared base for payments and receipts; both list operators build their items from it, so
    /// members added here must also be mapped in both subclasses.
    /// </summary>
    public class Financial : IHasExternalId, IHasCustomFieldCollection
    {
        /// <summary>
        /// The list starts empty rather than null so inbound custom field mapping can add to it,
        /// and ShouldSerializeCustomFields leaves it out while empty.
        /// </summary>
        public Financial()
        {
            CustomFields = new List<CustomField>();
        }

        /// <summary>
        /// External ID from Web Service
        /// </summary>
        public string ExternalId { get; set; }

        /// <summary>
        /// Not set by either subclass operator, so any extension data from the service is not
        /// carried through the conversion.
        /// </summary>
        public ExtensionDataObject ExtensionData { get; set; }

        /// <summary>
        /// Internal ID of a transaction to distinguish
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// Date that the transaction took place, defaults to order status change date
        /// </summary>
        public DateTime Date { get; set; }

        /// <summary>
        /// The ID of the customer
        /// Mandatory for Import
        /// </summary>
        public int CustomerID { get; set; }

        /// <summary>
        /// The Sage code of the customer
        /// Only needed if the channel build does not include using the CustomerID to locate the corresponding customer 
        /// </summary>
        public string SageAccountRef { get; set; }

        /// <summary>
        /// Read only
        /// Name of the customer
        /// </summary>
        public string CustomerName { get; set; }

        /// <summary>
        /// Mandatory for Import
        /// Type of transaction
        /// </summary>
        public TransactionType transactionType { get; set; }

        /// <summary>
        /// Mandatory for Import
        /// </summary>
        public int SalesChannelID { get; set; }

        /// <summary>
        /// Read only
        /// </summary>
        public string SalesChannel { get; set; }

        #region Nominal Codes

        /// <summary>
        /// NOT USED FOR IMPORT, CURRENTLY STORED SEPERATELY
        /// Only used for export (possibly purchase order import)
        /// Nominal Code of payment method
        /// </summary>
        public string BankNominal { get; set; }

        /// <summary>
        /// Read only
        /// </summary>
        public string SalesNominal { get; set; }

        /// <summary>
        /// Mandatory for Import
        /// </summary>
        public string CarriageNominal { get; set; }

        #endregion

        /// <summary>
        /// Mandatory for Import
        /// </summary>
        public decimal CarriageNet { get; set; }

        /// <summary>
        /// Mandatory for Import
        /// </summary>
        public decimal CarriageVat { get; set; }

        /// <summary>
        /// Read Only
        /// </summary>
        public decimal Carriage { get; set; }

        /// <summary>
        /// Mandatory for Import
        /// </summary>
        public decimal NetAmount { get; set; }

        /// <summary>
        /// Mandatory for Import
        /// </summary>
        public decimal VatAmount { get; set; }

        /// <summary>
        /// Mandatory for Import
        /// </summary>
        public decimal Amount { get; set; }

        /// <summary>
        /// Always GBP but could in future be linked to Sage company default currency
        /// </summary>
        public string CurrencyCode { get; set; }

        /// <summary>
        /// Copied both ways by the payment and receipt operators.
        /// </summary>
        public string AccountingPrimaryReference { get; set; }

        public string AccountingSecondaryReference { get; set; }

        /// <summary>
        /// A null or empty ExternalId writes no element.
        /// </summary>
        public bool ShouldSerializeExternalId()
        {
            return !string.IsNullOrEmpty(this.ExternalId);
        }

        /// <summary>
        /// An empty list writes no CustomFields element.
        /// </summary>
        public bool ShouldSerializeCustomFields()
        {
            return CustomFields != null && CustomFields.Count > 0;
        }

        public List<CustomField> CustomFields { get; set; }
    }
}
