/*
 * Converts sales payments between the service's SalesPayment and the local SalesPayment, which
 * inherits all of its fields from Financial and adds only conversions. SalesPaymentList turns a
 * service array into a list by casting each element through the single-item operator. Both
 * single-item operators accept null and return a new default object instead of null. Only the
 * inbound direction passes custom fields to SerializeHelper. ExternalId and ExtensionData are not
 * copied in either direction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService;
using Quaberia.Ecommerce.CloudCommercePro.Helpers;

namespace Quaberia.Ecommerce.CloudCommercePro.Objects
{
    /// <summary>
    /// XmlType names the serialized list SalesPayments.
    /// </summary>
    [XmlType("SalesPayments")]
    public class SalesPaymentList : List<SalesPayment>
    {
        /// <summary>
        /// A null or empty array yields an empty list, never null. A null element is not skipped:
        /// the item operator turns it into a default SalesPayment. For example, an array of three
        /// with one null gives a list of three.
        /// </summary>
        public static implicit operator SalesPaymentList(CloudCommerceProApiTransactionService.SalesPayment[] payments)
        {
            var list = new SalesPaymentList();
            if (payments != null && payments.Count() > 0)
            {
                foreach (var payment in payments)
                {
                    // The cast invokes the implicit operator on SalesPayment below, converting the
                    // service type into the local subclass.
                    var collPayment = (SalesPayment)payment;
                    list.Add(collPayment);
                }
            }

            return list;
        }
    }

    /// <summary>
    /// Adds no state to Financial. Its constructor leaves CustomFields as an empty list, which the
    /// inbound operator's helper then fills.
    /// </summary>
    public class SalesPayment : Financial
    {
        /// <summary>
        /// For null input this returns a new SalesPayment with default values and an empty
        /// custom-field list, so callers never get null back.
        /// </summary>
        public static implicit operator SalesPayment(CloudCommerceProApiTransactionService.SalesPayment payment)
        {
            var outp = new SalesPayment();

            if (payment != null)
            {
                outp.ID = payment.ID;
                outp.Date = payment.Date;
                outp.CustomerID = payment.CustomerID;
                outp.SageAccountRef = payment.SageAccountRef;
                outp.CustomerName = payment.CustomerName;
                outp.transactionType = payment.transactionType;
                outp.SalesChannelID = payment.SalesChannelID;
                outp.SalesChannel = payment.SalesChannel;

                //Nominal Codes
                outp.BankNominal = payment.BankNominal;
                outp.SalesNominal = payment.SalesNominal;
                outp.CarriageNominal = payment.CarriageNominal;
                outp.CarriageNet = payment.CarriageNet;
                outp.CarriageVat = payment.CarriageVat;
                outp.Carriage = payment.Carriage;
                outp.NetAmount = payment.NetAmount;
                outp.VatAmount = payment.VatAmount;
                outp.Amount = payment.Amount;
                outp.CurrencyCode = payment.CurrencyCode;

                //References
                outp.AccountingPrimaryReference = payment.AccountingPrimaryReference;
                outp.AccountingSecondaryReference = payment.AccountingSecondaryReference;

                // Runs only for a non-null payment, after the scalar fields are set.
                SerializeHelper<SalesPayment>.MapCustomFieldsFromCloudCommercePro(payment, outp);
            }

            return outp;
        }

        /// <summary>
        /// Copies the same Financial fields into a new service object; null input gives a default
        /// service object. No custom fields are passed to the service type here.
        /// </summary>
        public static implicit operator CloudCommerceProApiTransactionService.SalesPayment(SalesPayment salesPayment)
        {
            var outp = new CloudCommerceProApiTransactionService.SalesPayment();

            if (salesPayment != null)
            {
                outp.ID = salesPayment.ID;
                outp.Date = salesPayment.Date;
                outp.CustomerID = salesPayment.CustomerID;
                outp.SageAccountRef = salesPayment.SageAccountRef;
                outp.CustomerName = salesPayment.CustomerName;
                outp.transactionType = salesPayment.transactionType;
                outp.SalesChannelID = salesPayment.SalesChannelID;
                outp.SalesChannel = salesPayment.SalesChannel;

                //Nominal Codes
                outp.BankNominal = salesPayment.BankNominal;
                outp.SalesNominal = salesPayment.SalesNominal;
                outp.CarriageNominal = salesPayment.CarriageNominal;
                outp.CarriageNet = salesPayment.CarriageNet;
                outp.CarriageVat = salesPayment.CarriageVat;
                outp.Carriage = salesPayment.Carriage;
                outp.NetAmount = salesPayment.NetAmount;
                outp.VatAmount = salesPayment.VatAmount;
                outp.Amount = salesPayment.Amount;
                outp.CurrencyCode = salesPayment.CurrencyCode;

                //References
                outp.AccountingPrimaryReference = salesPayment.AccountingPrimaryReference;
                outp.AccountingSecondaryReference = salesPayment.AccountingSecondaryReference;
            }

            return outp;
        }
    }
}
