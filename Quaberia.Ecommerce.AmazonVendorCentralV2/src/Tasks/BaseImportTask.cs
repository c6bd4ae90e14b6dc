/*
 * Imports records from an XML input file to the API and follows their asynchronous results across
 * runs. Each record is checked for reprocessing and sent through ImportRecord. A record that is
 * rejected is written to the fail file at once, and one that is accepted becomes a pending
 * transaction. Next, the pending transactions saved by earlier runs in transactions.xml are polled
 * through GetTransactionStatus, with CheckProcessingTransaction deciding on any still Processing.
 * Each resolved transaction goes to the success or fail file and leaves the list. The remaining
 * list, plus this run's new transactions, is then saved for the next run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Common.Serialization;
using Quaberia.Core;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.AmazonSpApi.Model;
using Quaberia.Ecommerce.AmazonVendorCentralV2.Model;
using Quaberia.Ecommerce.AmazonVendorCentralV2.Objects;

namespace Quaberia.Ecommerce.AmazonVendorCentralV2.Tasks
{
	public abstract class BaseImportTask<T> : BaseAmazonVendorCentralTask where T : BaseAmazonVendorCentralObject, new()
	{
		[Category("File Settings")]
		[DisplayName("Input File")]
		[Description("The file containing the records you wish to process.")]
		public QuaberiaObject InputFile { get; set; }

		[Category("File Settings")]
		[DisplayName("Success File")]
		[Description("The file to write successful records to.")]
		public QuaberiaObject SuccessFile { get; set; }

		[Category("File Settings")]
		[DisplayName("Fail File")]
		[Description("The file to write failed records to.")]
		public QuaberiaObject FailFile { get; set; }

		[Category("Import Settings")]
		[DisplayName("Prevent Reprocessing")]
		[Description("Prevent the same record being processed more than once.")]
		public bool PreventReprocessing { get; set; }

		public BaseImportTask(string dataType)
		{
			InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
			SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"amazon_vendor_central_import_{dataType}_success.xml");
			FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"amazon_vendor_central_import_{dataType}_fail.xml");
			// Reprocessing prevention is on by default.
			PreventReprocessing = true;
		}

		protected override QuaberiaObject RunAmazonVendorCentralInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			progress.Update(0);
			List<TransactionInfo<T>> processingTransactions;
			var newTransactions = new List<TransactionInfo<T>>();
			// The file lives in the task data directory, so pending transactions carry over
			// between runs of this task.
			var transactionsFile = Path.Combine(TaskDataDirectory, "transactions.xml");

			if (File.Exists(transactionsFile))
			{
				// A null result means the file could not be read. The run stops before the
				// try/finally, so the existing file is not overwritten with an empty list.
				processingTransactions = transactionsFile.Deserialize<List<TransactionInfo<T>>>();

				if (processingTransactions == null)
				{
					log.Error($"Failed to load the transaction file {transactionsFile}");
					LastResult = ResultCode.Fail;
					return new QuaberiaObject(QuaberiaObjectType.FileValue);
				}
			}
			else
			{
				processingTransactions = new List<TransactionInfo<T>>();
			}
			
			var xmlSettings = new XmlWriterSettings() { Indent = true, Encoding = System.Text.Encoding.UTF8, CloseOutput = true, CheckCharacters = false };

			using (var inStream = InputFile.OpenRead("Input File"))
			using (var outStream = SuccessFile.OpenWrite("Success File", false))
			using (var errorStream = FailFile.OpenWrite("Fail File", false))
			{
				try
				{
					using (var outXmlWriter = XmlWriter.Create(outStream, xmlSettings))
					using (var errorXmlWriter = XmlWriter.Create(errorStream, xmlSettings))
					{
						WriteStartList(outXmlWriter, typeof(T));
						WriteStartList(errorXmlWriter, typeof(T));

						// The input root must match GetListRootElement, for example Orders for a
						// type named Order.
						var records = inStream.Deserialize<List<T>>(GetListRootElement(typeof(T)));

						// Returning here still passes through the finally below, so the pending
						// list is saved back unchanged.
						if (records == null)
						{
							return new QuaberiaObject(QuaberiaObjectType.FileValue);
						}
						
						InCount = records.Count;
						// The denominator counts both the input records and the pending
						// transactions. For example, with 8 records and 2 pending transactions,
						// finishing 4 records shows 4 / 10 * 100 = 40.
						var totalPossibleCount = InCount + processingTransactions.Count;
						var xmlSerializer = new XmlSerializer(typeof(T));

						foreach (var record in records)
						{
							if (progress.Cancelled)
							{
								break;
							}

							bool success;

							try
							{
								// A duplicate is not sent. IsDuplicate has already attached an
								// error to it, so it goes to the fail file with a reason.
								if (PreventReprocessing && IsDuplicate(record))
								{
									success = false;
								}
								else
								{
									// Send it to Amazon to import it
									var transactionId = ImportRecord(record);

									// An error is added only if ImportRecord attached none, so a
									// record failing here always carries at least one reason into
									// the fail file.
									if (transactionId == null)
									{
										success = false;
										
										if (record.Errors == null || record.Errors.Count == 0)
										{
											LogError(record, "The Amazon Vendor Central API did not return a transaction ID or an error. The result of the import is unknown.", "Error");
										}
									}
									else
									{
										// Here success means only that the record was accepted. It
										// is counted in OutCount now, but it is written to the
										// success file only once its transaction resolves in a
										// later run.
										success = true;

										// The result of the import will be asynchronous, so we add it to a list of transactions so we can check its results later
										// We also need to store this list in case the task is cancelled or the process crashes
										newTransactions.Add(new TransactionInfo<T>()
										{
											TransactionId = transactionId.TransactionId,
											TransactionDate = DateTime.Now,
											Data = record,
										});

										_log.Debug("The " + record.GetFriendlyIdentifier() + " has been sent to Amazon Vendor Central. Transaction ID: " + transactionId.TransactionId, LogLevelEnum.Task);

										// If the record has an ExternalId then add it to the history
										if (!string.IsNullOrEmpty(record.ExternalId))
										{
											// The record is stored before its outcome is known, so
											// a later run's IsDuplicate rejects it while it is
											// still pending. It is removed again if the
											// transaction fails.
											RunTime.Truth.InsertRecord(record, transactionId.TransactionId, record.ExternalId, Parent.Id);
										}
									}
								}}
							catch (ConnectionException)
							{
								// Connection errors abort the whole run so the base class can log
								// and report them. The finally below still saves the transactions.
								throw;
							}
							catch (Exception ex)
							{
								// Any other exception fails only this record, and the loop moves
								// on to the next one.
								LogError(record, ex);
								success = false;
							}
							
							if (success)
							{
								OutCount++;
							}
							else
							{
								xmlSerializer.Serialize(errorXmlWriter, record);
								ErrorCount++;
							}

							progress.Update((int)((OutCount + ErrorCount) / (float)totalPossibleCount * 100));
						}

						// i is the list position and moves on only when an entry stays, because
						// RemoveAt shifts the later entries down. processed counts every check,
						// for the progress bar.
						int i = 0, processed = 0;
						
						// Only transactions loaded at the start are polled here. This run's new
						// ones are appended in the finally, after this loop.
						while (i < processingTransactions.Count && !progress.Cancelled)
						{
							var transaction = processingTransactions[i];

							try
							{
								log.Debug($"Checking the status of transaction ID {transaction.TransactionId}", LogLevelEnum.Task);
								var transactionStatus = GetTransactionStatus(transaction.TransactionId);
								// A null status object gives a null status, which falls to the
								// warning branch and stays pending.
								var status = transactionStatus?.Status;
								log.Debug($"The status of transaction {transaction.TransactionId} is '{status}'", LogLevelEnum.Task);

								if (status == TransactionStatusEnum.Processing)
								{
									// Use a safeguard to decide the outcome of a transaction that stays in Processing
									status = CheckProcessingTransaction(transaction);
								}

								if (status == TransactionStatusEnum.Success)
								{
									// GetSuccessData lets a subclass write something other than
									// the original record to the success file.
									xmlSerializer.Serialize(outXmlWriter, GetSuccessData(transaction, transactionStatus));
									processingTransactions.RemoveAt(i);
								}
								else if (status == TransactionStatusEnum.Failure)
								{
									// The errors are attached to the record before it is
									// serialised, so the fail file shows why Amazon rejected it.
									LogErrors(transaction.Data, transactionStatus?.Errors);
									xmlSerializer.Serialize(errorXmlWriter, transaction.Data);
									processingTransactions.RemoveAt(i);

									// If the record failed then we can remove it from the truth
									if (!string.IsNullOrEmpty(transaction.Data.ExternalId))
									{
										RunTime.Truth.DeleteWithInternalAndExternalId(transaction.TransactionId, transaction.Data.ExternalId, Parent.Id);
									}
								}
								else if (status == TransactionStatusEnum.Processing)
								{
									log.Debug($"Transaction {transaction.TransactionId} is still being processed", LogLevelEnum.Task);
									i++;
								}
								else
								{
									// Unknown statuses are neither resolved nor dropped. They are
									// checked again on the next run.
									log.Warning($"The status of transaction {transaction.TransactionId} could not be determined");
									i++;
								}
							}
							catch (Exception ex)
							{
								// A failed status check leaves the transaction pending for the
								// next run.
								log.Error($"Failed to check the status of transaction {transaction.TransactionId}", ex);
								i++;
							}

							processed++;
							progress.Update((int)((InCount + processed) / (float)totalPossibleCount * 100));
						}

						outXmlWriter.WriteEndDocument();
						errorXmlWriter.WriteEndDocument();

						// OutCount counts records accepted in this run, not transactions resolved.
						// A run that only resolves earlier transactions therefore ends as
						// SuccessNoData.
						LastResult = progress.Cancelled ? ResultCode.Cancelled : 
							OutCount > 0 ? ResultCode.Success : ResultCode.SuccessNoData;
					}
				}
				finally
				{
					// Make sure the transaction list always gets saved, just in case the task has been cancelled
					processingTransactions.AddRange(newTransactions); 
					// Resolved transactions were removed above, so the file holds the
					// still-pending older ones followed by this run's new ones.
					SerializeHelper.Serialize(transactionsFile, processingTransactions);
				}
			}

			return SuccessFile.ToTaskReturnFile();
		}

		protected abstract TransactionIdPayload ImportRecord(T record);

		protected abstract ITransaction GetTransactionStatus(string transactionId);

		protected abstract TransactionStatusEnum CheckProcessingTransaction(TransactionInfo<T> transaction);

		protected bool IsDuplicate(T record)
		{
			// Only records with an ExternalId can be found as duplicates. Records without one are
			// always sent.
			if (!string.IsNullOrEmpty(record.ExternalId) && RunTime.Truth.RecordExistsWithExternalId(record, record.ExternalId, Parent.Id))
			{
				LogError(record, "The " + record.GetType().GetFriendlyName() + " with ExternalId '" + record.ExternalId + "' has already been processed.", "Prevent Reprocessing");
				return true;
			}

			return false;
		}

		/// <summary>
		/// By default, the success file receives the record exactly as it was when it was sent.
		/// </summary>
		protected virtual T GetSuccessData(TransactionInfo<T> transaction, ITransaction transactionStatus) => transaction.Data;

		protected void LogError(T record, Exception ex)
		{
			// The exception's type name becomes the error code. For example, an
			// InvalidOperationException gives the code "InvalidOperationException".
			LogError(record, new Error() { Code = ex.GetType().Name, Message = ex.Message });
		}

		protected void LogError(T record, string errorMessage, string errorName = "Error")
		{
			LogError(record, new Error() { Code = errorName, Message = errorMessage });
		}

		protected void LogErrors(T record, IEnumerable<Error> errors)
		{
			if (errors != null)
			{
				foreach (var error in errors)
				{
					LogError(record, error);
				}
			}
		}

		protected void LogError(T record, Error error)
		{
			Parent.Log.Error("Error importing " + record.GetFriendlyIdentifier() + ": " + error.Message);
			// Creates the error list if needed; the record is serialised afterwards with the
			// error list.
			if (record.Errors == null)
			{
				record.Errors = new List<Error>();
			}

			record.Errors.Add(error);
		}
	}
}
