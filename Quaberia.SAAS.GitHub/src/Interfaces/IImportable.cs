using System.Collections.Generic;
using Quaberia.SAAS.GitHub.Model;

namespace Quaberia.SAAS.GitHub.Interfaces
{
    /// <summary>
    /// Interface implemented by all objects that can be imported.
    /// </summary>
    public interface IImportable
    {
        /// <summary>
        /// Gets or sets a unique identifier used to external refer to an object.
        /// </summary>
        string ExternalID { get; set; }

        /// <summary>
        /// Gets or sets the errors.
        /// </summary>
        List<Error> Errors { get; set; }
    }
}
