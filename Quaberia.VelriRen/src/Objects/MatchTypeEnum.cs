/*
 * Serializable One or First choice, with the same members and order as Rest.LookupTypeEnum.
 */
using System;

namespace Quaberia.VelriRen.Objects
{
    [Serializable]
    public enum MatchTypeEnum
    {
        One,
        First
    }
}
