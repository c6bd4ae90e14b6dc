/*
 * Stores CustomValue as a string whatever FieldType says, so readers must parse it themselves.
 */
namespace DorteRen
{
    public class UserDefinedCustomField
    {
        public int Id { get; set; }

        public string CustomField { get; set; }

        public string FieldType { get; set; }

        public int NumberOfDecimals { get; set; }

        public string CustomValue { get; set; }
    }
}
