using System.Collections.Generic;
using Quaberia.SAAS.DDTrackPlus.Model;

namespace Quaberia.SAAS.DDTrackPlus.Interfaces
{
    /// <summary>
    /// A record read from an import file, with its external id and the errors it collected.
    /// </summary>
    public interface IImportable
    {
        string ExternalID { get; set; }

        List<Error> Errors { get; set; }
    }
}
