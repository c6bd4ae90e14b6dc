/*
 * Eight serializable comparison operators; the Rest ComparisonEnum has different names and adds
 * In, NotIn and IsNull.
 */
using System;

namespace Quaberia.VelriRen.Objects
{
    [Serializable]
    public enum ComparisonEnum
    {
        Equals,
        NotEquals,
        LessThan,
        LessOrEquals,
        GreaterThan,
        GreaterOrEquals,
        Contains,
        Like
    }
}
