using System;
using System.Xml.Serialization;

namespace WeltaFen.Objects
{
    /// <summary>
    /// An activity represents a scheduled appointment associated with a CRM Crm Lead.
    /// </summary>
    [Serializable]
    public class Activity : BaseObject
    {
        /// <summary>
        /// Gets or sets name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the details.
        /// </summary>
        /// <value>The details.</value>
        public string Details { get; set; }
       
        /// <summary>
        /// Gets or sets the due date.
        /// </summary>
        /// <value>The due date.</value>
        public DateTime DueDate { get; set; }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        public ActivityType Type { get; set; }
    }
}
