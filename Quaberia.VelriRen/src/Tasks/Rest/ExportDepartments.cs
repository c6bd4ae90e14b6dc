/*
 * Defines the workflow task that exports departments, using the shared REST export base unchanged
 * apart from its display name.
 */
using Quaberia.VelriRen.Objects.Rest;
using Quaberia.Core.Attributes;
using ComparisonEnum = Quaberia.VelriRen.Objects.Rest.ComparisonEnum;
using TaskAttribute = Quaberia.Core.Attributes.TaskAttribute;

namespace Quaberia.VelriRen.Tasks.Rest
{
    [Task("Export Departments", "Workflow")]
    [HelpLink("velriren/export-departments.html")]
    public class ExportDepartments : BaseVelriRenRestExport<SystemDepartment>
    {
        public ExportDepartments()
        {
            Name = "Export Departments";
        }
    }
}
