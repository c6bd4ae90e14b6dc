using System;
using System.ComponentModel;
using System.Linq;
using Quaberia.Core.Objects;

namespace Quaberia.CRM.ZohoCrmV2.Objects
{
	/// <summary>
	/// Defines a path to a field which contains the ID of a related record, and what module type to get the details from.
	/// </summary>
	public class RelatedRecordDefinition
	{
		[Category("Settings"), DisplayName("Path"), Description("The path to the ID of the related record (e.g. Owner.id)")]
		public QuaberiaObject Path { get; set; }

		[Category("Settings"), DisplayName("Module Name"), Description("Select the module to download records from")]
		public QuaberiaObject ModuleName { get; set; }

		/// <summary>
		/// Module defaults to contacts so a new definition only needs a path.
		/// </summary>
		public RelatedRecordDefinition() : base()
		{
			Path = new QuaberiaObject(QuaberiaObjectType.StaticValue);
			ModuleName = new QuaberiaObject(QuaberiaObjectType.StaticValue, "contacts");
		}

		/// <summary>
		/// Shown as "module - path", e.g. "contacts - Owner.id".
		/// </summary>
		public override string ToString()
		{
			return ModuleName.ToString() + " - " + Path.ToString();
		}
	}
}
