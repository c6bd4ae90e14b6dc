// Stand-in for the SOAP types of PayPal's SDK that the callers use (TransactionSearch and
// GetTransactionDetails), serialized with XmlSerializer in the urn:ebay:api:PayPalAPI namespace.
using System;
using System.Xml.Serialization;

namespace com.paypal.soap.api
{
    public enum DetailLevelCodeType { ReturnAll, ItemReturnDescription, ItemReturnAttributes, All, Unknown }

    public enum PaymentTransactionClassCodeType { All, Sent, Received, Refund }

    public class ErrorType
    {
        public string ShortMessage { get; set; }
        public string LongMessage { get; set; }
        public string ErrorCode { get; set; }
        public string SeverityCode { get; set; }
    }

    public class BasicAmountType
    {
        [XmlAttribute] public string currencyID { get; set; }
        [XmlText] public string Value { get; set; }
    }

    public abstract class AbstractRequestType
    {
        [XmlElement("DetailLevel")] public DetailLevelCodeType[] DetailLevel { get; set; }
        public string Version { get; set; }
    }

    public abstract class AbstractResponseType
    {
        public DateTime Timestamp { get; set; }
        public string Ack { get; set; }
        [XmlElement("Errors")] public ErrorType[] Errors { get; set; }
        public string Version { get; set; }
    }

    public class TransactionSearchRequestType : AbstractRequestType
    {
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        [XmlIgnore] public bool EndDateSpecified { get; set; }
        public string TransactionID { get; set; }
        public PaymentTransactionClassCodeType TransactionClass { get; set; }
        [XmlIgnore] public bool TransactionClassSpecified { get; set; }
    }

    public class PaymentTransactionSearchResultType
    {
        public DateTime Timestamp { get; set; }
        public string Type { get; set; }
        public string Payer { get; set; }
        public string TransactionID { get; set; }
        public string Status { get; set; }
        public BasicAmountType GrossAmount { get; set; }
        public BasicAmountType FeeAmount { get; set; }
        public BasicAmountType NetAmount { get; set; }
    }

    public class TransactionSearchResponseType : AbstractResponseType
    {
        [XmlElement("PaymentTransactions")] public PaymentTransactionSearchResultType[] PaymentTransactions { get; set; }
    }

    public class GetTransactionDetailsRequestType : AbstractRequestType
    {
        public string TransactionID { get; set; }
    }

    public class PaymentInfoType
    {
        public string TransactionID { get; set; }
        public string TransactionType { get; set; }
        public DateTime PaymentDate { get; set; }
        public BasicAmountType GrossAmount { get; set; }
        public BasicAmountType FeeAmount { get; set; }
        public string PaymentStatus { get; set; }
    }

    public class PaymentTransactionType
    {
        public PaymentInfoType PaymentInfo { get; set; }
    }

    public class GetTransactionDetailsResponseType : AbstractResponseType
    {
        public PaymentTransactionType PaymentTransactionDetails { get; set; }
    }
}
