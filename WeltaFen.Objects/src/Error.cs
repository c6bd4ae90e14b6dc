/*
 * Serializable error records holding a name, a description and a timestamp, grouped in an
 * ErrorCollection; every Error is stamped with the local time when it is constructed.
 */
using System;

namespace WeltaFen.Objects
{
    /// <summary>
    /// Group of Custom Data Collection Objects
    /// </summary>
    [Serializable]
    public class ErrorCollection : BaseCollection<Error>
    {
        public ErrorCollection() {}
    }

    [Serializable]
    public class Error : BaseObject
    {
        public DateTime Date { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        // Constructors

        public Error()
        {
            Date = DateTime.Now;
        }

        /// <summary>
        /// Chaining to this() sets Date before the name and description are assigned.
        /// </summary>
        public Error(string name, string description) : this()
        {
            Name = name;
            Description = description;
        }
    }
}
