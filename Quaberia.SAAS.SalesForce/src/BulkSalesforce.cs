/*
 * Runs one Salesforce bulk job per execution. It connects, opens a job for the chosen operation
 * and object, uploads each input file's full text as its own batch, closes the job, waits for it
 * to finish, and then writes each batch's result if an output location is set. RunInternal sets
 * JobId and BatchIds, and OutputResults and OutputBatchResult read them, so result output only
 * makes sense after the uploads in the same run. Any exception is logged and sets the result to
 * Fail, and an object wrapping the output location is returned either way.
 */
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core;
using Quaberia.Core.Objects;
using Quaberia.SAAS.SalesForce.Helpers;
using Quaberia.SAAS.SalesForce.Objects;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using File = System.IO.File;

namespace Quaberia.SAAS.SalesForce
{
	/// <summary>
	/// Task used to perform a bulk operation against a Salesforce object
	/// </summary>
	[Serializable]
	[Task("Bulk Salesforce Operation", "Workflow")]
	[HelpLink("salesforce/bulk-operation.html")]
	public class BulkSalesforce : BulkSalesforceBase
	{
		/// <summary>
		/// Set when RunInternal starts the job, and needed later for every batch result lookup.
		/// </summary>
		protected string JobId { get; set; }

		/// <summary>
		/// Holds one id per uploaded file, in upload order, so each batch's result can be fetched
		/// and written separately.
		/// </summary>
		protected List<string> BatchIds { get; set; }

		/// <summary>
		/// Set in OutputResults. True when the output location is a URI value, which names a folder
		/// that gets one file per batch. False when it is a file path.
		/// </summary>
		protected bool OutputToFolder { get; set; }

		#region Properties

		/// <summary>
		/// Gets or sets the operation type.
		/// </summary>
		/// <value>The operation type.</value>
		[Category("Salesforce Settings")]
		[DisplayName("Operation Type")]
		[Description("The operation to perform against Salesforce.")]
		public OperationTypeEnum OperationType { get; set; }

		/// <summary>
		/// The files to input to the job.
		/// </summary>
		/// <value>The input files.</value>
		[Category("Salesforce Settings")]
		[DisplayName("Input File(s)")]
		[Description("Input file(s) to import to Salesforce.")]
		public QuaberiaObject InputFiles { get; set; }

		/// <summary>
		/// Gets or sets the object type.
		/// </summary>
		/// <value>The object type.</value>
		[Category("Salesforce Settings")]
		[DisplayName("Object Type")]
		[Description("The type of object you are using with Salesforce.")]
		public QuaberiaObject ObjectType { get; set; }

		/// <summary>
		/// Gets or sets the external id.
		/// </summary>
		/// <value>The external id.</value>
		[Category("Salesforce Settings")]
		[DisplayName("External ID")]
		[Description("The external id of the object used for insert operations.")]
		public QuaberiaObject ExternalId { get; set; }

		/// <summary>
		/// Gets or sets the output location if any.
		/// </summary>
		/// <value>The output location.</value>
		[Category("Salesforce Settings")]
		[DisplayName("Output Location")]
		[Description("The file or folder to write operation results to.")]
		public QuaberiaObject OutputLocation { get; set; }

		#endregion Public Properties

		/// <summary>
		/// Initializes a new instance of the <see cref="BulkSalesforce" /> class.
		/// </summary>
		public BulkSalesforce()
		{
			Name = "Bulk Salesforce Operation";

			OperationType = OperationTypeEnum.insert;
			InputFiles = new QuaberiaObject(QuaberiaObjectType.FileValue);
			ObjectType = new QuaberiaObject(QuaberiaObjectType.StaticValue);
			ExternalId = new QuaberiaObject(QuaberiaObjectType.StaticValue);
			OutputLocation = new QuaberiaObject(QuaberiaObjectType.UriValue);
		}

		protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			progress.Update(0);

			var output = new QuaberiaObject((object)OutputLocation);

			// Reset before connecting so that ids from an earlier run are never written out again.
			BatchIds = new List<string>();

			try
			{
				// A failed connection sets Fail without throwing, so the catch block is skipped.
				if (Connect())
				{
					var apiHelper = new ApiHelper(null, Connection, null, log);
					JobId = apiHelper.StartBulkJob(OperationType, (string)ObjectType, ConcurrencyMode, (string)ExternalId, ContentType);

					foreach (var inputFile in (List<QuaberiaObject>)InputFiles)
					{
						// Missing files are skipped with a warning rather than failing the job.
						// Only FileValue entries are checked, and other kinds are opened directly.
						if (inputFile.Type == QuaberiaObjectType.FileValue && !File.Exists((string)inputFile))
						{
							Parent.Log.Warning($"The input file {inputFile} does not exist. It will not be uploaded to Salesforce.");
							continue;
						}

						// The whole file is read into memory and sent as a single batch, so each
						// file maps to exactly one batch id.
						using (var stream = inputFile.OpenRead("Input File"))
						{
							using (var streamReader = new StreamReader(stream, RunTime.DefaultEncoding))
								BatchIds.Add(apiHelper.UploadBulkBatch(JobId, streamReader.ReadToEnd(), ContentType));
						}
					}

					apiHelper.EndBulkJob(JobId, ContentType);

					// wait for the job to complete
					apiHelper.WaitForBulkJobCompletion(JobId, ContentType);

					// Success is set only after results are written, so an error while writing
					// output still ends in Fail.
					OutputResults(apiHelper);

					LastResult = ResultCode.Success;
				}
				else
				{
					LastResult = ResultCode.Fail;
				}
			}
			catch (Exception ex)
			{
				log.Error(ex);
				LastResult = ResultCode.Fail;
			}

			progress.Complete();
			return output;
		}

		private void OutputResults(ApiHelper apiHelper)
		{
			// In folder mode the location itself is the directory. Otherwise its parent is used,
			// for example "C:\out\result.xml" gives "C:\out". Either directory is created if
			// missing.
			string outputDir = (string)OutputLocation;
			if (!string.IsNullOrEmpty(outputDir))
			{
				if (OutputLocation.Type == QuaberiaObjectType.UriValue)
					OutputToFolder = true;
				else
				{
					outputDir = Path.GetDirectoryName((string)OutputLocation);
					OutputToFolder = false;
				}

				if (!Directory.Exists(outputDir))
					Directory.CreateDirectory(outputDir);
			}

			// With an empty location, batch results are never fetched.
			if (!string.IsNullOrEmpty((string)OutputLocation))
				foreach (var batchId in BatchIds)
					OutputBatchResult(apiHelper, batchId);
		}

		private void OutputBatchResult(ApiHelper apiHelper, string batchId)
		{
			string result = apiHelper.GetBulkBatchResult(JobId, batchId, ContentType);

			if (OutputToFolder)
			{
				// For batch "B1" with XML content this gives "B1.xml" inside the output folder.
				var fileName = $"{batchId}.{ContentType.ToString().ToLower()}";
				fileName = Path.Combine((string)OutputLocation, fileName);
				File.WriteAllText(fileName, result);
			}
			else
			{
				// In file mode, every batch writes through OpenWrite to the same single output
				// location.
				using (var stream = OutputLocation.OpenWrite("Output Location", false, null, true))
				using (var streamWriter = new StreamWriter(stream, RunTime.DefaultEncoding))
					streamWriter.Write(result);
			}
		}
	}
}
