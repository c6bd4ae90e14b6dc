using Quaberia.SAAS.SalesForce.Objects;

namespace Quaberia.SAAS.SalesForce.Interfaces
{
    /// <summary>
    /// A field whose value may name a picklist entry: how it is matched, and the API name matched.
    /// </summary>
    public interface IPicklistField
    {
        string PicklistValue { get; set; }

        PicklistValueMatchingEnum? PicklistValueMatching { get; set; }

        bool? PicklistValueCaseSensitive { get; set; }
    }
}
