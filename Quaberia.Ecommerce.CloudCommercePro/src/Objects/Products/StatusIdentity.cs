using System.Xml.Serialization;



namespace Quaberia.Ecommerce.CloudCommercePro.Objects.Products

{
	/// <summary>
	/// XmlType sets the XML name to StatusId; members serialize by name, so renaming one changes
	/// the wire text.
	/// </summary>
	[XmlType("StatusId")]

	public enum StatusIdentity : int

	{



		Completed = 0, //Full

		PartCancel = 1, //Partial Import Cancelled

		PartUpdate = 2, //Partial Import Update

		PartAdd = 3, //Partial Import Add

		Enabled = 4, //Normal use like Enabled

		Disabled = 5, //Stopped

		Deleted = 6,

		Archived = 7,

		PreDelete = 8,

	}



}
