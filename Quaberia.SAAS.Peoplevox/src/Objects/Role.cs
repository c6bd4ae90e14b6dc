/*
 * Serializable holder for a single role name.
 */
using System;

namespace Quaberia.SAAS.Peoplevox.Objects
{
    [Serializable]
    public class Role
    {
        public string Name { get; set; }
    }
}
