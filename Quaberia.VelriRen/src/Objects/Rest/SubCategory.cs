using Newtonsoft.Json;
using Quaberia.VelriRen.Objects.Rest.References;

namespace Quaberia.VelriRen.Objects.Rest;

/// <summary>
/// Maps to procurement/subcategories. The wire name is integrationXref, with a lowercase f, which
/// is different from integrationXRef on Product and ProjectType. It must keep this casing to bind.
/// </summary>
[RestApiResource("procurement/subcategories")]
public class SubCategory : BaseVelriRenRestObject
{
    /// <summary>
    /// [ default: null ] The subcategory name
    /// </summary>
    public string name { get; set; }

    /// <summary>
    /// [ default: FALSE ] The flag value indicating if Velriren Procurement Catalog subcategory record is inactive. 
    /// For a subcategory set as inactive, it means that the subcategory is not visible in the user interface screens 
    /// (though if this subcategory still has cataglog item assigned, some catalog item will still show this subcategory).
    /// </summary>
    public bool? inactiveFlag { get; set; }
    /// <summary>
    /// [ default: null ] The ID used to track and correlate the subcategory to other records in your VelriRen system. 
    /// Use strings that tie back to your subcategory records.
    /// </summary>
    public string integrationXref { get; set; }
    /// <summary>
    /// [ default: FALSE ] The flag value indicating if Velriren Procurement Catalog subcategory is visible in all categories.
    /// If this indicator value is TRUE, the subcategory may be added for any category, even though the subcategory list is
    /// created for a specific category. Examples for this kind of flag are "Misc." and "Free Form".
    /// </summary>
    public bool? defaultFlag { get; set; }
    /// <summary>
    /// [ default: null ] The VelriRen procurement category to which the subcategory will belong.
    /// </summary>
    public ProductCategoryReference category { get; set; }
}
