// Stands in for the QuickBooks Online data classes (namespace Intuit.Ipp.Data) with only the members
// the connector uses. They are written to files in the accounting service's XML namespace and sent
// to and read from the service as JSON; a line's detail (and a price, a custom field value) is one
// object of several types, named by its element.
using System;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Intuit.Ipp.Data
{
    internal static class Schema
    {
        public const string Namespace = "http://schema.intuit.com/finance/v3";
    }

    public interface IEntity
    {
    }

    [XmlType(Namespace = Schema.Namespace)]
    public abstract class IntuitEntity : IEntity
    {
        public string Id { get; set; }

        public string SyncToken { get; set; }

        public ModificationMetaData MetaData { get; set; }

        /// <summary>An update that changes only the fields sent.</summary>
        [XmlAttribute]
        public bool sparse { get; set; }

        [XmlIgnore, JsonIgnore]
        public bool sparseSpecified { get; set; }
    }

    [XmlType(Namespace = Schema.Namespace)]
    public class ModificationMetaData
    {
        public DateTime CreateTime { get; set; }

        public DateTime LastUpdatedTime { get; set; }
    }

    /// <summary>A reference to another record: its id, and the name it is shown by.</summary>
    [XmlType(Namespace = Schema.Namespace)]
    public class ReferenceType
    {
        [XmlAttribute, JsonProperty("name")]
        public string name { get; set; }

        [XmlText, JsonProperty("value")]
        public string Value { get; set; }
    }

    [XmlType(Namespace = Schema.Namespace)]
    public class EmailAddress
    {
        public string Address { get; set; }
    }

    [XmlType(Namespace = Schema.Namespace)]
    public class TelephoneNumber
    {
        public string FreeFormNumber { get; set; }
    }

    [XmlType(Namespace = Schema.Namespace)]
    public class PhysicalAddress
    {
        public string Line1 { get; set; }
        public string Line2 { get; set; }
        public string City { get; set; }
        public string CountrySubDivisionCode { get; set; }
        public string PostalCode { get; set; }
        public string Country { get; set; }
    }

    #region Names

    [XmlType(Namespace = Schema.Namespace)]
    public abstract class NameBase : IntuitEntity
    {
        public string Title { get; set; }
        public string GivenName { get; set; }
        public string MiddleName { get; set; }
        public string FamilyName { get; set; }
        public string Suffix { get; set; }
        public string DisplayName { get; set; }
        public string CompanyName { get; set; }
        public string PrintOnCheckName { get; set; }
        public EmailAddress PrimaryEmailAddr { get; set; }
    }

    [XmlType(Namespace = Schema.Namespace)]
    public class Customer : NameBase
    {
        public ReferenceType ParentRef { get; set; }
        public ReferenceType SalesTermRef { get; set; }
        public ReferenceType PaymentMethodRef { get; set; }
        public ReferenceType DefaultTaxCodeRef { get; set; }
        public ReferenceType ARAccountRef { get; set; }
        public ReferenceType CurrencyRef { get; set; }
        public TelephoneNumber PrimaryPhone { get; set; }
        public PhysicalAddress BillAddr { get; set; }
        public PhysicalAddress ShipAddr { get; set; }
    }

    [XmlType(Namespace = Schema.Namespace)]
    public class Vendor : NameBase
    {
        public ReferenceType TermRef { get; set; }
        public ReferenceType APAccountRef { get; set; }
        public ReferenceType CurrencyRef { get; set; }
    }

    [XmlType(Namespace = Schema.Namespace)]
    public class Item : IntuitEntity
    {
        public string Name { get; set; }
        public string Sku { get; set; }
        public string Description { get; set; }

        public decimal UnitPrice { get; set; }

        [XmlIgnore, JsonIgnore]
        public bool UnitPriceSpecified { get; set; }

        public ReferenceType IncomeAccountRef { get; set; }
        public ReferenceType ExpenseAccountRef { get; set; }
        public ReferenceType AssetAccountRef { get; set; }
        public ReferenceType SalesTaxCodeRef { get; set; }
        public ReferenceType PurchaseTaxCodeRef { get; set; }
    }

    [XmlType(Namespace = Schema.Namespace)]
    public class Account : IntuitEntity
    {
        public string Name { get; set; }
    }

    [XmlType(Namespace = Schema.Namespace)]
    public class Currency : IntuitEntity
    {
        public string Name { get; set; }
    }

    /// <summary>A currency the company trades in, by its code (e.g. EUR).</summary>
    [XmlType(Namespace = Schema.Namespace)]
    public class CompanyCurrency : IntuitEntity
    {
        public string Code { get; set; }
        public string Name { get; set; }
    }

    [XmlType(Namespace = Schema.Namespace)]
    public class Term : IntuitEntity
    {
        public string Name { get; set; }
    }

    [XmlType(Namespace = Schema.Namespace)]
    public class PaymentMethod : IntuitEntity
    {
        public string Name { get; set; }
    }

    [XmlType(Namespace = Schema.Namespace)]
    public class TaxCode : IntuitEntity
    {
        public string Name { get; set; }
    }

    [XmlType(Namespace = Schema.Namespace)]
    public class ShipMethod : IntuitEntity
    {
        public string Name { get; set; }
    }

    #endregion

    #region Transactions

    [XmlType(Namespace = Schema.Namespace)]
    public abstract class Transaction : IntuitEntity
    {
        public string DocNumber { get; set; }

        [XmlElement(DataType = "date")]
        public DateTime TxnDate { get; set; }

        [XmlIgnore, JsonIgnore]
        public bool TxnDateSpecified { get; set; }

        [XmlElement(DataType = "date")]
        public DateTime DueDate { get; set; }

        [XmlIgnore, JsonIgnore]
        public bool DueDateSpecified { get; set; }

        public decimal TotalAmt { get; set; }

        [XmlIgnore, JsonIgnore]
        public bool TotalAmtSpecified { get; set; }

        [XmlElement("CustomField")]
        public CustomField[] CustomField { get; set; }

        [XmlElement("Line")]
        public Line[] Line { get; set; }
    }

    [XmlType(Namespace = Schema.Namespace)]
    public abstract class SalesTransaction : Transaction
    {
        /// <summary>The service numbers the document itself.</summary>
        public bool AutoDocNumber { get; set; }

        public ReferenceType CustomerRef { get; set; }
    }

    [XmlType(Namespace = Schema.Namespace)]
    public class Invoice : SalesTransaction
    {
        public ReferenceType ShipMethodRef { get; set; }
    }

    [XmlType(Namespace = Schema.Namespace)]
    public class SalesReceipt : SalesTransaction
    {
        public ReferenceType ShipMethodRef { get; set; }
    }

    [XmlType(Namespace = Schema.Namespace)]
    public class CreditMemo : SalesTransaction
    {
        public ReferenceType PaymentMethodRef { get; set; }
    }

    [XmlType(Namespace = Schema.Namespace)]
    public class Bill : Transaction
    {
        public ReferenceType VendorRef { get; set; }
    }

    [XmlType(Namespace = Schema.Namespace)]
    public class PurchaseOrder : Transaction
    {
        public ReferenceType VendorRef { get; set; }
    }

    /// <summary>A customer's payment, for its total amount.</summary>
    [XmlType(Namespace = Schema.Namespace)]
    public class Payment : IntuitEntity
    {
        public ReferenceType CustomerRef { get; set; }
        public ReferenceType ARAccountRef { get; set; }
        public ReferenceType DepositToAccountRef { get; set; }
        public ReferenceType PaymentMethodRef { get; set; }
        public ReferenceType CurrencyRef { get; set; }

        public decimal TotalAmt { get; set; }

        [XmlIgnore, JsonIgnore]
        public bool TotalAmtSpecified { get; set; }
    }

    public enum LineDetailTypeEnum
    {
        SalesItemLineDetail,
        GroupLineDetail,
        DescriptionOnly,
        DiscountLineDetail,
        SubTotalLineDetail,
        ItemBasedExpenseLineDetail,
        AccountBasedExpenseLineDetail
    }

    [XmlType(Namespace = Schema.Namespace)]
    public class Line
    {
        public decimal Amount { get; set; }

        [XmlIgnore, JsonIgnore]
        public bool AmountSpecified { get; set; }

        public LineDetailTypeEnum DetailType { get; set; }

        [XmlIgnore, JsonIgnore]
        public bool DetailTypeSpecified { get; set; }

        /// <summary>The line's detail, named by its type.</summary>
        [XmlElement("SalesItemLineDetail", typeof(SalesItemLineDetail))]
        [XmlElement("ItemBasedExpenseLineDetail", typeof(ItemBasedExpenseLineDetail))]
        [XmlElement("AccountBasedExpenseLineDetail", typeof(AccountBasedExpenseLineDetail))]
        [JsonIgnore]
        public object AnyIntuitObject { get; set; }

        /// <summary>A line without a detail (e.g. a description) writes none.</summary>
        public bool ShouldSerializeAnyIntuitObject() => AnyIntuitObject != null;

        [JsonProperty]
        private SalesItemLineDetail SalesItemLineDetail { get => AnyIntuitObject as SalesItemLineDetail; set => AnyIntuitObject = value; }

        [JsonProperty]
        private ItemBasedExpenseLineDetail ItemBasedExpenseLineDetail { get => AnyIntuitObject as ItemBasedExpenseLineDetail; set => AnyIntuitObject = value; }

        [JsonProperty]
        private AccountBasedExpenseLineDetail AccountBasedExpenseLineDetail { get => AnyIntuitObject as AccountBasedExpenseLineDetail; set => AnyIntuitObject = value; }
    }

    [XmlType(Namespace = Schema.Namespace)]
    public class SalesItemLineDetail
    {
        public ReferenceType ItemRef { get; set; }

        /// <summary>The unit price: a decimal in a file; read from the service it is the number as JSON gave it.</summary>
        [XmlElement("UnitPrice", typeof(decimal))]
        [JsonProperty("UnitPrice")]
        public object AnyIntuitObject { get; set; }

        public bool ShouldSerializeAnyIntuitObject() => AnyIntuitObject != null;

        public decimal Qty { get; set; }

        [XmlIgnore, JsonIgnore]
        public bool QtySpecified { get; set; }

        public ReferenceType TaxCodeRef { get; set; }
    }

    [XmlType(Namespace = Schema.Namespace)]
    public class ItemBasedExpenseLineDetail
    {
        public ReferenceType CustomerRef { get; set; }

        public ReferenceType ItemRef { get; set; }

        /// <summary>The unit price, as on a sales line.</summary>
        [XmlElement("UnitPrice", typeof(decimal))]
        [JsonProperty("UnitPrice")]
        public object AnyIntuitObject { get; set; }

        public bool ShouldSerializeAnyIntuitObject() => AnyIntuitObject != null;

        public decimal Qty { get; set; }

        [XmlIgnore, JsonIgnore]
        public bool QtySpecified { get; set; }

        public ReferenceType TaxCodeRef { get; set; }
    }

    [XmlType(Namespace = Schema.Namespace)]
    public class AccountBasedExpenseLineDetail
    {
        public ReferenceType CustomerRef { get; set; }

        public ReferenceType AccountRef { get; set; }

        public ReferenceType TaxCodeRef { get; set; }
    }

    /// <summary>A custom field's value on a transaction, or the display name on its definition.</summary>
    [XmlType(Namespace = Schema.Namespace)]
    public class CustomField
    {
        public string DefinitionId { get; set; }

        public string Name { get; set; }

        [XmlElement("StringValue", typeof(string))]
        [JsonProperty("StringValue")]
        public object AnyIntuitObject { get; set; }

        public bool ShouldSerializeAnyIntuitObject() => AnyIntuitObject != null;
    }

    #endregion

    #region Company

    [XmlType(Namespace = Schema.Namespace)]
    public class CompanyInfo : IntuitEntity
    {
        public string CompanyName { get; set; }
    }

    [XmlType(Namespace = Schema.Namespace)]
    public class Preferences : IntuitEntity
    {
        public SalesFormsPrefs SalesFormsPrefs { get; set; }

        public VendorAndPurchasesPrefs VendorAndPurchasesPrefs { get; set; }
    }

    [XmlType(Namespace = Schema.Namespace)]
    public class SalesFormsPrefs
    {
        /// <summary>The user numbers sales forms (true) or the service does.</summary>
        public bool CustomTxnNumbers { get; set; }

        [XmlElement("CustomField")]
        public CustomFieldDefinition[] CustomField { get; set; }
    }

    [XmlType(Namespace = Schema.Namespace)]
    public class VendorAndPurchasesPrefs
    {
        [XmlElement("POCustomField")]
        public CustomFieldDefinition[] POCustomField { get; set; }
    }

    /// <summary>A custom field definition; its "Type" says which kind it is.</summary>
    [XmlType(Namespace = Schema.Namespace)]
    [XmlInclude(typeof(StringTypeCustomFieldDefinition))]
    [JsonConverter(typeof(CustomFieldDefinitionConverter))]
    public class CustomFieldDefinition
    {
    }

    /// <summary>A text custom field: its first field names the definition and holds its display name.</summary>
    [XmlType(Namespace = Schema.Namespace)]
    public class StringTypeCustomFieldDefinition : CustomFieldDefinition
    {
        [XmlElement("CustomField")]
        public CustomField[] CustomField { get; set; }
    }

    internal class CustomFieldDefinitionConverter : JsonConverter
    {
        public override bool CanWrite => false;

        public override bool CanConvert(Type objectType) => objectType == typeof(CustomFieldDefinition);

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var json = JObject.Load(reader);
            var definition = (string)json["Type"] == "StringType" ? new StringTypeCustomFieldDefinition() : new CustomFieldDefinition();
            serializer.Populate(json.CreateReader(), definition);
            return definition;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) => throw new NotSupportedException();
    }

    #endregion

    public enum OperationEnum
    {
        create,
        update
    }
}
