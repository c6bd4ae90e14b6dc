/*
 * Exports records from the API into a single XML file, one page at a time. The run creates the
 * output file, writes the list root and adds the subclass's restricted resources to the shared
 * list. It then alternates GetNextPage and MorePages until no pages remain or the run is
 * cancelled. Each record goes through ProcessRecord and is serialised under the root. InCount
 * counts every fetched record and OutCount counts those actually written. The output file is
 * returned whether or not the run was cancelled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Core;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.AmazonSpApi.Model.Tokens_2021_03_01;

namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Tasks
{
	public abstract class BaseExportTask<T> : BaseAmazonVendorCentralTask where T : new()
	{
		[Category("File Settings")]
		[DisplayName("Output File")]
		[Description("The file to save the exported records to.")]
		public QuaberiaObject OutputFile { get; set; }

		[Category("Export Settings")]
		[DisplayName("Page Size")]
		[Description("The maximum number of records to fetch per call to the Amazon Vendor Central API. Must be between 1 and 100.")]
		public int PageSize { get; set; }

		public BaseExportTask(string dataType)
		{
			// The default of 100 is the upper end of the range stated in the description.
			PageSize = 100;
			OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"amazon_vendor_central_export_{dataType}.xml");
		}

		protected override QuaberiaObject RunAmazonVendorCentralInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			var result = new QuaberiaObject();
			
			var outputFile = (string)OutputFile;
			var serializer = new XmlSerializer(typeof(T));
			var settings = new XmlWriterSettings() { Indent = true, Encoding = RunTime.DefaultEncoding, CloseOutput = true, CheckCharacters = false };

			// FileMode.Create truncates any existing file, so each run replaces the previous
			// export.
			using (var outputStream = new FileStream(outputFile, FileMode.Create, FileAccess.Write))
			using (var writer = XmlWriter.Create(outputStream, settings))
			{
				WriteStartList(writer, typeof(T));
				// The resources are added before the first GetNextPage call, so they are in the
				// list from the first request onward.
				RestrictedResources.AddRange(GetRestrictedResources());

				IEnumerable<T> records;
				var pageNumber = 0;

				// Because this is a do-while loop, GetNextPage runs at least once. MorePages is
				// asked only after a page has been fetched, so it must reflect the state left by
				// that page.
				do
				{
					if (progress.Cancelled)
					{
						break;
					}

					log.Debug($"Downloading page {pageNumber + 1} of results", LogLevelEnum.Task);
					
					records = GetNextPage();
					
					ProcessRecords(records, writer, serializer);
	
					pageNumber++;

				} while (MorePages());

				// Closes the root even after a cancel, so a partial export is still a complete
				// list of the records written so far.
				writer.WriteEndElement();
			}

			if (!progress.Cancelled)
			{
				LastResult = ResultCode.Success;
			}
			else
			{
				LastResult = ResultCode.Cancelled;
			}

			result.Type = QuaberiaObjectType.FileValue;
			result.Value = OutputFile;
			return result;
		}

		private void ProcessRecords(IEnumerable<T> records, XmlWriter xmlWriter, XmlSerializer xmlSerializer)
		{
			// The whole page is counted before any cancel check, so after a cancel InCount can
			// exceed OutCount.
			InCount += records.Count();

			foreach (var record in records)
			{
				if (Parent.Progress.Cancelled)
				{
					return; // If cancelled then abort
				}
				
				// ProcessRecord runs before serialisation, so any changes it makes to the record
				// appear in the output.
				ProcessRecord(record);
				xmlSerializer.Serialize(xmlWriter, record);
				OutCount++;
			}
		}

		protected virtual void ProcessRecord(T record) { }

		protected virtual List<RestrictedResource> GetRestrictedResources()
		{
			return new List<RestrictedResource>();
		}

		/// <summary>
		/// Returns null when there is no value, and uses a list value as it is. A string is split
		/// on commas, with empty pieces dropped. For example, "123A, 456,,789-X" yields "123A"
		/// only: " 456" fails because of its leading space and "789-X" because of the hyphen.
		/// </summary>
		protected List<string> ParsePurchaseOrderNumbers(QuaberiaObject PurchaseOrderNumbers)
		{
			List<string> purchaseOrderNumbers;

			if (PurchaseOrderNumbers.HasValue)
			{
				if (PurchaseOrderNumbers.Type == QuaberiaObjectType.ListValue)
				{
					purchaseOrderNumbers = (List<string>)PurchaseOrderNumbers;
				}
				else
				{
					purchaseOrderNumbers = ((string)PurchaseOrderNumbers).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();

					// Remove PO numbers with invalid characters in them
					var i = 0;

					// The index advances only when an entry is kept, because RemoveAt shifts the
					// later entries down.
					while (i < purchaseOrderNumbers.Count)
					{
						// The c < 128 test limits entries to ASCII, so accented letters are
						// rejected even though char.IsLetterOrDigit accepts them.
						if (!purchaseOrderNumbers[i].All(c => char.IsLetterOrDigit(c) && c < 128))
						{
							Parent.Log.Warning($"'{purchaseOrderNumbers[i]}' is not a valid purchase order number. Purchase order numbers can only contain letters and digits.");
							purchaseOrderNumbers.RemoveAt(i);
						}
						else
						{
							i++;
						}
					}
				}
			}
			else
			{
				purchaseOrderNumbers = null;
			}

			return purchaseOrderNumbers;
		}

		/// <summary>
		/// A null return would throw in ProcessRecords when records.Count() is called, so an empty
		/// page must be an empty sequence.
		/// </summary>
		protected abstract IEnumerable<T> GetNextPage();

		protected abstract bool MorePages();
	}
}
