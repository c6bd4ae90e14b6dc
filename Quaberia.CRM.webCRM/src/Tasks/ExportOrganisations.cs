/*
 * Exports organisations through the shared export base. When main-person export is enabled, it
 * attaches one person per organisation, found by a query on the configured field and value. The
 * lookup runs once per organisation in ProcessRecord, using the inherited QueryApi and
 * ProcessMetadata. Nothing happens when either the filter field or the filter value is empty.
 */
using Quaberia.CRM.webCRM.Model;
using Quaberia.Core.Attributes;
using System.ComponentModel;
using Quaberia.CRM.webCRM.Settings;
using Quaberia.Core.Objects;

namespace Quaberia.CRM.webCRM.Tasks
{
    [Task("Export Organisations", "Workflow")]
    [HelpLink(Consts.HelpLink.ExportOrganisations)]
    public class ExportOrganisations : webCRMExportBase<Organisation>
    {
        [Category("Export Settings")]
        [DisplayName("Main Person Settings")]
        [Description("Settings to control if the main person per organisation is exported.")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ExportMainPersonSettings ExportMainPersonSettings { get; set; }

        public ExportOrganisations() : base("Organisations", "Organisation", Consts.Default.ExportOrganisationsOutputFile) 
        {
            Name = Consts.Task.ExportOrganisations;
            ExportMainPersonSettings = new ExportMainPersonSettings();
        }

        internal override void ProcessRecord(Organisation t)
        {
            if (ExportMainPersonSettings.ExportMainPerson)
            {
                string filterField = (string)ExportMainPersonSettings.FilterField;
                string filterValue = (string)ExportMainPersonSettings.FilterValue;
                if (!string.IsNullOrEmpty(filterField) && !string.IsNullOrEmpty(filterValue))
                {
                    // Field names are brought into their Person-prefixed form: "Title" becomes
                    // "PersonTitle", while "PersonTitle" is left alone.
                    if (!filterField.StartsWith("Person"))
                    {
                        filterField = "Person" + filterField;
                    }
                    // Single quotes in the value are doubled so it stays inside the string
                    // literal; for example, it's becomes it''s. The field name is inserted as
                    // given.
                    var query = string.Format("SELECT * FROM Person WHERE PersonOrganisationId = {0} AND {1} = '{2}'", 
                        t.Id, filterField, filterValue.Replace("'", "''"));
                    Parent.Log.Debug("Looking up main person with query: " + query, LogLevelEnum.Task);
                    var persons = QueryApi.QueriesGet<Person>(1, 1, query);
                    // Only the first returned person is used. Without a match, MainPerson keeps
                    // whatever value it already had.
                    if (persons != null && persons.Count > 0)
                    {
                        t.MainPerson = persons[0];
                        ProcessMetadata(t.MainPerson);
                    }
                }
            }
        }
    }
}
