/*
 * Sends person records to webCRM, first checking that each new person can be attached to an
 * organisation and has a last name. ValidateRecord may fill in OrganisationId from the nested
 * Organisation, so it changes the record that ProcessRecord later sends. ProcessRecord then
 * creates or updates each person through a lazily created PersonApi client.
 */
using Quaberia.Core.Interfaces;
using Quaberia.CRM.webCRM.Model;
using Quaberia.CRM.webCRM.Api;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;

namespace Quaberia.CRM.webCRM.Tasks
{
    [Task("Import Persons", "Workflow")]
    [HelpLink("webcrm/import-persons.html")]
    public class ImportPersons : webCRMImportBase<Person>
    {
        #region fields
        private PersonApi m_PersonApi;
        #endregion fields

        #region properties
        /// <summary>
        /// Rebuilt when unset or when its ApiClient has closed.
        /// </summary>
        private PersonApi PersonApi
        {
            get
            {
                if (m_PersonApi == null || !m_PersonApi.ApiClient.IsOpen)
                {
                    m_PersonApi = new PersonApi(Client);
                }
                return m_PersonApi;
            }
        }
        #endregion properties

        #region methods
        public ImportPersons()
            : base("Persons", "webcrm_import_persons_success.xml", "webcrm_import_persons_fail.xml")
        {
            Name = "Import Persons";
        }

        /// <summary>
        /// Only records without an Id are checked here. A record that already has one passes, as
        /// long as nothing was added to its Errors earlier.
        /// </summary>
        internal override bool ValidateRecord(Person record)
        {
            if (!record.Id.HasValue)
            {
                // If it is a new person then this is added to an organisation
                if (!record.OrganisationId.HasValue)
                {
                    if(record.Organisation != null)
                    { 
                        // OrganisationId is resolved in this order: an existing OrganisationId,
                        // then the nested Organisation's Id, then a lookup of the nested
                        // Organisation. After the lookup, its Id is copied only when LookupRecord
                        // returns true.
                        if (record.Organisation.Id.HasValue)
                        {
                            record.OrganisationId = record.Organisation.Id;
                        }
                        else if(LookupRecord(record.Organisation))
                        {
                            record.OrganisationId = record.Organisation.Id;
                        }
                    }

                    // If every route failed, an error is recorded but checking continues, so the
                    // LastName error can be reported as well.
                    if (!record.OrganisationId.HasValue)
                    {
                        record.Errors.Add("New Persons require an OrganisationId, or an Organisation with either an Id or lookup values");
                    }
                }

                // this is alway required
                if(string.IsNullOrEmpty(record.LastName))
                {
                    record.Errors.Add("New Persons require a LastName");
                }
            }

            // Valid only when no error messages were collected. For example, a new person with
            // neither an organisation nor a LastName carries two errors and is rejected.
            return record.Errors.Count == 0;
        }

        internal override bool ProcessRecord(Person record)
        {
            bool ret = false;

            // Same create-or-update rule as for organisations: a null Id becomes 0 and is POSTed,
            // while a non-zero Id is sent by PUT to that person.
            if(!record.Id.HasValue)
            {
                record.Id = 0;
            }

            if(record.Id != 0)
            {
                PersonApi.PersonsByIdPut((int)record.Id, record);
                Parent.Log.Debug(string.Format("Person updated: {0}", record.Id.Value), LogLevelEnum.Task);
                ret = true;
            }
            else
            {
                PersonApi.PersonsPost(record);
                Parent.Log.Debug(string.Format("Person created: {0}", record.Id.Value), LogLevelEnum.Task);
                ret = true;
            }
            
            return ret;
        }
        #endregion methods
    }   // class
}   // namespace
