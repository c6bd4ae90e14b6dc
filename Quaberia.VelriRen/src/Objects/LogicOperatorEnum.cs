/*
 * Serializable And/Or choice, with the same members and order as Rest.LogicOperatorEnum.
 */
using System;

namespace Quaberia.VelriRen.Objects
{
    [Serializable]
    public enum LogicOperatorEnum
    {
        And,
        Or
    }
}
