/*
 * Exports B2B Wave categories to XML by fetching categories.json, filtered by an exact name_eq
 * match when a name is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.B2BWave.Objects;

namespace Quaberia.Ecommerce.B2BWave.Tasks
{
	/// <summary>
	/// Export categories from B2B wave to a .xml file
	/// </summary>
	[Serializable]
	[HelpLink("b2b-wave/export-categories.html")]
	[Task("Export Categories", "Workflow")]
	public class ExportCategories : B2BWaveBaseExportTask<Category>
	{
		[Category("Filter Settings")]
		[DisplayName("Name")]
		[Description("Optionally filter the export from B2B Wave by category name.")]
		public QuaberiaObject CategoryName { get; set; }

		/// <summary>
		/// Passes categories to the base, which builds the default output file name from it.
		/// </summary>
		public ExportCategories() : base("categories")
		{
			Name = "Export Categories";
			CategoryName = new QuaberiaObject(QuaberiaObjectType.StaticValue);
		}

		protected override string Resource()
		{
			return "categories.json";
		}

		protected override Dictionary<string, List<string>> Parameters()
		{
			Dictionary<string, List<string>> parameters = base.Parameters();

			// When CategoryName has no value no filter is added, so all categories are requested.
			if (CategoryName.HasValue)
			{
				parameters.Add("name_eq", new List<string> { (string)CategoryName });
			}

			return parameters;
		}
	}
}
