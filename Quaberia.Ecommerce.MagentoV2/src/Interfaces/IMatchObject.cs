using Quaberia.Ecommerce.MagentoV2.Objects;

namespace Quaberia.Ecommerce.MagentoV2.Interfaces
{
    /// <summary>
    /// For objects that hold a Match.
    /// </summary>
    public interface IMatchObject
    {
        Match match { get; set; }
    }
}
