/*
 * Exports one Zoho CRM module's records to an XML file, page by page. It exports all records,
 * those modified after ExportFrom, or those matching a search filter. Before each record is
 * serialized it gets an external id from the Truth store. It can also be refetched whole to
 * include subform data and can gain fetched related records, added as extra fields along
 * configured paths. Per-run state (the API wrapper, path map, warned paths and record cache) is
 * rebuilt at the start of each run. A run that is not cancelled moves ExportFrom to the newest
 * Modified_Time seen, so the next run continues from there.
 */
using System;
using System.Collections.Generic;
using Quaberia.Core.Objects;
using Quaberia.Core.Interfaces;
using System.ComponentModel;
using System.Xml;
using System.Drawing.Design;
using Quaberia.CRM.ZohoCrmV2.Client;
using Quaberia.Core;
using System.Xml.Serialization;
using Quaberia.CRM.ZohoCrmV2.Objects;
using System.Linq;
using Quaberia.Core.Extensions;
using Quaberia.Core.Editors;
using Quaberia.Core.TypeConverters;
using Quaberia.Core.Attributes;

namespace Quaberia.CRM.ZohoCrmV2.Tasks
{
	[HelpLink("zoho-crm/export-records.html")]
	[Task("Export Records", "Workflow")]
	[Serializable]
	public class ExportRecords : BaseZohoCrmV2Task
	{
		[Category("Zoho CRM Settings")]
		[DisplayName("Module Name")]
		[Description("Select the module to download records from")]
		public QuaberiaObject ModuleName { get; set; }

		[Category("Zoho CRM Settings")]
		[DisplayName("Output File")]
		[Description("The XML file to output the exported records to")]
		public QuaberiaObject OutputFile { get; set; }

		[Category("Zoho CRM Settings")]
		[DisplayName("Export All")]
		[Description("Set to true to export all records, or false to only export those created or modified since the date in the 'Export From' setting")]
		public bool ExportAll { get; set; }

		[Category("Zoho CRM Settings")]
		[DisplayName("Export From")]
		[Description("The date to download new and modified records from. This will update automatically when the task runs")]
		public DateTime ExportFrom { get; set; }

		[Category("Zoho CRM Settings")]
		[DisplayName("Export Subform Records")]
		[Description("Set to true if your module contains one or more subforms that you would like to export records from")]
		public bool ExportSubformRecords { get; set; }

		[Category("Zoho CRM Settings")]
		[DisplayName("Filter")]
		[Description("Specify criteria to filter the downloaded records e.g. ((Last_Name:equals:Smith) and (Company:starts_with:Quaberia))")]
		public QuaberiaObject Filter { get; set; }

		[Category("Zoho CRM Settings")]
		[DisplayName("Page Size")]
		[Description("The number of records to fetch in each batch (max 200)")]
		public int PageSize { get; set; }

		[Category("Zoho CRM Settings")]
		[DisplayName("Related Records")]
		[Description("Settings for exporting related records from other modules.")]
		[Editor(typeof(CustomCollectionEditor), typeof(UITypeEditor))]
		[TypeConverter(typeof(ListConverter<RelatedRecordDefinition>))]
		public List<RelatedRecordDefinition> RelatedRecords { get; set; }

		public ExportRecords()
			: base()
		{
			this.Name = "Export Records";

			this.ModuleName = new QuaberiaObject(QuaberiaObjectType.StaticValue, "contacts");
			this.OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "zoho_export_records.xml");
			this.ExportAll = false;
			this.ExportFrom = DateTime.Today;
			this.ExportSubformRecords = false;
			this.Filter = new QuaberiaObject(QuaberiaObjectType.StaticValue);
			this.PageSize = 200;
			this.RelatedRecords = new List<RelatedRecordDefinition>();
		}

		/// <summary>
		/// Separates node names in a related record path, such as "Account_Name/id".
		/// </summary>
		const string PathSeparator = "/";

		private RecordsApi _api;
		/// <summary>
		/// Maps each configured path to its related module; if a path is configured twice, the
		/// later definition's module wins.
		/// </summary>
		private Dictionary<string, string> _workingRelatedRecords;
		/// <summary>
		/// Paths already warned about as missing, so each such path is logged once per run.
		/// </summary>
		private List<string> _invalidRelatedRecordPaths;
		/// <summary>
		/// Keyed by (module, id), so a related record referenced by many exported records is
		/// fetched once per run.
		/// </summary>
		private Dictionary<Tuple<string, long>, ZohoObject> _relatedRecordCache;

