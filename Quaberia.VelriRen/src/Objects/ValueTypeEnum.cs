/*
 * Serializable value kinds, with the same members and order as Rest.ValueTypeEnum.
 */
using System;

namespace Quaberia.VelriRen.Objects
{
    [Serializable]
    public enum ValueTypeEnum
    {
        String,
        Bool,
        DateTime,
        Numeric
    }
}
