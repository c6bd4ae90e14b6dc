/*
 * Lets export code filter any record by its creation or last-modification time.
 */
using System;

namespace Quaberia.Ecommerce.ManoMano.Interfaces
{
    public interface IExportDateFilterableObject
    {
        #region Methods

        DateTime GetCreatedAt();
        DateTime GetModifiedAt();

        #endregion
    }
}
