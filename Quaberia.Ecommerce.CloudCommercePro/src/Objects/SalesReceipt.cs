/*
 * Converts sales receipts between the service's SalesReceipt and the local SalesReceipt, which
 * extends Financial with an Allocations array of service SageAllocation objects. SalesReceiptList
 * converts a service array element by element through the single-item operator. Both single-item
 * operators return a new default object when given null. Custom fields go through SerializeHelper
 * only on the inbound path. ExternalId and ExtensionData are not copied in either direction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService;
using Quaberia.Ecommerce.CloudCommercePro.Helpers;
using Quaberia.Ecommerce.CloudCommercePro.Interfaces;

namespace Quaberia.Ecommerce.CloudCommercePro.Objects
{
    /// <summary>
    /// XmlType names the serialized list SalesReceipts.
    /// </summary>
    [XmlType("SalesReceipts")]
    public class SalesReceiptList : List<SalesReceipt>
    {
        /// <summary>
        /// A null or empty array gives an empty list, never null. Null elements become default
        /// SalesReceipt objects rather than being dropped, so the list length always equals the
        /// array length.
        /// </summary>
        public static implicit operator SalesReceiptList(CloudCommerceProApiTransactionService.SalesReceipt[] receipts)
        {
            var list = new SalesReceiptList();
            if (receipts != null && receipts.Count() > 0)
            {
                foreach (var receipt in receipts)
                {
                    // The cast picks the implicit operator on SalesReceipt below.
                    var salesReceipt = (SalesReceipt)receipt;
                    list.Add(salesReceipt);
                }
            }

            return list;
        }
    }

    public class SalesReceipt : Financial
    {
        /// <summary>
        /// Holds the service's own allocation type unconverted, so the array is the only service
        /// object kept inside the local model.
        /// </summary>
        public CloudCommerceProApiTransactionService.SageAllocation[] Allocations { get; set; }

        /// <summary>
        /// For null input this returns a default receipt with null Allocations and an empty
        /// custom-field list.
        /// </summary>
        public static implicit operator SalesReceipt(CloudCommerceProApiTransactionService.SalesReceipt receipt)
        {
            var outp = new SalesReceipt();

            if (receipt != null)
            {
                outp.ID = receipt.ID;
                outp.Date = receipt.Date;
                outp.CustomerID = receipt.CustomerID;
                outp.SageAccountRef = receipt.SageAccountRef;
                outp.CustomerName = receipt.CustomerName;
                outp.transactionType = receipt.transactionType;
                outp.SalesChannelID = receipt.SalesChannelID;
                outp.SalesChannel = receipt.SalesChannel;

                outp.BankNominal = receipt.BankNominal;
                outp.SalesNominal = receipt.SalesNominal;
                outp.CarriageNominal = receipt.CarriageNominal;
                outp.CarriageNet = receipt.CarriageNet;
                outp.CarriageVat = receipt.CarriageVat;
                outp.Carriage = receipt.Carriage;
                outp.NetAmount = receipt.NetAmount;
                outp.VatAmount = receipt.VatAmount;
                outp.Amount = receipt.Amount;
                // Assigning the array copies only the reference, so the local and service receipts
                // share one array, and editing an allocation through either one is visible through
                // the other.
                outp.Allocations = receipt.Allocations;
                outp.CurrencyCode = receipt.CurrencyCode;
                outp.AccountingPrimaryReference = receipt.AccountingPrimaryReference;
                outp.AccountingSecondaryReference = receipt.AccountingSecondaryReference;

                // Custom fields are mapped only when receipt is not null, after every scalar field
                // and Allocations are set.
                SerializeHelper<SalesReceipt>.MapCustomFieldsFromCloudCommercePro(receipt, outp);
            }

            return outp;
        }

        /// <summary>
        /// Copies the same fields, including the shared Allocations reference, into a new service
        /// receipt. Null input yields a default service object, and no custom fields are sent.
        /// </summary>
        public static implicit operator CloudCommerceProApiTransactionService.SalesReceipt(SalesReceipt salesReceipt)
        {
            var outp = new CloudCommerceProApiTransactionService.SalesReceipt();

            if (salesReceipt != null)
            {
                outp.ID = salesReceipt.ID;
                outp.Date = salesReceipt.Date;
                outp.CustomerID = salesReceipt.CustomerID;
                outp.SageAccountRef = salesReceipt.SageAccountRef;
                outp.CustomerName = salesReceipt.CustomerName;
                outp.transactionType = salesReceipt.transactionType;
                outp.SalesChannelID = salesReceipt.SalesChannelID;
                outp.SalesChannel = salesReceipt.SalesChannel;

                outp.BankNominal = salesReceipt.BankNominal;
                outp.SalesNominal = salesReceipt.SalesNominal;
                outp.CarriageNominal = salesReceipt.CarriageNominal;
                outp.CarriageNet = salesReceipt.CarriageNet;
                outp.CarriageVat = salesReceipt.CarriageVat;
                outp.Carriage = salesReceipt.Carriage;
                outp.NetAmount = salesReceipt.NetAmount;
                outp.VatAmount = salesReceipt.VatAmount;
                outp.Amount = salesReceipt.Amount;
                outp.Allocations = salesReceipt.Allocations;
                outp.CurrencyCode = salesReceipt.CurrencyCode;
                outp.AccountingPrimaryReference = salesReceipt.AccountingPrimaryReference;
                outp.AccountingSecondaryReference = salesReceipt.AccountingSecondaryReference;
            }

            return outp;
        }
    }
}
