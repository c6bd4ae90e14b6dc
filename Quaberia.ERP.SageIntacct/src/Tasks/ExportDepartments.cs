/*
 * Configures the department export workflow task for the DEPARTMENT object with the DEPARTMENTS
 * root, keyed by DEPARTMENTID. CreatedDateFieldName is not overridden, so the base class value
 * applies.
 */
using System;
using System.Threading.Tasks;
using Quaberia.Core.Attributes;

namespace Quaberia.ERP.SageIntacct.Tasks
{
	[Task("Export Departments", "Workflow")]
	[HelpLink("sage-intacct/export-departments.html")]
	public class ExportDepartments : SageIntacctBaseExportTask
	{
		public ExportDepartments()
			: base("departments")
		{
			Name = "Export Departments";
		}

		protected override string FriendlyTypeName => "DEPARTMENT".ToLower();
		protected override string IdFieldName => "DEPARTMENTID";
		protected override string TruthRecordTypeName => "Quaberia.ERP.SageIntacct.DEPARTMENT";
		public override string ObjectName => "DEPARTMENT";
		protected override string Root => "DEPARTMENTS";
	}
}