		protected override QuaberiaObject RunZohoCrmInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			string workingModuleName = this.ModuleName;
			string filter = this.Filter;
			// The stored value is the newest Modified_Time from the last run; adding one second
			// moves the lower bound just past it.
			DateTime exportFrom = this.ExportFrom.ToUniversalTime().AddSeconds(1);
			// Starts at the stored value and is only ever raised by newer record times.
			DateTime newExportFrom = this.ExportFrom;
			_workingRelatedRecords = new Dictionary<string, string>();
			_invalidRelatedRecordPaths = new List<string>();
			_relatedRecordCache = new Dictionary<Tuple<string, long>, ZohoObject>();

			foreach (RelatedRecordDefinition def in this.RelatedRecords)
			{
				_workingRelatedRecords[def.Path] = def.ModuleName;
			}

			try
			{
				XmlWriterSettings settings = new XmlWriterSettings()
				{
					Indent = true,
					Encoding = RunTime.DefaultEncoding,
					CloseOutput = true,
					CheckCharacters = false
				};

				// CloseOutput on the writer means disposing the writer also closes this stream.
				using (var xmlStream = OutputFile.OpenWrite("Output File", false, null, true))
				using (var writer = System.Xml.XmlWriter.Create(xmlStream, settings))
				{
					WriteStartDocument(writer, workingModuleName);

					// Serializes each record as its own element under the Records root.
					XmlSerializer xmlSerializer = new XmlSerializer(typeof(ZohoObject));
					bool repeat = true;
					int pageNum = 1;
					_api = new RecordsApi(this.Client);

					while (repeat)
					{
						// Cancellation is checked once per page; the loop exits and the document
						// is still ended and closed.
						if (progress.Cancelled)
							break;

						ListResponse<ZohoObject> results;

						if (!string.IsNullOrEmpty(filter))
						{
							// A search cannot be combined with the modified-since date, so a
							// filter requires ExportAll; the exception reaches the base class and
							// fails the run.
							if (!ExportAll)
								throw new Exception("The task must be set to export all when a filter is specified.");

							results = _api.SearchRecords(workingModuleName, pageNum, PageSize, filter);
						}
						else
						{
							if (!ExportAll)
								results = _api.ListRecords(workingModuleName, pageNum, PageSize, exportFrom);
							else
								results = _api.ListRecords(workingModuleName, pageNum, PageSize, null);
						}

						if (results != null && results.data != null)
						{
							for (int i = 0; i < results.data.Count; i++)
							{
								ZohoObject record = results.data[i];
								// Passed by ref because ProcessRecord may swap the listed record
								// for a refetched copy.
								ProcessRecord(ref record, workingModuleName);

								xmlSerializer.Serialize(writer, record);

								// For example, with a stored 09:00 and records modified at 10:00
								// and 10:05, newExportFrom ends at 10:05.
								DateTime? recordModified = record.GetFieldValueAsDateTime("Modified_Time");

								if (recordModified != null && recordModified > newExportFrom)
								{
									newExportFrom = (DateTime)recordModified;
								}

								OutCount++;
							}

							pageNum++;
							// Paging continues while the API reports more records; a missing flag
							// counts as false.
							repeat = results.info.more_records.GetValueOrDefault();
						}
						else
						{
							// A null response or one without data ends paging.
							repeat = false;
						}

					}

					writer.WriteEndDocument();
				}
			}
			finally
			{
				_relatedRecordCache = null;
			}

			// A cancelled run leaves ExportFrom unchanged, so the next run covers the same period
			// again.
			if (!progress.Cancelled)
			{
				this.LastResult = ResultCode.Success;
				this.ExportFrom = newExportFrom;
			}
			else
			{
				this.LastResult = ResultCode.Cancelled;
			}

			// Every record read is written, so the input count equals the output count.
			this.InCount = this.OutCount;

