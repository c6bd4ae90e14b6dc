/*
 * Contract for importable records: an external ID, the collected errors, and whether the record
 * already exists.
 */
using System.Collections.Generic;
using Quaberia.Ecommerce.Bluepark.Model;

namespace Quaberia.Ecommerce.Bluepark.Interfaces
{
    public interface IImportable
    {
        string ExternalID { get; set; }
        List<Error> Errors { get; set; }
        bool Exists { get; set; }
    }
}
