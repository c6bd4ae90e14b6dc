/*
 * Value kinds string, bool, date-time or numeric, the same as Objects.ValueTypeEnum.
 */
using System;

namespace Quaberia.VelriRen.Objects.Rest
{
    public enum ValueTypeEnum
    {
        String,
        Bool,
        DateTime,
        Numeric
    }
}
