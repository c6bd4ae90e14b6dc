/*
 * Drives one input record at a time through a fixed insert-or-update sequence against a SOAP API.
 * Each result is recorded in a truth store that maps external ids to internal ids per profile.
 * Subclasses supply how to connect, create and update, and may hook in pre-processing,
 * post-processing and validation. The API object is created on first use and reused for later
 * records.
 */
using Quaberia.VelriRen.Interfaces;
using Quaberia.VelriRen.Objects;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using System;
using System.Globalization;
using System.Collections.Generic;

namespace Quaberia.VelriRen.Helpers
{
	/// <summary>
	/// Records must expose Id, ExternalId and Messages and have a parameterless constructor.
	/// </summary>
	public abstract class GenericSoapApiHelper<VelriRenAPI, VelriRenObject> where VelriRenObject : IVelriRenTruthObject, new()
	{
		#region Protected Fields

		protected VelriRenIntegratorSDKConnection _dorteRenConnection;
		/// <summary>
		/// Stays null until the first InsertOrUpdateVelriRenObject call connects, then is reused
		/// for the helper's lifetime.
		/// </summary>
		protected VelriRenAPI _velriRenApi;
		protected ILog _log;
		protected ITruth _truth;
		protected string _dataType;
		/// <summary>
		/// Overwritten by every InsertOrUpdateVelriRenObject call, so subclasses reading it during
		/// processing see the current record's profile.
		/// </summary>
		protected string _truthProfileId;

		#endregion Protected Fields

		#region Constructors

		public GenericSoapApiHelper(VelriRenIntegratorSDKConnection connection, ILog log, ITruth truth, string dataType)
		{
			_dorteRenConnection = connection;
			_log = log;
			_truth = truth;
			_dataType = dataType;
		}

		#endregion Constructors

		#region Methods

		/// <summary>
		/// Order matters. The truth lookup may fill Id, pre-processing may fill it from a match,
		/// and only then does Id choose between update and create. New-record validation runs only
		/// on the create path. Input messages are emptied first so each call starts fresh. The
		/// output gets the input's ExternalId before its Id is stored in the truth store.
		/// </summary>
		public VelriRenObject InsertOrUpdateVelriRenObject(string truthProfileId, VelriRenObject velriRenObject, int recordIndexInInputDocument)
		{
			_truthProfileId = truthProfileId;

			if (_velriRenApi == null)
			{
				try
				{
					_velriRenApi = InstantiateAndConnectToApi(_dorteRenConnection);
				}
				catch (Exception ex)
				{
					// Wraps connection failures with the data type in title case, such as
					// "Company", and keeps the original as the inner exception.
					throw new Exception($"An error occurred while attempting to connect to the VelriRen {CultureInfo.CurrentCulture.TextInfo.ToTitleCase(_dataType)} API, please ensure that the credentials you are providing are valid for the specified API endpoint.", ex);
				}
			}

			VelriRenObject returnVelriRenObject = default;

			if (velriRenObject.Messages == null)
			{
				velriRenObject.Messages = new List<string>();
			}
			else if (velriRenObject.Messages.Count > 0)
			{
				velriRenObject.Messages.Clear();
			}

			if (string.IsNullOrEmpty(velriRenObject.ExternalId))
				_log.Warning($"No ExternalId was provided for {GetFriendlyRecordIdentifier(velriRenObject, recordIndexInInputDocument)}, Quaberia will be not be able to manage matching existing records.");

			if (velriRenObject.Id == 0 && !string.IsNullOrEmpty(velriRenObject.ExternalId))
			{
				_log.Debug($"{GetFriendlyRecordIdentifier(velriRenObject, recordIndexInInputDocument)} with ExternalId {velriRenObject.ExternalId} was provided, checking the Truth database to see if this record has previously been processed by this Workflow", LogLevelEnum.Task);

				var existingId = _truth.GetInternalId(velriRenObject, velriRenObject.ExternalId, truthProfileId);
				// A stored internal id that is empty or not an integer is ignored, and the record
				// stays new.
				if (!string.IsNullOrEmpty(existingId) && int.TryParse(existingId, out int cwId))
				{
					velriRenObject.Id = cwId;
				}
			}

			PreProcessVelriRenObject(_velriRenApi, velriRenObject, recordIndexInInputDocument);

			if (velriRenObject.Id != 0)
			{
				returnVelriRenObject = UpdateVelriRenRecord(_velriRenApi, velriRenObject, recordIndexInInputDocument);
			}
			else
			{
				if (!ValidateNewVelriRenRecord(ref velriRenObject, recordIndexInInputDocument))
				{
					throw new Exception("Record failed validation.");
				}
				returnVelriRenObject = CreateVelriRenRecord(_velriRenApi, velriRenObject, recordIndexInInputDocument);
			}

			// carry the ExternalId over to the output object (this to also covers output of validated records)
			returnVelriRenObject.ExternalId = velriRenObject.ExternalId;
			PostProcessVelriRenObject(_velriRenApi, returnVelriRenObject, velriRenObject, recordIndexInInputDocument);

			_truth.UpsertWithInternalId(returnVelriRenObject, returnVelriRenObject.Id.ToString(), returnVelriRenObject.ExternalId, truthProfileId);

			return returnVelriRenObject;
		}

