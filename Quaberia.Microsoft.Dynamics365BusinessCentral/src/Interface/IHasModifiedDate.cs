using System;
namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Interface
{
    /// <summary>
    /// Represents an interface for objects that have a last modified date.
    /// </summary>
    public interface IHasModifiedDate
    {
        /// <summary>
        /// Gets or sets the last modified date and time.
        /// </summary>
        /// <value>
        /// The last modified date and time.
        /// </value>
        DateTime? LastModifiedDateTime { get; set; }
    }
}
