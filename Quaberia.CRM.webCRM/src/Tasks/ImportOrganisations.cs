/*
 * Sends organisation records to webCRM, choosing per record between updating an existing
 * organisation and creating a new one. The work goes through an OrganisationApi client that is
 * created lazily and rebuilt when its connection has closed. ProcessRecord is the per-record hook
 * overridden from the import base.
 */
using Quaberia.Core.Interfaces;
using Quaberia.CRM.webCRM.Api;
using Quaberia.CRM.webCRM.Model;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;

namespace Quaberia.CRM.webCRM.Tasks
{
    /// ------------------------------------------------------------------
    /// <summary>
    /// Imports Organisations into webCRM.
    /// </summary>
    /// ------------------------------------------------------------------
    ///
    [Task("Import Organisations", "Workflow")]
    [HelpLink("webcrm/import-organisations.html")]
    public class ImportOrganisations : webCRMImportBase<Organisation>
    {
        #region fields
        private OrganisationApi m_OrganisationApi;
        #endregion fields

        #region properties
        /// <summary>
        /// Creates a new OrganisationApi on first use, and again whenever the cached client's
        /// ApiClient is no longer open, so a closed connection is never reused.
        /// </summary>
        private OrganisationApi OrganisationApi
        {
            get
            {
                if (m_OrganisationApi == null || !m_OrganisationApi.ApiClient.IsOpen)
                {
                    m_OrganisationApi = new OrganisationApi(Client);
                }
                return m_OrganisationApi;
            }
        }
        #endregion properties

        #region methods
        /// <summary>
        /// Passes the record name and the default success and failure output file names to the
        /// import base.
        /// </summary>
        public ImportOrganisations()
            : base("Organisations", "webcrm_import_organisations_success.xml", "webcrm_import_organisations_fail.xml")
        {
            Name = "Import Organisations";
        }

        internal override bool ProcessRecord(Organisation record)
        {
            bool ret = false;

            // A missing Id is normalised to 0, which selects the create path below.
            if (!record.Id.HasValue)
            {
                record.Id = 0;
            }

            // Any non-zero Id is updated in place by PUT; an Id of 0 is POSTed as a new
            // organisation. Both branches return true.
            if (record.Id != 0)
            {
                OrganisationApi.OrganisationsByIdPut((int)record.Id, record);
                Parent.Log.Debug(string.Format("Organisation updated: {0}", record.Id.Value), LogLevelEnum.Task);
                ret = true;
            }
            else
            {
                OrganisationApi.OrganisationsPost(record);
                Parent.Log.Debug(string.Format("Organisation created: {0}", record.Id.Value), LogLevelEnum.Task);
                ret = true;
            }

            return ret;
        }
        #endregion methods
    }
}
