/*
 * Extends IVelriRenTruthObject with a settable MatchConditions property.
 */
using Quaberia.VelriRen.Objects;

namespace Quaberia.VelriRen.Interfaces
{
    public interface IVelriRenSearchableObject : IVelriRenTruthObject
    {
        MatchConditions MatchConditions { get; set; }
    }
}
