/*
 * Requires implementers to expose a readable and writable last-update timestamp.
 */
using System;

namespace Quaberia.SAAS.Workbook.Interfaces
{
    public interface ITrackModifications
    {
        DateTime UpdateDate { get; set; }
    }
}
