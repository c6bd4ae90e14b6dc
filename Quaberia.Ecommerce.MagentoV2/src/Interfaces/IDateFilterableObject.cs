using System;

namespace Quaberia.Ecommerce.MagentoV2.Interfaces
{
    /// <summary>
    /// Dates used when exports filter on new or modified records.
    /// </summary>
    public interface IDateFilterableObject
    {
        DateTime? created_at { get; set; }
        DateTime? updated_at { get; set; }
    }
}
