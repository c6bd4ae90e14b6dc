/*
 * Holds a named role with an optional preferred flag that is null until set; RoleCollection lists
 * roles, as Contact.Roles does.
 */
using System;

namespace WeltaFen.Objects
{
    public class RoleCollection : BaseCollection<Role>
    {
        public RoleCollection() : base()
        {
        }
    }


    /// <summary>
    /// Represents a Role object.
    /// </summary>
    [Serializable]
    public class Role : BaseObject
    {
        public string Name { get; set; }
        public bool? IsPreferred { get; set; }
        public Role() : base()
        {
        }
    }
}
