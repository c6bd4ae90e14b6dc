/*
 * Reads records from an input file, sends each one to the service, and writes the successes and
 * the failures to two separate files. RunSageOneInternal deserializes the input into
 * SageOneCompany. For each record it checks for reprocessing, resolves an id, lets ProcessRecord
 * veto the record, and then creates or updates it through Import. Successes go into Successful and
 * are recorded against their external id, while failures go into Failed with errors attached to
 * the record. Virtual hooks let subclasses validate records, handle related records and confirm a
 * record after a gateway timeout.
 */
using System;
using System.Net;
using System.IO;
using System.ComponentModel;
using System.Collections.Specialized;

using Quaberia.Common.Serialization;
using Quaberia.Core.Objects;
using Quaberia.Core.Extensions;
using WeltaFen.SageOne.Api.Objects;

namespace WeltaFen.SageOne
{
	public abstract class SageOneBaseImport<T>: SageOneBase<T>
		where T: Api.Objects.BaseSageOneObject, new()
	{
		protected Api.Objects.SageOneCompany Failed;
		protected Api.Objects.SageOneCompany Successful;

		#region Sage Business Cloud Accounting Settings

        #region Prevent Duplicate Export/Import
		[DisplayName("Prevent Reprocessing")]
		[Description("Prevent the same record being processed more than once.")]
		[Category("Sage Business Cloud Accounting Settings")]
		public Boolean PreventReprocessing {get;set;}
		#endregion
		#endregion

		#region File Settings
		#region Failure File
		[DisplayName("Fail File")]
		[Description("The file to output failed imports to.")]
		[Category("File Settings")]
		public QuaberiaObject FailFile {get;set;}
		#endregion

		#region Input File
		[DisplayName("Input File")]
		[Description("The file to containing the records to import into Sage Business Cloud Accounting.")]
		[Category("File Settings")]
		public QuaberiaObject InputFile {get;set;}
		#endregion

		#region Success File
		[DisplayName("Success File")]
		[Description("The file to output successfully imported records to.")]
		[Category("File Settings")]
		public QuaberiaObject SuccessFile {get;set;}
		#endregion
		#endregion

		public SageOneBaseImport(string resource)
		{
			// Default names are built from the resource the subclass passes; for example,
			// "contacts" gives sage_one_import_contacts_fail.xml.
			this.FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"sage_one_import_{resource}_fail.xml");
			this.InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"sage_one_import_{resource}.xml");
			this.SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"sage_one_import_{resource}_success.xml");
		}

		#region Base Template Methods
		protected virtual void SetRecordId(T record)
		{
			// An id is looked up only when the record has none but carries an external id, so a
			// record imported earlier under that external id is sent to Import as an update.
			if(String.IsNullOrEmpty(record.id) && !String.IsNullOrEmpty(record.external_id))
				record.id = Quaberia.Core.RunTime.Truth.GetInternalId(record, record.external_id, base.Parent.Id);
		}

		protected virtual S Import<S>(S record, String resource) where S: Api.Objects.BaseSageOneObject
		{
			S result;
			// A non-empty id selects an update through Put on the resource path plus the id;
			// otherwise Post creates a new record.
			if(!String.IsNullOrEmpty(record.id)) result = Client.Put<S>(resource + "\\" + record.id, record);
			else result = Client.Post(resource, record);
			return result;
		}

		protected virtual Boolean IsDuplicate(T record, out String error)
		{
			error = "";
			// Checked only when PreventReprocessing is on and the record has an external id; a
			// record without one is never treated as a duplicate.
			if(PreventReprocessing && !String.IsNullOrEmpty(record.external_id) && Quaberia.Core.RunTime.Truth.RecordExistsWithExternalId(record, record.external_id, this.Parent.Id))
			{
				error = $"This record has already been processed (Sage Business Cloud Accounting ID: {Quaberia.Core.RunTime.Truth.GetInternalId(record, record.external_id, this.Parent.Id)}).";
				return true;
			}
			return false;
		}

		protected virtual Boolean ProcessRecord(T record) {return true;}
		protected virtual void ProcessRelatedRecords(T record, T result) {}
		protected virtual NameValueCollection GetParameters(BaseSageOneObject record) {return null;}

		protected virtual Boolean VerifyRecordWasCreated(T record, out T createdRecord)
		{
			// The default never confirms a record, so a gateway timeout is rethrown unless a
			// subclass overrides this.
			createdRecord = default(T);
			return false;
		}
		#endregion

		#region Overrides
		protected override QuaberiaObject RunSageOneInternal()
		{
			using (var stream = InputFile.OpenRead("Input File"))
			using (var success = SuccessFile.OpenWrite("Success File"))
			using (var fail = FailFile.OpenWrite("Fail File"))
			{
				Failed = new SageOneCompany();

				// Replaces the empty container made by the base run. A null result ends the run as
				// Fail before any record is touched, after the success and fail files have already
				// been opened for writing.
				SageOneCompany = SerializeStreamHelper.Deserialize<SageOneCompany>(stream);
				Successful = new SageOneCompany();

				if(SageOneCompany == null)
				{
					this.LastResult = ResultCode.Fail;
					return new QuaberiaObject();
				}

				// These lists belong to the Failed, input and Successful containers, and those
				// containers are what get serialized at the end.
				var failedList = GetCollection(Failed);
				var importList = GetCollection(SageOneCompany);
				var successList = GetCollection(Successful);

				// If the input holds no records the loop body never runs, so the progress division
				// below never sees a zero total.
				var total = base.InCount = importList.Count;
				var count = 0;

				#region Import Records
				foreach(var record in importList)
				{
					try
					{
                        // Cancelling stops the loop, but the records handled so far are still
                        // written and the run still ends with Success.
                        if(this.Parent.Progress.Cancelled) break;

						String error;
						// Duplicates are logged as validation errors and moved to the failed list
						// without calling the service.
						if(IsDuplicate(record, out error))
						{
							LogError(record, error);
							failedList.Add(record);
							continue;
						}

                        // Runs before ProcessRecord, so that hook sees any id resolved from the
                        // external id.
                        SetRecordId(record);
						// A false from ProcessRecord moves the record to the failed list without
						// any error being logged here.
						if(ProcessRecord(record))
						{
							T result;
							// Added try catch for 504 errors - but often data is actually loaded, 
							// So skip 504 errors and continue loading...

							try
                            {
								result = Import(record, GetResource());
							}
							catch (Exception ex)
							{
								// The status code is taken from either exception type; any other
								// exception leaves it null and is rethrown.
								HttpStatusCode? code = null;
								if (ex is SageOneException sageError) code = sageError.StatusCode;
								else if (ex is WebException webError) code = ((HttpWebResponse)webError.Response).StatusCode;

								// Only a 504 with a confirmed matching record counts as success.
								// Everything else is rethrown to the outer catches, which fail the
								// record.
								if (code == HttpStatusCode.GatewayTimeout  && VerifyRecordWasCreated(record, out var createdRecord))
								{
									Parent.Log.Warning($"A 504 Gateway Timeout error occurred when uploading {GetFriendlyRecordIdentifier(record)}, but a matching record was found in Sage Business Cloud Accounting, so it appears to have been successfully uploaded.");
									result = createdRecord;
								}
								else
								{
									throw;
								}
							}

							// Set the ID that was passed in, else it will be cleared by deserializing the response
							result.external_id = record.external_id;
							
							// The record returned by the service is what goes into the success
							// file, not the input record.
							successList.Add(result);

                            // The mapping from the new service id to the external id is stored
                            // only when an external id exists; SetRecordId and IsDuplicate look up
                            // this mapping on later runs.
                            if(!String.IsNullOrEmpty(record.external_id))
                                Quaberia.Core.RunTime.Truth.InsertRecord(record, result.id, record.external_id, this.Parent.Id);

							ProcessRelatedRecords(record, result);
						}
						else
						{
							failedList.Add(record);
						}
					}
					catch(SageOneException sageException)
					{
						failedList.Add(record);
						LogError(record, sageException);
					}
					catch(Exception ex)
					{
						failedList.Add(record);
						LogError(record, ex);
					}

					count++;
					// Example: 3 of 8 records handled gives 37 percent.
					this.Parent.Progress.Update((Int32)(((Single)count / total) * 100));
				}
				#endregion

				// Counts come from the lists, so a cancelled run reports only the records it
				// reached.
				OutCount = successList.Count;
				ErrorCount = failedList.Count;
				SerializeStreamHelper.Serialize(fail, Failed);
				SerializeStreamHelper.Serialize(success, Successful);
			}

			// Success is set even when every record failed; per-record failures show in ErrorCount
			// and in the fail file.
			this.LastResult = ResultCode.Success;
			return SuccessFile.ToTaskReturnFile();
		}
		#endregion

		protected void LogError(T record, SageOneException ex)
		{
			// Adds one error entry and writes one log line for each error the service returned.
			foreach(var errorResponse in ex.Errors)
			{
				record.errors.Add(new SageOneError("Sage Business Cloud Accounting Error", errorResponse.ToString()));
				Parent.Log.Error($"Error importing {GetFriendlyRecordIdentifier(record)}: {errorResponse.ToString()}");
			}
		}

		protected void LogError(T record, Exception ex)
		{
			record.errors.Add(new SageOneError("Sage Business Cloud Accounting Error", ex.Message));
			Parent.Log.Error($"Error importing {GetFriendlyRecordIdentifier(record)}", ex);
		}

        protected void LogError(T record, String message)
        {
            record.errors.Add(new SageOneError("Validation", message));
            this.Parent.Log.Error($"Error importing {GetFriendlyRecordIdentifier(record)}: {message}");
        }

		#region Overridable Helpers
		protected virtual String GetFriendlyRecordIdentifier(T record)
		{
			// The external id takes precedence over the id; for example, external_id 'C1' gives
			// the type's friendly name followed by " with external_id 'C1'".
			var name = typeof(T).GetFriendlyName();
			if(!String.IsNullOrEmpty(record.external_id))
			{
				name += $" with external_id '{record.external_id}'";
			}
			else if(!String.IsNullOrEmpty(record.id))
			{
				name += $" with id '{record.id}'";
			}

			return name;
		}
		#endregion
	}
}
