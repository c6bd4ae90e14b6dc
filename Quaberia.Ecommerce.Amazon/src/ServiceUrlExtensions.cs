/*
 * Turns a ServiceUrl value into a readable country name for display, through an extension method
 * called as serviceUrl.GetChannelName().
 */
namespace Quaberia.Ecommerce.Amazon
{
	public static class ServiceUrlExtensions
	{
		/// <summary>
		/// Each listed member returns a fixed name. Any other value falls back to ToString(), which
		/// gives the member name, or the number for an undefined value: (ServiceUrl)99 gives "99".
		/// </summary>
		public static string GetChannelName(this ServiceUrl serviceUrl)
		{
			switch (serviceUrl)
			{
				case ServiceUrl.AE: return "United Arab Emirates";
				case ServiceUrl.CA: return "Canada";
				case ServiceUrl.DE: return "Germany";
				case ServiceUrl.EG: return "Egypt";
				case ServiceUrl.ES: return "Spain";
				case ServiceUrl.FR: return "France";
				case ServiceUrl.IN: return "India";
				case ServiceUrl.IT: return "Italy";
				case ServiceUrl.NL: return "Netherlands";
				case ServiceUrl.SA: return "Saudi Arabia";
				case ServiceUrl.SE: return "Sweden";
				case ServiceUrl.TR: return "Turkey";
				case ServiceUrl.UK: return "United Kingdom";
				case ServiceUrl.US: return "United States";
				default: return serviceUrl.ToString();
			}
		}
	}
}
