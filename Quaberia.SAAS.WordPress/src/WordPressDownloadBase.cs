/*
 * Downloads one WordPress REST resource page by page and streams every record into a single XML
 * file, under a list root named after the record type. Subclasses supply the resource name and may
 * extend the query parameters, which are built once before paging starts. Each record passes
 * through ProcessRecord, then through ProcessRelatedRecords when Export Detailed is set, and is
 * serialized only after that, so both hooks can change what gets written. The result code shows
 * whether the run was cancelled and whether any data arrived.
 */
using RestSharp;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.SAAS.WordPress.Client;
using Quaberia.SAAS.WordPress.Client.Objects;

namespace Quaberia.SAAS.WordPress
{
	[System("Other", "WordPress")]
	public abstract class WordPressDownloadBase<T> : WordPressBase where T : BaseWordPressObject
	{
		protected abstract string GetResource();

		[Category("File Settings")]
		[DisplayName("Output File")]
		[Description("The file to save the exported records to.")]
		public QuaberiaObject OutputFile { get; set; }
		[Category("Export Settings")]
		[DisplayName("Export Detailed")]
		[Description("Set to true to export related records.")]
		public bool DownloadDetailed { get; set; }
		[Category("Export Settings")]
		[DisplayName("Page Size")]
		[Description("The number of records to export per page. Increasing this will speed up the export, but increase memory usage.")]
		public int PageSize { get; set; }
		[Category("Export Settings")]
		[DisplayName("Search")]
		[Description("Limits the results returned to those matching the specified search term.")]
		public QuaberiaObject Search { get; set; }

		public WordPressDownloadBase(string defaultOutputFileName)
		{
			this.OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, defaultOutputFileName);
			this.DownloadDetailed = false;
			this.PageSize = Consts.Default.PageSize;
			this.Search = new QuaberiaObject(QuaberiaObjectType.StaticValue);
		}

		protected override QuaberiaObject RunWordPressInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			progress.Update(0);
			var queryParameters = this.GetAdditionalParameters();

			// CheckCharacters is off, so characters that are invalid in XML are written without
			// the writer throwing.
			var xmlSettings = new XmlWriterSettings
			{
				Indent = true,
				Encoding = RunTime.DefaultEncoding,
				CloseOutput = true,
				CheckCharacters = false
			};

			using (var outputStream = this.OutputFile.OpenWrite("Output File", false, null))
			using (var xmlWriter = XmlWriter.Create(outputStream, xmlSettings))
			{
				this.WriteStartList(xmlWriter, typeof(T));

				var serializer = new XmlSerializer(typeof(T));

				// Seeded with PageSize so that the first page is always requested. Example with
				// PageSize 100 and 250 records: the pages return 100, 100 and 50, and the 50 ends
				// the loop after page 3.
				int numberOfResults = this.PageSize;
				// Paging stops at the first page with fewer than PageSize records. An unparsed
				// page ends the run with an error. If the total is an exact multiple of
				// PageSize, one extra empty page is requested.
				for (int page = 1; numberOfResults >= this.PageSize && !progress.Cancelled; page++)
				{
					numberOfResults = 0;
					var request = new WordPressRequest();
					request.Namespace = "wp/v2";
					request.Resource = this.GetResource();

					request.AddQueryParameter("page", page.ToString());
					request.AddQueryParameter("per_page", this.PageSize.ToString());
					request.Parameters.AddParameters(queryParameters);

					log.Debug($"Downloading page {page} of results");
					var results = this.Client.Execute<List<T>>(request);

					// A null response leaves the count at 0, which ends paging without an error;
					// only a response without data throws.
					if (results != null)
					{
						if (results.Data != null)
						{
							numberOfResults = results.Data.Count;
							this.InCount += numberOfResults;
							foreach (var record in results.Data)
							{
								this.ProcessRecord(record);

								if (this.DownloadDetailed)
								{
									this.ProcessRelatedRecords(record);
								}

								serializer.Serialize(xmlWriter, record);
								this.OutCount++;
							}
						}
						else
						{
							log.Error("Failed to parse the response from WordPress.");
							throw new InvalidDataException("Failed to parse the response from WordPress.");
						}
					}
				}
				// Also closes the open list root, so the file is well-formed even when paging
				// stopped because of a cancel.
				xmlWriter.WriteEndDocument();
			}

			if (progress.Cancelled)
			{
				this.LastResult = ResultCode.Cancelled;
			}
			else
			{
				// A cancelled run keeps Cancelled even when some records were already written.
				this.LastResult = this.InCount > 0 ? ResultCode.SuccessData : ResultCode.SuccessNoData;
			}

			return this.OutputFile.ToTaskReturnFile();
		}

		/// <summary>
		/// Subclasses call this first and append to the list; a blank search term adds nothing.
		/// </summary>
		protected virtual List<Parameter> GetAdditionalParameters()
		{
			var queryParameters = new List<Parameter>();
			var search = this.Search.GetObjectValue(true, true);

			if (!String.IsNullOrEmpty(search))
			{
				queryParameters.Add(new QueryParameter("search", search));
			}

			return queryParameters;
		}

		protected virtual void ProcessRecord(T record)
		{
			// Records without an id keep whatever external_id they were deserialized with.
			if (record.id.HasValue)
			{
				record.external_id = RunTime.Truth.GetExternalId(record, record.id.Value.ToString(), this.Parent.Id);
			}
		}

		protected virtual void ProcessRelatedRecords(T record)
		{ }
	}
}
