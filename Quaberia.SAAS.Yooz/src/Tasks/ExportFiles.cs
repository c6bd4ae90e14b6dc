/*
 * Task that downloads export files into a local folder. RunYoozInternal checks the folder, picks
 * one of three listing calls from the connection's organisation and the chosen export
 * configuration, sets InCount, then hands each listed result to ProcessExportResult until the run
 * is cancelled. ProcessExportResult either skips a result or writes its bytes to disk, and it
 * feeds the OutCount and ErrorCount totals that drive both the progress figure and the final
 * result code. It passes the negation of MarkFilesAsDownloaded to the download call.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using Quaberia.Core.Attributes;
using Quaberia.Core.Editors;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Yooz.OptionProviders;
using Quaberia.SAAS.Yooz.Objects;

namespace Quaberia.SAAS.Yooz.Tasks;

[Task("Export Files","Workflow")]
[HelpLink("yooz/export-files.html")]
public class ExportFiles : BaseYoozTask
{
	[Category("File Settings")]
	[DisplayName("Output Folder")]
	[Description("The folder to output the files that were exported from Yooz")]
	public QuaberiaObject OutputFolder { get; set; }


	[Category("File Settings")]
	[DisplayName("Overwrite Files")]
	[Description("Set to true to allow the task to overwrite the local copy of the file if it already exists, or false to prevent this")]
	public bool OverwriteFiles { get; set; }

	[Category("Yooz Settings")]
	[DisplayName("Download All Files")]
	[Description("Set to true to download all files, or false to skip any files that are marked as downloaded in Yooz")]
	public bool DownloadAllFiles { get; set; }

	[Category("Yooz Settings")]
	[DisplayName("Export Configuration Code")]
	[Description("Filter the export based on the export configuration that was used to produce the export files, or choose [Any]  to download files from all export configurations")]
	[Editor(typeof(DynamicOptionTypeEditor<ExportConfigurationOptionProvider, YoozConnection>), typeof(UITypeEditor))]
	public QuaberiaObject ExportConfigurationCode { get; set; }

	[Category("Yooz Settings")]
	[DisplayName("Mark Files As Downloaded")]
	[Description("Set to true to automatically mark the exported files as downloaded within Yooz")]
	public bool MarkFilesAsDownloaded { get; set; }

	/// <summary>
	/// Hidden from the settings grid; RunYoozInternal takes the organisation from the connection
	/// instead, and this value is only passed to the base Upgrade.
	/// </summary>
	[Browsable(false)]
	public QuaberiaObject OrganisationCode { get; set; }

	public ExportFiles()
	{
		Name = "Export Files";
		OutputFolder = new QuaberiaObject(QuaberiaObjectType.UriValue, "Yooz Exports");
		OverwriteFiles = false;
		DownloadAllFiles = false;
		// "[Any]" is the no-filter sentinel, which hasExportCode treats the same as an empty
		// value.
		ExportConfigurationCode = new QuaberiaObject(QuaberiaObjectType.StaticValue, "[Any]");
		MarkFilesAsDownloaded = false;
		OrganisationCode = new QuaberiaObject(QuaberiaObjectType.StaticValue, "[Global]");
	}

	protected override QuaberiaObject RunYoozInternal(IProgress progress, ILog log, QuaberiaObject input)
	{
		// The output has no value if the folder check fails; after that check it holds the folder
		// path.
		var output = new QuaberiaObject(QuaberiaObjectType.UriValue);

		//Get the output folder
		var outputFolder = (string)OutputFolder;

		//Validate the input settings
		var organisationCode = Connection.Organisation.Code;
		var exportConfigCode = (string)ExportConfigurationCode;

		// The folder is checked before any API call, so a bad setting fails the run without
		// touching the remote service.
		if (!Directory.Exists(outputFolder))
		{
			log.Error($"The value for the Output Folder setting '{outputFolder}' is not a valid folder.");
			LastResult = ResultCode.Fail;
			return output;
		}

		output.Value = outputFolder;

		//Check which export configuration filtering we need to do
		var hasOrg = !string.IsNullOrEmpty(organisationCode) && organisationCode != "[Global]";
		// For example, organisation "[Global]" with export code "ABC" gives hasOrg false and
		// hasExportCode true, which the check below rejects.
		var hasExportCode = !string.IsNullOrEmpty(exportConfigCode) && exportConfigCode != "[Any]";

		// Filtering by export configuration is only offered together with an organisation, so this
		// combination fails the run instead of ignoring the filter.
		if (hasExportCode && !hasOrg)
		{
			log.Error("A specific Organisation Code must be selected in order to filter by Export Configuration Code.");
			LastResult = ResultCode.Fail;
			return output;
		}

		Model.ExportResultList exportResults;

		if (hasOrg && hasExportCode)
		{
			exportResults = ApiClient.Exports.ListExportsForOrganisationAndExportConfiguration(organisationCode, exportConfigCode);
		}
		else if (hasOrg)
		{
			exportResults = ApiClient.Exports.ListExportsForOrganisation(organisationCode);
		}
		else
		{
			exportResults = ApiClient.Exports.ListExports();
		}

		//Update metric count
		if (DownloadAllFiles)
		{
			// With DownloadAllFiles set, every listed result is expected to be downloaded.
			InCount = exportResults.Count();
		}
		else
		{
			// A null flag counts as not downloaded, the same rule ProcessExportResult uses to skip
			// results, so InCount matches the results it will try.
			InCount = exportResults.Count(e => e.AlreadyDownloaded == null || e.AlreadyDownloaded == false);
		}

		foreach (var exportResult in exportResults)
		{
			//Check the cancelled flag
			if (progress.Cancelled) { break; }

			ProcessExportResult(exportResult, outputFolder);

			//Update progress
			if (InCount > 0)
			{
				// For example, OutCount 3 and ErrorCount 1 against InCount 8 gives 4 / 8 * 100 =
				// 50. Files skipped because they already exist are counted in neither total, so
				// they do not move this figure.
				Parent.Progress.Update((int)((float)(OutCount+ErrorCount) / InCount * 100));
			}
		}

		// No saved files is reported as NoRecordsProcessed rather than Success, even when nothing was
		// eligible to download.
		LastResult = progress.Cancelled ? ResultCode.Cancelled :
					 OutCount > 0 ? ResultCode.Success : ResultCode.NoRecordsProcessed;
		return output;
	}

	/// <summary>
	/// Checks run in this order: downloaded flag, name, id, folder containment, existing file. Only
	/// missing data or an escaping path adds to ErrorCount; the other skips change no counter.
	/// </summary>
	private void ProcessExportResult(Model.ExportResult exportResult, string outputFolder)
	{
		//Check if we should download this file
		if (!DownloadAllFiles)
		{
			// A null flag is treated as not downloaded, so that result is still fetched.
			if (exportResult.AlreadyDownloaded != null && exportResult.AlreadyDownloaded == true)
			{
				Parent.Log.Debug($"Skipping file '{exportResult.Name}', it is marked as downloaded in Yooz");
				return;
			}
		}

		//Name is required
		if (string.IsNullOrEmpty(exportResult.Name))
		{
			Parent.Log.Error($"Skipping a file with no name");
			ErrorCount++;
			return;
		}

		//GenratedFileId required
		if (exportResult.GeneratedFileId == null)
		{
			Parent.Log.Error($"Skipping file '{exportResult.Name}', there is no generatedFileId");
			ErrorCount++;
			return;
		}


		//Check for an existing file
		var filePath = Path.Combine(outputFolder, exportResult.Name);
		// Must run before File.Exists and the write. For example, a name such as "..\x.csv"
		// resolves outside the folder and is rejected here.
		if (!IsInsideFolder(outputFolder, filePath))
		{
			Parent.Log.Error($"Skipping file '{exportResult.Name}', its name resolves to a location outside the output folder '{outputFolder}'");
			ErrorCount++;
			return;
		}

		// When overwriting is allowed, File.WriteAllBytes replaces any existing file of the same
		// name.
		if (!OverwriteFiles)
		{
			if (File.Exists(filePath))
			{
				Parent.Log.Warning($"Skipping file '{exportResult.Name}', it already exists in the output folder '{outputFolder}'");
				return;
			}
		}

		//Save the file to disk
		File.WriteAllBytes(filePath, ApiClient.Exports.DownloadExportFile(exportResult.GeneratedFileId.Value, !MarkFilesAsDownloaded));

		//Update metrics
		OutCount++;
	}

	/// <summary>
	/// The trailing separator stops a sibling folder from matching by prefix: with folder "C:\out",
	/// "C:\outx\a.csv" fails while "C:\out\a.csv" passes. The comparison ignores case.
	/// </summary>
	private static bool IsInsideFolder(string folder, string path)
	{
		var basePath = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
		return Path.GetFullPath(path).StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
	}
	/// <summary>
	/// Hands the hidden OrganisationCode to the base Upgrade overload.
	/// </summary>
	public override void Upgrade(Version serializedVersion)
	{
		Upgrade(serializedVersion, OrganisationCode);
	}
}
