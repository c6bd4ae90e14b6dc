/*
 * Redeclares all five UserDefinedCustomField members, so values set through a base-typed reference
 * stay separate.
 */
namespace DorteRen
{
    public class OpportunityCustomField : UserDefinedCustomField
    {
        public int Id { get; set; }

        public string CustomField { get; set; }

        public string FieldType { get; set; }

        public int NumberOfDecimals { get; set; }

        public string CustomValue { get; set; }
    }
}
