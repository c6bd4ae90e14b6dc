/*
 * Contract for an imported record: an external ID, the list of errors collected for it, and a
 * method returning its internal ID.
 */
using System.Collections.Generic;
using Quaberia.Ecommerce.ManoMano.Objects;

namespace Quaberia.Ecommerce.ManoMano.Interfaces
{
    #pragma warning disable CS1591
    public interface IImportObject
    {

        #region Properties

        string ExternalID { get; set; }
        List<Error> Errors { get; set; }

        #endregion

        #region Methods

        string GetInternalID();

        #endregion
    }
    #pragma warning restore CS1591
}
