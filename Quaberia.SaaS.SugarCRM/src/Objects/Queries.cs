using System.Collections.Generic;
using System.ComponentModel;
using Quaberia.Core.Objects;

namespace Quaberia.SaaS.SugarCRM.Objects
{
	/// <summary>
	/// The module and the fields a query reads; for a sub-query also the link field that relates
	/// its records to the parent record.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class FieldList
	{
		public string ModuleName { get; set; }

		public List<string> Fields { get; set; }

		public string LinkFieldName { get; set; }

		public FieldList()
		{
			ModuleName = string.Empty;
			Fields = new List<string>();
			LinkFieldName = string.Empty;
		}
	}

	/// <summary>
	/// What a query and its sub-queries share: the fields read, the criteria, the XML element names
	/// and the sub-queries run for each record.
	/// </summary>
	public abstract class BaseQuery
	{
		[DisplayName("Fields")]
		[Description("The module and the fields to read.")]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public FieldList FieldList { get; set; }

		[DisplayName("Criteria")]
		[Description("The SQL where clause the records must meet e.g. accounts.name = 'Acme'.")]
		public QuaberiaObject Criteria { get; set; }

		[DisplayName("XML Root Name")]
		public QuaberiaObject XmlRootName { get; set; }

		[DisplayName("XML Row Name")]
		public QuaberiaObject XmlRowName { get; set; }

		[DisplayName("Sub Queries")]
		[Description("The related records to read for each record.")]
		public List<SubQuery> SubQueries { get; set; }

		protected BaseQuery()
		{
			FieldList = new FieldList();
			Criteria = new QuaberiaObject(QuaberiaObjectType.StaticValue, string.Empty);
			XmlRootName = new QuaberiaObject("Rows");
			XmlRowName = new QuaberiaObject("Row");
			SubQueries = new List<SubQuery>();
		}
	}

	/// <summary>
	/// The query of the records of one module.
	/// </summary>
	public class RootQuery : BaseQuery
	{
		[DisplayName("Order")]
		[Description("The SQL order by clause e.g. accounts.name.")]
		public QuaberiaObject Order { get; set; }

		[DisplayName("Include Deleted")]
		public bool IncludeDeleted { get; set; }

		/// <summary>The module of task settings saved before 1.5.54, moved into FieldList by Upgrade.</summary>
		[Browsable(false)]
		public QuaberiaObject ModuleName { get; set; }

		/// <summary>The fields of task settings saved before 1.5.54, moved into FieldList by Upgrade.</summary>
		[Browsable(false)]
		public QuaberiaObject Fields { get; set; }

		public RootQuery()
		{
			Order = new QuaberiaObject(QuaberiaObjectType.StaticValue, string.Empty);
		}
	}

	/// <summary>
	/// The records related to each record of the parent query through a link field.
	/// </summary>
	public class SubQuery : BaseQuery
	{
		[DisplayName("ID Field")]
		[Description("The field of the parent record that holds its id.")]
		public string IdField { get; set; }

		public SubQuery()
		{
			IdField = "id";
			XmlRootName = new QuaberiaObject("SubRows");
			XmlRowName = new QuaberiaObject("SubRow");
		}
	}
}
