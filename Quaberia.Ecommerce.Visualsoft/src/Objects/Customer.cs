/*
 * These classes give the XML shape of a customer record. The CUSTOMER root holds nested addresses,
 * an e-wallet with its change log, a group of dates and the opt-in flags. XmlType names the root,
 * address and log elements; the other nested classes take their element names from the property
 * that holds them. The base class adds ERRORS and collects unmapped elements in CustomFields.
 * Nullable numbers stay null when their element is missing on read.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.Visualsoft.Objects
{
    [XmlType("CUSTOMER")]
    public class Customer : BaseVisualsoftObject
    {
        /// <summary>
        /// Nullable, so a customer read without an id keeps null rather than 0.
        /// </summary>
        public int? CUSTOMER_ID { get; set; }

        public int? WEBSITE_ID { get; set; }
        public string CUSTOMER_ACCOUNT_NUMBER { get; set; }
        public string INTERNAL_CUSTOMER_REFERENCE { get; set; }
        public string EMAIL_ADDRESS { get; set; }

        public VisualsoftDateTime DATE_OF_BIRTH { get; set; }
        public string CUSTOMER_OCCUPATION { get; set; }
        public string HEARD_ABOUT { get; set; }
        public string CUSTOMER_NOTES { get; set; }
        /// <summary>
        /// Yes/no style fields such as this, APPROVED, FREE_DELIVERY and VAT_EXEMPT are plain
        /// strings, so their text passes through unparsed.
        /// </summary>
        public string IS_EXPRESS_CUSTOMER { get; set; }
        /// <summary>
        /// Serialized as an ADDRESSES wrapper whose children are named ADDRESS, taken from the item
        /// type's XmlType.
        /// </summary>
        public List<Address> ADDRESSES { get; set; }
        public EWallet EWALLET { get; set; }
        public Dates DATES { get; set; }
        public OptIns OPT_INS { get; set; }
        public string APPROVED { get; set; }
        public string CUSTOMER_NIF { get; set; }
        public string FREE_DELIVERY { get; set; }
        public int? CUSTOMER_GROUP_ID { get; set; }
        public string CUSTOMER_GROUP_NAME { get; set; }
        /// <summary>
        /// Kept as text here, unlike EWALLET's CURRENT_BALANCE, which must parse as a decimal or
        /// reading the XML fails.
        /// </summary>
        public string CURRENT_BALANCE { get; set; }
        public string CREDIT_LIMIT { get; set; }
        public string LOCK_TO_TRADE_ONLY { get; set; }
        public string VAT_REGISTRATION_NUMBER { get; set; }
        public string VAT_EXEMPT { get; set; }
        public string CUSTOMER_TYPE { get; set; }
        public string EXTERNAL_LOYALTY_PROGRAM_NUMBER { get; set; }
        public string COMPANY_NUMBER { get; set; }
        public string COMPANY_DOMAIN { get; set; }
        public string EORI_NUMBER { get; set; }
    }

    [XmlType("ADDRESS")]
    public class Address
    {
        public string CUSTOMER_TITLE { get; set; }
        public string CUSTOMER_FIRSTNAME { get; set; }
        public string CUSTOMER_LASTNAME { get; set; }
        public string COMPANY_NAME { get; set; }
        public string ADDRESS_LINE_1 { get; set; }
        public string ADDRESS_LINE_2 { get; set; }
        public string TOWN { get; set; }
        public string COUNTY { get; set; }
        public string POSTCODE { get; set; }
        public string COUNTRY_ISO_CODE { get; set; }
        public string COUNTRY_NAME { get; set; }
        public string TELEPHONE { get; set; }
        public string MOBILE { get; set; }
        public string IS_DEFAULT { get; set; }
        public string ADDRESS_ID { get; set; }
    }

    /// <summary>
    /// Has no XmlType because it only appears through the EWALLET property, which gives the element
    /// its name.
    /// </summary>
    public class EWallet
    {
        public decimal? CURRENT_BALANCE { get; set; }
        public List<Log> LOGS { get; set; }
    }

    /// <summary>
    /// Each entry sits under a LOGS wrapper; the amounts are nullable decimals, so missing values
    /// read as null.
    /// </summary>
    [XmlType("LOG")]
    public class Log
    {
        public VisualsoftDateTime DATE_ADDED { get; set; }
        public string CHANGE_TYPE { get; set; }
        public decimal? CHANGE_AMOUNT { get; set; }
        public decimal? START_AMOUNT { get; set; }
        public decimal? FINAL_AMOUNT { get; set; }
        public string LINKED_ORDER_ID { get; set; }
    }

    /// <summary>
    /// Groups the customer's timestamps under one DATES element, each in the VisualsoftDateTime
    /// type.
    /// </summary>
    public class Dates
    {
        public VisualsoftDateTime DATE_REGISTERED { get; set; }
        public VisualsoftDateTime DATE_LAST_LOGIN { get; set; }
        public VisualsoftDateTime DATE_LAST_MODIFIED { get; set; }
        public VisualsoftDateTime DATE_EMAIL_OPT_IN { get; set; }
        public VisualsoftDateTime DATE_BALANCE_LAST_UPDATED { get; set; }
    }

    public class OptIns
    {
        public string EMAIL { get; set; }
        public string POST { get; set; }
        public string SMS { get; set; }
        public string LOYALTY { get; set; }
    }
}
