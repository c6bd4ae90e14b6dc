using System;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Interface
{
    /// <summary>
    /// Represents an interface for objects that have an ItemId.
    /// </summary>
    public interface IHasItemId
    {
        /// <summary>
        /// Gets or sets the ItemId.
        /// </summary>
        /// <value>
        /// The ItemId.
        /// </value>
        Guid? ItemId { get; set; }
    }
}
