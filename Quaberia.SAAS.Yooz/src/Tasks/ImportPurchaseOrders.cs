/*
 * Task that uploads a purchase order file to a specific organisation. It has no global import to
 * fall back on, so an empty code or "[Global]" cannot be used.
 */
using Quaberia.Core.Attributes;
using Quaberia.SAAS.Yooz.Model;
using System.IO;
using System;

namespace Quaberia.SAAS.Yooz.Tasks;

[Task("Import Purchase Orders", "Workflow")]
[HelpLink("yooz/import-purchase-orders.html")]
public class ImportPurchaseOrders : BaseYoozFileImportTask
{
	public ImportPurchaseOrders() : base()
	{
		Name = "Import Purchase Orders";
	}

	protected override ImportProcessedResponse UploadFile(Stream inputStream, string filename, string organisationCode, string importConfigCode)
	{
		if (!string.IsNullOrEmpty(organisationCode) && organisationCode != "[Global]")
		{
			return ApiClient.Imports.ImportPurchaseOrders(organisationCode, inputStream, filename, importConfigCode);
		}
		else
		{
			// Throws instead of returning, so a missing or global organisation fails this upload
			// rather than being sent.
			throw new Exception("A specific organisation code must be selected in the task settings");
		}
	}
}
