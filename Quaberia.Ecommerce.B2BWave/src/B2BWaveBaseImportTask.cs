/*
 * Imports records of type T from an XML input file into B2B Wave one at a time and splits them
 * into a success file and a fail file. For each record the loop checks cancellation and can reject
 * records whose external_id was already recorded. It then runs PreValidate and Validate, and on
 * success calls Process with the result of Exists, counts the record and stores it through
 * RunTime.Truth.InsertRecord. Failed records get their errors attached and join the fail list.
 * Both lists are written only after the loop ends.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Quaberia.Common.Serialization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.B2BWave.Interfaces;

namespace Quaberia.Ecommerce.B2BWave
{
	/// <summary>
	/// Base class for Quaberia Ecommerce B2B wave import tasks.
	/// </summary>
	public abstract class B2BWaveBaseImportTask<T> : B2BWaveBaseTask where T : class, IB2BWaveImportObject
	{
	[Category("File Settings")]
	[DisplayName("Fail File")]
	[Description("The file to write failed records to.")]
	public QuaberiaObject FailFile { get; set; }

	[Category("File Settings")]
	[DisplayName("Input File")]
	[Description("The file containing the records you wish to process.")]
	public QuaberiaObject InputFile { get; set; }

	[Category("File Settings")]
	[DisplayName("Success File")]
	[Description("The file to write successful records to.")]
	public QuaberiaObject SuccessFile { get; set; }

	[Category("Import Settings")]
	[DisplayName("Prevent Reprocessing")]
	[Description("Prevent the same record being processed more than once.")]
	public bool PreventReprocessing { get; set; }

	public B2BWaveBaseImportTask(string endpoint)
	{
		FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, string.Format("b2b_wave_import_{0}_fail.xml", endpoint));
		InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, string.Format("b2b_wave_import_{0}.xml", endpoint));
		SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, string.Format("b2b_wave_import_{0}_success.xml", endpoint));
		PreventReprocessing = false;
	}

	/// <summary>
	/// By default every record counts as existing, so the base Process sends a PATCH to
	/// UpdateResource unless a subclass overrides this.
	/// </summary>
	protected virtual bool Exists(T record)
	{
		return true;
	}

	protected abstract string Resource(T record);

	/// <summary>
	/// The default is an empty path, which Process uses for the PATCH whenever Exists is true.
	/// </summary>
	protected virtual string UpdateResource(T record)
	{
		return "";
	}

	protected abstract string FriendlyIdentifier(T record);

	/// <summary>
	/// Used when recording a processed record and called on the record the API returned, so it can
	/// read fields the API filled in.
	/// </summary>
	protected virtual string Identifier(T record)
	{
		return FriendlyIdentifier(record);
	}

	protected virtual bool PreValidate(T record, out List<string> preValidationErrors)
	{
		preValidationErrors = new List<string>();
		return true;
	}

	protected abstract bool Validate(T record, out List<string> validationErrors);

	/// <summary>
	/// Updates by PATCH to UpdateResource when the record exists and creates by POST to Resource
	/// otherwise. The object the API returns becomes the success-file entry.
	/// </summary>
	protected virtual T Process(T record, bool exists)
	{
		if (exists)
		{
			return Client.Patch<T>(UpdateResource(record), record);
		}
		else
			return Client.Post<T>(Resource(record), record);
	}

	protected override QuaberiaObject RunB2BWaveInternal()
	{
		using (Stream inputStream = InputFile.OpenRead("Input File"))
		using (Stream successStream = SuccessFile.OpenWrite("Success File", false, null, true), failStream = FailFile.OpenWrite("Fail File", false, null, true))
		{
			List<T> failed = new List<T>(), records = SerializeStreamHelper.Deserialize<List<T>>(inputStream),
				completed = new List<T>();
			// InCount is the full input size even if the run is cancelled partway.
			InCount = records.Count;

			// Progress is reported after each record from the zero-based index, so with 4 records
			// it reports 0, 25, 50 and 75.
			for (int count = 0; count < records.Count; count++)
			{
				if (Progress.Cancelled)
				{
					break;
				}

				T record = records[count];

				string friendlyIdentifier = FriendlyIdentifier(record);

				try
				{
					// Checked only when PreventReprocessing is set and the record has an
					// external_id. A match is thrown so that it goes through the catch below and
					// lands in the fail file.
					if (PreventReprocessing && !string.IsNullOrEmpty(record.external_id) && RunTime.Truth.RecordExistsWithExternalId(record, record.external_id))
					{
						throw new Exception($"The record '{friendlyIdentifier}' with external id '{record.external_id}' has already been processed.");
					}

					if (PreValidate(record, out List<string> preValidationErrors))
					{
						List<string> validationErrors = new List<string>();

						// Exists is evaluated before Validate, and both run even for records that
						// then fail validation.
						bool exists = Exists(record), isValid = Validate(record, out validationErrors);

						if (isValid)
						{
							T processed = Process(record, exists);
							OutCount++;
							completed.Add(processed);
							_log.Debug($"Successfully processed record '{friendlyIdentifier}'", LogLevelEnum.Task);
							// The input record, not the processed one, is stored, keyed by the
							// processed record's Identifier.
							RunTime.Truth.InsertRecord(record, Identifier(processed), record.external_id, string.Empty, Parent.Id);
						}
						else
						{
							ProcessErrors(record, friendlyIdentifier, failed, validationErrors, "validation");
						}
					}
					else
					{
						ProcessErrors(record, friendlyIdentifier, failed, preValidationErrors, "pre-validation");
					}
				}
				catch (Exception ex)
				{
					// Exceptions, including the reprocessing rejection and API errors, leave the
					// record with a single error message.
					record.errors = new string[1] { ex.Message };
					ErrorCount++;
					failed.Add(record);
					_log.Error($"There was an error processing record '{friendlyIdentifier}': {ex.Message}");
				}

				// update this tasks progress
				Progress.Update((int)((count / (float)InCount) * 100));
			}

			// Both files are written even after a cancel and hold only the records handled so far;
			// records not yet reached appear in neither.
			SerializeStreamHelper.Serialize(failStream, failed);
			SerializeStreamHelper.Serialize(successStream, completed);
		}

		return SuccessFile.ToTaskReturnFile();
	}

	/// <summary>
	/// Attaches the error list to the record and logs each error with its type. The record is
	/// counted once in ErrorCount however many errors it has.
	/// </summary>
	private void ProcessErrors(T record, string friendlyIdentifier, List<T> failed, List<string> errors, string errorType)
	{
		record.errors = errors.ToArray();

		foreach (string error in record.errors)
		{
			_log.Error($"There was a {errorType} error processing record '{friendlyIdentifier}': {error}");
		}

		ErrorCount++;
		failed.Add(record);
	}
}
}
