/*
 * Extends BaseResult with the Id and SyncToken of a record found by LookupHelper.RecordExists.
 */
using Intuit.Ipp.Core;
using Intuit.Ipp.Data;
using Intuit.Ipp.DataService;
using Quaberia.Core.Interfaces;

namespace Quaberia.SAAS.QuickBooksOnline.Objects
{
    public class LookupResult : BaseResult
    {
        #region Public Members
        public string Id { get; set; }
        public string SyncToken { get; set; }
        #endregion
    }
}
