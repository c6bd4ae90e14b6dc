/*
 * An upload target: its id, the URL to send to, and headers held as an untyped object.
 */
namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Uploads_2020_11_01
{
	public class UploadDestination
	{
		public string UploadDestinationId { get; set; }

		public string Url { get; set; }

		public object Headers { get; set; }
	}
}
