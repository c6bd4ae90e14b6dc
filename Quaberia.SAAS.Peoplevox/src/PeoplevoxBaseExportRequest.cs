using Quaberia.Core.Objects;
using Quaberia.SAAS.Peoplevox.PVXService;
using System.Collections.Generic;
using Quaberia.SAAS.Peoplevox.Objects;
using Quaberia.SAAS.Peoplevox.Helpers;

namespace Quaberia.SAAS.Peoplevox
{
    /// <summary>
    /// Export through the service's GetData call, using search clauses only; the filter argument is
    /// not sent.
    /// </summary>
    public abstract class PeoplevoxBaseExportRequest<PVXObject, ListOfPVXObject> : PeoplevoxBaseExport<PVXObject, ListOfPVXObject>
        where PVXObject : BaseObject, new()
        where ListOfPVXObject : List<PVXObject>, new()
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PeoplevoxBaseExportRequest"/> class.
        /// </summary>
        /// <param name="template">The template.</param>
        public PeoplevoxBaseExportRequest(string template)
            : base(template)
        {

        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the response.
        /// </summary>
        /// <param name="itemsPerPage">The items per page.</param>
        /// <param name="pageNo">The page no.</param>
        /// <param name="search">The search.</param>
        /// <param name="filter">The filter</param>
        /// <returns></returns>
        protected override IntegrationResponse GetResponse(int itemsPerPage, int pageNo, string search, string filter)
        {
            var getRequest = new GetRequest
            {
                ItemsPerPage = itemsPerPage,
                PageNo = pageNo,
                SearchClause = search,
                TemplateName = Template(),
            };

            return PeoplevoxConnection.Client.GetData(PeoplevoxConnection.Credentials, getRequest);
        }

        /// <summary>
        /// Gets the items per page.
        /// </summary>
        /// <param name="itemsPerPage">The items per page.</param>
        /// <returns></returns>
        protected override int GetItemsPerPage(int itemsPerPage)
        {
            // Page sizes above 100 are reduced to 100 with a warning; smaller values pass through
            // unchanged.
            if (itemsPerPage > 100)
            {
                Log.Warning($"Limiting the number of items per page to 100...");
                return 100;
            }

            return itemsPerPage;
        }

        /// <summary>
        /// Gets the search clause.
        /// </summary>
        /// <returns></returns>
        protected override string GetSearchClause()
        {
            // Passing no date field and no date means this export never adds a rolling date
            // condition.
            return PeoplevoxApiHelper.ConvertSearchClausesToExportSettingString(SearchClauses, null, null, PeoplevoxConnection, Template(), false);
        }

        #endregion
    }
}
