/*
 * Supplies, as the place to load dashboard elements from, the assembly that contains this editor
 * class, obtained through Assembly.GetExecutingAssembly.
 */
using System.Reflection;
using Quaberia.Core.Editors;
using Quaberia.Dashboards.Core.Editors;

namespace Quaberia.Dashboards.Salesforce.Editors
{
	public class SalesforceDashboardTypeEditor : DashboardTypeEditor
	{
		#region Public Properties

		public override Assembly LoadDashboardElementsFrom
		{
			get { return Assembly.GetExecutingAssembly(); }
		}

		#endregion
	}
}
