/*
 * Task that posts feedback documents in pages. Each record goes through PreValidateRecord, and the
 * records that pass are sent in groups of PageSize by ProcessRecords. PreventReprocessing is
 * switched on in the constructor.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.SAAS.Yooz.Model;

namespace Quaberia.SAAS.Yooz.Tasks;

[Task("Import Feedback", "Workflow")]
[HelpLink("yooz/import-feedback.html")]
public class ImportFeedback : BaseYoozImportTask<Document>
{
	private int _pageSize;

	[Category("Yooz Settings")]
	[DisplayName("Page Size")]
	[Description("The maximum number of records to send to the Yooz API in a single batch")]
	public int PageSize
	{
		get => _pageSize;
		// Values of zero or below are stored as 1, for example 0 or -5 becomes 1, so a page never
		// has a size below 1.
		set
		{
			if (value > 0)
			{
				_pageSize = value;
			}
			else
			{
				_pageSize = 1;
			}
		}
	}

	public ImportFeedback() : base("import_feedback")
	{
		Name = "Import Feedback";
		PageSize = 100;
		PreventReprocessing = true;
	}

	protected override int GetPageSize()
	{
		return PageSize;
	}
	protected override bool PreValidateRecord(Document record)
	{

		if(string.IsNullOrEmpty(record.YoozNumber))
		{
			LogError(record, "A YoozNumber must be provided for the document", "PreValidation");
			return false;
		}

		// A document must carry at least one of these: an action, a non-empty FieldsToUpdate list
		// or a non-empty MessagesToAdd list.
		if(record.Action == null)
		{
			if(record.FieldsToUpdate == null || record.FieldsToUpdate.Count == 0)
			{
				if(record.MessagesToAdd == null || record.MessagesToAdd.Count == 0)
				{
					LogError(record, "An Action, FieldsToUpdate or MessagesToAdd must be provided for the document", "PreValidation");
					return false;
				}
			}
		}

		return true;


	}
	protected override void ProcessRecords(List<Document> page)
	{
		// The page list itself becomes the request's documents, so it is sent as one batch.
		var feedback = new Feedback
		{
			Documents = page
		};

		ApiClient.Feedbacks.PostFeedback(feedback);
	}
}
