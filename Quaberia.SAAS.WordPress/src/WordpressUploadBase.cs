/*
 * Uploads records from an XML list file to a WordPress REST resource, one request per record, and
 * sorts each record into a success file or a fail file. The input root must be the type name plus
 * "s", the same shape the download tasks write. Each record may first have its related records
 * resolved, then takes an existing id from the subclass's lookup, and is posted either to the
 * collection or to its own id path. A connection failure stops the whole run; any other error is
 * stored on the record, which then goes to the fail file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Common.Serialization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.SAAS.WordPress.Client;
using Quaberia.SAAS.WordPress.Client.Objects;
using Quaberia.SAAS.WordPress.Lookup;

namespace Quaberia.SAAS.WordPress
{
	[System("Other", "WordPress")]
	public abstract class WordpressUploadBase<T> : WordPressBase where T : BaseWordPressObject, new()
	{
		protected abstract string GetResource();
		protected abstract BaseLookup<T> GetLookup();

		[Category("File Settings")]
		[DisplayName("Input File")]
		[Description("The file containing the records to import to WordPress.")]
		public QuaberiaObject InputFile { get; set; }
		[Category("File Settings")]
		[DisplayName("Success File")]
		[Description("The file to save successfully imported records to.")]
		public QuaberiaObject SuccessFile { get; set; }
		[Category("File Settings")]
		[DisplayName("Fail File")]
		[Description("The file to save failed imports to.")]
		public QuaberiaObject FailFile { get; set; }
		[Category("Import Settings")]
		[DisplayName("Prevent Reprocessing")]
		[Description("Prevent the same record being processed more than once.")]
		public bool PreventReprocessing { get; set; }

		/// <summary>
		/// Set from GetLookup just before the record loop and cleared in the finally block, so it
		/// can be used only during a run.
		/// </summary>
		protected BaseLookup<T> RecordLookup { get; private set; }

		public WordpressUploadBase(string defaultSuccessFile, string defaultFailFile)
		{
			this.InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
			this.SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, defaultSuccessFile);
			this.FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, defaultFailFile);
			this.PreventReprocessing = false;
		}

		protected override QuaberiaObject RunWordPressInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			progress.Update(0);

			var output = new QuaberiaObject(QuaberiaObjectType.FileValue);

			var xmlSettings = new XmlWriterSettings
			{
				Indent = true,
				Encoding = RunTime.DefaultEncoding,
				CloseOutput = true,
				CheckCharacters = false
			};

			using (var inputStream = this.InputFile.OpenRead("Input File"))
			using (var successStream = this.SuccessFile.OpenWrite("Success File", false, null))
			using (var failStream = this.FailFile.OpenWrite("Fail File", false, null))
			using (var successWriter = XmlWriter.Create(successStream, xmlSettings))
			using (var failWriter = XmlWriter.Create(failStream, xmlSettings))
			{
				this.WriteStartList(successWriter, typeof(T));
				this.WriteStartList(failWriter, typeof(T));

				try
				{
					List<T> records = SerializeStreamHelper.Deserialize<List<T>>(inputStream, this.GetTypeName(typeof(T)) + "s", null);

					// A file that cannot be read as a list ends the run as a failure. The
					// finally block still closes both output documents.
					if (records == null)
					{
						this.LastResult = ResultCode.Fail;
						return output;
					}

					this.InCount = records.Count;

					var resultSerializer = new XmlSerializer(typeof(T));

					this.RecordLookup = this.GetLookup();

					for (int i = 0; i < records.Count; i++)
					{
						// Checked before each record, so a cancel leaves the remaining records out
						// of both files.
						if (progress.Cancelled)
						{
							break;
						}

						var record = records[i];
						var success = false;
						try
						{
							// With Prevent Reprocessing on, a record whose external_id was already
							// recorded is skipped; IsDuplicate has logged it, and it goes to the
							// fail file.
							if (!this.PreventReprocessing || !this.IsDuplicate(record))
							{
								this.ProcessRelatedRecords(record);
								record.id = this.RecordLookup.GetId(record, this.Parent.Id, false);

								var resource = this.GetResource();

								// Example: resource "posts" with id 42 gives "posts/42"; with no
								// id the path is just "posts".
								string path = string.Format("{0}{1}", resource, record.id.HasValue ? "/" + record.id.ToString() : string.Empty);

								// The returned record replaces the one read from the file, so its
								// id is what gets stored and written.
								record = this.Client.Post("wp/v2", path, record);

								success = true;
							}
						}
						catch (ConnectionException)
						{
							// Rethrown so the run stops; WordPressBase logs it and sends the
							// connection failure report, while the finally block below still
							// closes both lists.
							throw;
						}
						catch (WordPressException ex)
						{
							this.LogError(record, ex);
						}
						catch (Exception ex)
						{
							this.LogError(record, ex);
						}

						if (success)
						{
							if (!String.IsNullOrEmpty(record.external_id))
							{
								RunTime.Truth.InsertRecord(record, record.id.ToString(), record.external_id, this.Parent.Id);
							}

							resultSerializer.Serialize(successWriter, record);
							this.OutCount++;
						}
						else
						{
							resultSerializer.Serialize(failWriter, record);
							this.ErrorCount++;
						}

						// Computed after each record, so four records report 0, 25, 50 and 75; the
						// base class completes the progress at the end.
						progress.Update((int)(((float)i / (float)this.InCount) * 100));
					}

					// Failed records still count toward Success; they show up only in ErrorCount
					// and in the fail file.
					this.LastResult = progress.Cancelled ? ResultCode.Cancelled : (
									  this.InCount > 0 ? ResultCode.Success : ResultCode.SuccessNoData);

					output = this.SuccessFile.ToTaskReturnFile();
				}
				finally
				{
					successWriter.WriteEndDocument();
					failWriter.WriteEndDocument();

					this.RecordLookup = null;
				}
			}

			return output;
		}

		protected virtual void ProcessRelatedRecords(T record)
		{ }

		/// <summary>
		/// Only records that carry an external_id can count as duplicates.
		/// </summary>
		private bool IsDuplicate(T record)
		{
			if (!String.IsNullOrEmpty(record.external_id) && RunTime.Truth.RecordExistsWithExternalId(record, record.external_id, this.Parent.Id))
			{
				this.LogError(record, $"The {record.GetType().GetFriendlyName()} with external_id '{record.external_id}' has already been processed.");

				return true;
			}

			return false;
		}

		/// <summary>
		/// Chosen by the catch for WordPressException, which stays ahead of the general catch so
		/// that the structured WordPress error is kept on the record.
		/// </summary>
		protected void LogError(T record, WordPressException ex)
		{
			this.Parent.Log.Error($"Error uploading {this.GetFriendlyRecordIdentifier(record)}", ex);

			record.errors.Add(ex.WordPressError);
		}

		protected void LogError(T record, Exception ex)
		{
			this.Parent.Log.Error($"Error uploading {this.GetFriendlyRecordIdentifier(record)}", ex);

			record.errors.Add(new Client.Objects.Error() { message = ex.Message });
		}

		protected void LogError(T record, string errorMessage)
		{
			this.Parent.Log.Error($"Error uploading {this.GetFriendlyRecordIdentifier(record)}: {errorMessage}");

			record.errors.Add(new Client.Objects.Error() { message = errorMessage });
		}

		/// <summary>
		/// Prefers external_id, then id, then a non-empty slug; a record with none of these is
		/// named by its type alone.
		/// </summary>
		protected virtual string GetFriendlyRecordIdentifier(T record)
		{
			string identifer = record.GetType().GetFriendlyName(); ;

			if (!String.IsNullOrEmpty(record.external_id))
			{
				identifer += $" with external_id '{record.external_id}'";
			}
			else if (record.id.HasValue)
			{
				identifer += $" with id {record.id.ToString()}";
			}
			else if (record is Interface.IHasSlug)
			{
				var hasSlug = record as Interface.IHasSlug;
				if (!String.IsNullOrEmpty(hasSlug.slug))
				{
					identifer += $" with slug {hasSlug.slug}";
				}
			}

			return identifer;
		}
	}
}
