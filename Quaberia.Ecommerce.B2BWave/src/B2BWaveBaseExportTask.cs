/*
 * Exports records of type T from one B2B Wave resource into an XML output file. RunB2BWaveInternal
 * opens the output file and fetches the whole list in a single Get built from Resource and
 * Parameters. ProcessRecords may then replace the list, and Process runs once per record. Finally
 * the list is serialized and its size stored as OutCount.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml.Serialization;
using Quaberia.Common.Serialization;
using Quaberia.Core.Extensions;
using Quaberia.Core.Objects;

namespace Quaberia.Ecommerce.B2BWave
{
	public abstract class B2BWaveBaseExportTask<T> : B2BWaveBaseTask
	{
		[Category("File Settings")]
		[DisplayName("Output File")]
		[Description("The file to save the exported records to.")]
		public QuaberiaObject OutputFile { get; set; }
		public B2BWaveBaseExportTask(string endpoint)
		{
			OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"b2b_wave_export_{endpoint}.xml");
		}

		protected abstract string Resource();

		protected virtual Dictionary<string, List<string>> Parameters()
		{
			return new Dictionary<string, List<string>>();
		}

		protected virtual void Process(T record)
		{
		}

		protected virtual List<T> ProcessRecords(List<T> records)
		{
			return records;
		}

		protected override QuaberiaObject RunB2BWaveInternal()
		{
			using (Stream outputStream = OutputFile.OpenWrite("Output File", false, null, true))
			{
				Dictionary<string, List<string>> parameters = Parameters();

				List<T> exports = Client.Get<List<T>>(Resource(), parameters);

				// Subclasses may filter or reorder the list here, so OutCount and the file reflect
				// the returned list, not the fetched one.
				exports = ProcessRecords(exports);

				foreach (T record in exports)
				{
					Process(record);
				}

				SerializeStreamHelper.Serialize(outputStream, exports);

				OutCount = exports.Count;
			}

			return OutputFile.ToTaskReturnFile();
		}
	}
}
