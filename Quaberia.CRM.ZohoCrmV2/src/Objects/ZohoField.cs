namespace Quaberia.CRM.ZohoCrmV2.Objects
{
	/// <summary>
	/// A named field of an object; a null value is an empty field.
	/// </summary>
	public class ZohoField
	{
		public string Name { get; set; }
		public ZohoBaseValue Value { get; set; }
	}

	/// <summary>
	/// Why a record was not imported.
	/// </summary>
	public class ZohoError
	{
		public string Name { get; set; }
		public string Description { get; set; }
	}
}