			return this.OutputFile.ToTaskReturnFile();
		}

		private void ProcessRecord(ref ZohoObject record, string workingModuleName)
		{
			// A record without a numeric id gets a null ExternalId and is not refetched.
			long? id = record.GetFieldValueAsLong("id");

			string externalId = null;

			if (id != null)
			{
				externalId = RunTime.Truth.GetExternalId(this.GetTruthType(workingModuleName), id.ToString(), this.Parent.Id);

				if (ExportSubformRecords)
				{
					// The record is fetched singly by id, and the first returned record replaces
					// the listed one.
					ListResponse<ZohoObject> subformResults = _api.GetRecord(workingModuleName, (long)id);

					if (subformResults.data.Count > 0)
					{
						record = subformResults.data[0];
					}
				}
			}

			record.ExternalId = externalId;

			if (this.RelatedRecords.Count > 0)
			{
				foreach (var kvp in _workingRelatedRecords)
				{
					this.GetRelatedRecords(record, kvp.Key, kvp.Value);
				}
			}
		}

		/// <summary>
		/// Walks a path one segment at a time. On an object it descends into the named field and
		/// passes that object's Fields along, so that an id found at the end can add a sibling
		/// field. On an array it applies the same remaining path to each item. When the path is
		/// used up on a string, the string is parsed as an id. For example, "Account_Name/id"
		/// reaching "123" adds a Related_ field holding the fetched record beside that id.
		/// </summary>
		private void GetRelatedRecords(ZohoBaseValue input, string path, string moduleName, string fullPath = null, List<ZohoField> parentFieldsCollection = null)
		{
			if (fullPath == null) { fullPath = path; };

			if (input != null)
			{
				if (input is ZohoString && string.IsNullOrEmpty(path)) //id string
				{
					ZohoString id = ((ZohoString)input);

					if (long.TryParse(id.Value, out long newId))
					{
						// Array items are visited without a parent collection, so an id reached
						// directly there adds nothing.
						if (parentFieldsCollection != null)
						{
							parentFieldsCollection.Add(new ZohoField()
							{
								Name = "Related_" + moduleName,
								Value = GetRelatedRecord(moduleName, newId) //add the actual related record
							});
						}
					}
					else
					{
						// Unlike missing paths, invalid ids are warned about every time they
						// occur.
						this.Parent.Log.Warning("The value found at the related record path '" + fullPath + "' is not valid for an ID: " + id.Value);
					}
				}
				else if (input is ZohoObject && !string.IsNullOrEmpty(path))
				{
					ZohoObject obj = (ZohoObject)input;
					int pos = path.IndexOf(PathSeparator);
					string nextNodeName;
					string remainingNodePath;

					if (pos >= 0)
					{
						nextNodeName = path.Substring(0, pos);
						remainingNodePath = path.Substring(pos + 1);
					}
					else
					{
						nextNodeName = path;
						remainingNodePath = null;
					}

					GetRelatedRecords(obj[nextNodeName], remainingNodePath, moduleName, fullPath, obj.Fields);
				}
				else if (input is ZohoArray && !string.IsNullOrEmpty(path))
				{
					ZohoArray arr = (ZohoArray)input;

					foreach (ZohoBaseValue item in arr.Items)
					{
						GetRelatedRecords(item, path, moduleName, fullPath) ;
					}
				}
				else if (!_invalidRelatedRecordPaths.Contains(fullPath))
				{
					this.Parent.Log.Warning("The related record path '" + fullPath + "' does not exist on one or more records");
					_invalidRelatedRecordPaths.Add(fullPath);
				}
			}
			else if (!_invalidRelatedRecordPaths.Contains(fullPath))
			{
				this.Parent.Log.Warning("The related record path '" + fullPath + "' does not exist on one or more records");
				_invalidRelatedRecordPaths.Add(fullPath);
			}
		}

		private ZohoObject GetRelatedRecord(string moduleName, long id)
		{
			Tuple<string, long> key = new Tuple<string, long>(moduleName, id);

			// An id with no returned data is not cached, so it is requested again each time and
			// yields null.
			if (!_relatedRecordCache.ContainsKey(key))
			{
				ListResponse<ZohoObject> results = _api.GetRecord(moduleName, id);

				if (results.data.Count > 0)
				{
					_relatedRecordCache[key] = results.data[0];
				}
			}

			if (_relatedRecordCache.ContainsKey(key))
				return _relatedRecordCache[key];
			else
				return null;
		}
	}
}
