/*
 * Holds named groups with a description, and GroupCollection as the typed list used for
 * Contact.Groups.
 */
using System;
using System.ComponentModel;

namespace WeltaFen.Objects
{
    /// <summary>
    /// A Group collection
    /// </summary>
    [Serializable]
    public class GroupCollection : BaseCollection<Group>
    {
        public GroupCollection() : base()
        {
        }
    }

    /// <summary>
    /// A Group object
    /// </summary>
    [Serializable]
    public class Group : BaseObject
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public Group() : base()
        {
        }

    }
}
