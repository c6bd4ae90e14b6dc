/*
 * Contract for imported records carrying an external ID and errors; implementers decide when
 * errors serialize.
 */
using System.Collections.Generic;
using Quaberia.SAAS.Mintsoft.API.Model;

namespace Quaberia.SAAS.Mintsoft.Interfaces
{
    public interface IImportModel
    {
        string ExternalID { get; set; }
        List<Error> Errors { get; set; }
        bool ShouldSerializeErrors();
    }
}
