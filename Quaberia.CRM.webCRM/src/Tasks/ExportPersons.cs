/*
 * Exports persons through the shared export base with no per-record work, since ProcessRecord is
 * empty and adds nothing to a fetched person.
 */
using Quaberia.CRM.webCRM.Model;
using Quaberia.Core.Attributes;

namespace Quaberia.CRM.webCRM.Tasks
{
    [Task("Export Persons", "Workflow")]
    [HelpLink(Consts.HelpLink.ExportPersons)]
    public class ExportPersons : webCRMExportBase<Person>
    {
        public ExportPersons() : base("Persons", "Person", Consts.Default.ExportPersonsOutputFile) 
        {
            Name = Consts.Task.ExportPersons;
        }

        internal override void ProcessRecord(Person t)
        {
            
        }
    }
}
