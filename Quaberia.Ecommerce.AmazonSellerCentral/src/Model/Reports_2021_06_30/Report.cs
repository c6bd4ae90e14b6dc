namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Reports_2021_06_30
{
	/// <summary>
	/// The state of a requested report; ReportDocumentId is set once it is DONE.
	/// </summary>
	public class Report
	{
		public ProcessingStatusEnum ProcessingStatus { get; set; }

		public string ReportDocumentId { get; set; }

		public enum ProcessingStatusEnum
		{
			CANCELLED = 1,
			DONE = 2,
			FATAL = 3,
			IN_PROGRESS = 4,
			IN_QUEUE = 5
		}
	}
}
