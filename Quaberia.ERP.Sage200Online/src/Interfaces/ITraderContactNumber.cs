namespace Quaberia.ERP.Sage200Online.Interfaces
{
	/// <summary>
	/// Defines ITraderContactNumber
	/// </summary>
	public interface ITraderContactNumber
	{
		/// <summary>
		/// Contact number's country dialling code
		/// </summary>
		/// <value>Contact number's country dialling code</value>
		string country_code { get; set; }

		/// <summary>
		/// Contact number's area dialling code
		/// </summary>
		/// <value>Contact number's area dialling code</value>
		string area_code { get; set; }

		/// <summary>
		/// Customer contact&#39;s subscriber number
		/// </summary>
		/// <value>Customer contact&#39;s subscriber number</value>
		string subscriber_number { get; set; }

		/// <summary>
		/// Contact number&#39;s full number
		/// </summary>
		/// <value>Contact number&#39;s full number</value>
		string full_number { get; set; }
	}
}