		/// <summary>
		/// This method handles checking if there is an existing record on the target VelriRen instance that matches the supplied record and returning the match if found
		/// </summary>
		/// <param name="velriRenObject"></param>
		protected virtual void PreProcessVelriRenObject(VelriRenAPI velriRenApi, VelriRenObject velriRenObject, int recordIndexInInputDocument)
		{
		}

		protected abstract VelriRenAPI InstantiateAndConnectToApi(VelriRenIntegratorSDKConnection sdkConnection);

		protected abstract VelriRenObject CreateVelriRenRecord(VelriRenAPI velrirenApi, VelriRenObject objectToCreate, int recordIndexInInputDocument);

		protected virtual void PostProcessVelriRenObject(VelriRenAPI velriRenApi, VelriRenObject createdVelriRenObject, VelriRenObject inputVelriRenObject, int recordIndexInInputDocument)
		{
		}

		public virtual string GetFriendlyRecordIdentifier(VelriRenObject processedRecord, int recordIndex)
		{
			if (processedRecord != null)
			{
				if (processedRecord.Id != 0)
				{
					return $"{_dataType} with Id [{processedRecord.Id}]";
				}
				else if (!string.IsNullOrWhiteSpace(processedRecord.ExternalId))
				{
					return $"{_dataType} with ExternalId [{processedRecord.ExternalId}]";
				}
			}

			// Builds an ordinal from the zero-based index. Index 0 gives "1st". Index 10 gives 11,
			// whose tens digit 1 forces "11th". Index 21 gives "22nd".
			int displayIndex = recordIndex + 1;
			int secondToLastDigit = displayIndex % 100 / 10;
			int digit = displayIndex % 10;
			string appendTo = string.Empty;

			if (secondToLastDigit == 1)
			{
				appendTo = "th";
			}
			else
			{
				switch (digit)
				{
					case 1:
						appendTo = "st";
						break;

					case 2:
						appendTo = "nd";
						break;

					case 3:
						appendTo = "rd";
						break;

					default:
						appendTo = "th";
						break;
				}
			}

			return $"the {displayIndex}{appendTo} {_dataType} in the Input";
		}

		protected abstract VelriRenObject UpdateVelriRenRecord(VelriRenAPI velrirenApi, VelriRenObject objectToUpdate, int recordIndexInInputDocument);

		/// <summary>
		/// Override this method to perform any validation on objects that are being inserted into the target VelriRen instance with an input record that has no Matching field
		/// </summary>
		/// <param name="objectToValidate"></param>
		/// <param name="recordIndexInInputDocument"></param>
		/// <returns></returns>
		protected virtual bool ValidateNewVelriRenRecord(ref VelriRenObject objectToValidate, int recordIndexInInputDocument)
		{
			return true;
		}

		#endregion Methods
	}
}
