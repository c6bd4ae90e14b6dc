/*
 * Imports HubSpot objects from an XML collection: records are read and pre-validated, matched to
 * existing HubSpot objects by key property, then created or updated one by one, with their
 * associated child objects batch-uploaded and linked to them. Each top-level record ends in either
 * the success file or the fail file, and the success file is returned for the next task. A
 * LookupHelper and a once-per-run warning flag are shared state that are reset at the start of
 * each run. Validation rewrites some values in place, such as dates, booleans and owner lookups,
 * so the upload step sends the normalised values.
 */
using RestSharp;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core;
using Quaberia.Core.Objects;
using Quaberia.Common.Serialization;
using Quaberia.Core.Attributes;
using Quaberia.CRM.HubSpot;
using Quaberia.CRM.HubSpot.Api.Objects;
using Quaberia.CRM.HubSpot.Model;
using Quaberia.CRM.HubSpot.Helpers;
using Error = Quaberia.CRM.HubSpot.Model.Error;

namespace Quaberia.CRM.HubSpot.Tasks
{
	/// <summary>
	/// This task allows you to imports various object types (Contacts, Companies, Deals, etc) in to HubSpot from an XML file.
	/// </summary>
	[Serializable]
	[Task("Import Objects", "Workflow")]
	[HelpLink("hubspot/import-objects.html")]
	public class ImportObjects : BaseHubSpotTask
	{
		/// <summary>
		/// Created at the start of each run from the objects and owners APIs and cleared once
		/// processing ends. Both key lookups and owner lookups go through it, so they only work
		/// while a run is in progress.
		/// </summary>
		private LookupHelper? _lookupHelper;
		/// <summary>
		/// Ensures the "no Id or Key" warning is written at most once per run, however many records
		/// or nested associated objects lack both.
		/// </summary>
		private bool _keyWarningLogged = false;

		#region [Tool Properties]

		#region File Settings

		/// <summary>
		/// The file containing the records you wish to process.
		/// </summary>
		[Category("File Settings")]
		[DisplayName("Input File")]
		[Description("The file containing the records you wish to process.")]
		public QuaberiaObject InputFile { get; set; }

		/// <summary>
		/// The file to write successful records to.
		/// </summary>
		[Category("File Settings")]
		[DisplayName("Success File")]
		[Description("The file to write successful records to.")]
		public QuaberiaObject SuccessFile { get; set; }

		/// <summary>
		/// The file to write failed records to.
		/// </summary>
		[Category("File Settings")]
		[DisplayName("Fail File")]
		[Description("The file to write failed records to.")]
		public QuaberiaObject FailFile { get; set; }

		#endregion

		#endregion

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		public ImportObjects()
		{
			// The three files get default names, so a freshly created task points at predictable
			// file names until they are configured.
			Name = "Import Objects";

			InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "hubspot_import_objects.xml");
			SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "hubspot_import_objects_success.xml");
			FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "hubspot_import_objects_fail.xml");
		}

		#endregion

		#region HubSpotTask

		/// <summary>
		/// The input is read and closed before the output files are opened, so a read or
		/// deserialization failure propagates from here and no output file is created. After that,
		/// any exception is logged and the run is marked as failed, but both output files are still
		/// written with whatever had been sorted so far. Records skipped because of cancellation
		/// appear in neither file.
		/// </summary>
		protected override QuaberiaObject RunHubSpotInternal(IProgress progress, ILog log, QuaberiaObject? chainedInput)
		{
			// A fresh helper is created for each run, so lookup results are not shared between
			// runs.
			_lookupHelper = new LookupHelper(ApiClient.Objects, ApiClient.Owners);
			_keyWarningLogged = false;

			#region Setup Validation

			// The collection's ObjectType is copied into both output collections, so the success
			// and fail files describe the same type as the input.
			HubSpotObjectCollection input;
			using (Stream inputStream = InputFile.OpenRead("Input File"))
			{
				input = SerializeStreamHelper.Deserialize<HubSpotObjectCollection>(inputStream);
			}

			HubSpotObjectCollection successOutput = new HubSpotObjectCollection() { ObjectType = input.ObjectType };
			HubSpotObjectCollection failOutput = new HubSpotObjectCollection() { ObjectType = input.ObjectType };

			using (Stream successStream = SuccessFile.OpenWrite("Success File"))
			{
				using (Stream failStream = FailFile.OpenWrite("Fail File"))
				{
					try
					{
						// InCount is taken before pre-validation removes any records, so it counts
						// every record in the file, including those that end up in the fail
						// output.
						InCount = input.Objects.Count;

						if (InCount > 0)
						{
							// The object type in the input may be a name or an ID. A null result
							// means HubSpot knows neither, so nothing can be imported.
							string objectTypeId = ObjectTypeHelper.GetId(input.ObjectType, ApiClient.Schemas);

							if (objectTypeId == null)
							{
								log.Error($"The ObjectType '{input.ObjectType}' was not found in HubSpot");

								LastResult = ResultCode.Fail;

								// This return happens inside the using blocks and before
								// serialization, so the output streams are opened but nothing is
								// written to them.
								return new QuaberiaObject();
							}

							// pre-validation, remove any badly formed records from the input.
							for (int i = 0; i < input.Objects.Count; )
							{
								// The index only moves forward when a record is kept. RemoveAt
								// shifts the next record into slot i, so for example removing
								// record 2 of 5 means the old record 3 is checked next at index 2.
								HubSpotObject record = input.Objects[i];

								if (!PreValidateObject(record, objectTypeId))
								{
									input.Objects.RemoveAt(i);
									failOutput.Objects.Add(record);
								}
								else
								{
									i++;
								}
							}


							// 1. Perform key lookups - each unique key property will have one lookup, then the result
							// gets used to look up the matching HubSpot object for each record in the input, if any. This
							// is faster than performing a separate lookup for each input record.
							PerformKeyLookups(input, objectTypeId, failOutput);

							// 2. Iterate though input
							for (int i = 0; i < input.Objects.Count; i++)
							{
								if (progress.Cancelled)
									break;

								HubSpotObject record = input.Objects[i];

								// A record succeeds only if its own create or update succeeds and
								// the upload of its associated children also reports success.
								if (UploadRecord(record, objectTypeId))
								{
									successOutput.Objects.Add(record);
								}
								else
								{
									failOutput.Objects.Add(record);
								}

								// Progress is measured against the remaining list after removals.
								// For example, with 4 records left, finishing index 2 gives (3 /
								// 4) * 100 = 75.
								progress.Update((int)(((float)(i + 1) / (float)input.Objects.Count) * 100.0f));
							}

							LastResult = Parent.Progress.Cancelled ? ResultCode.Cancelled : ResultCode.Success;
						}
						else
						{
							LastResult = ResultCode.SuccessNoData;
						}
					}
					catch (Exception ex)
					{
						log.Error(ex);

						LastResult = ResultCode.Fail;
					}

					// The helper is cleared before serialization, so any use of a lookup after
					// this point would fail.
					_lookupHelper = null;

					SerializeStreamHelper.Serialize(successStream, successOutput);
					SerializeStreamHelper.Serialize(failStream, failOutput);
				}
			}

			// OutCount and ErrorCount come from the two output collections, so together they can
			// be less than InCount when the run is cancelled or fails partway.
			OutCount = successOutput.Objects.Count;
			ErrorCount = failOutput.Objects.Count;

			#endregion

			progress.Complete();
			return SuccessFile.ToTaskReturnFile();
		}

		/// <summary>
		/// This method validates one record and, recursively, every object nested in its
		/// associations. The top-level call leaves parentRecord null, so it becomes the record
		/// itself. Nested calls pass the top-level record along, so errors on a child are also
		/// recorded against the top-level record. Most checks set success to false and carry on, so
		/// several problems can be reported for one record. An unknown object type or a
		/// non-writable type stops the check at once.
		/// </summary>
		private bool PreValidateObject(HubSpotObject record, string objectType, HubSpotObject? parentRecord = null, string? parentObjectType = null)
		{
			bool success = true;

			// Because parentRecord equals record only at the top level, the later checks can use
			// parentRecord == record to tell the top level from a nested level.
			if (parentRecord == null) parentRecord = record;
			if (parentObjectType == null) parentObjectType = objectType;

			string objectTypeId = ObjectTypeHelper.GetId(objectType, ApiClient.Schemas);

			if (objectTypeId == null)
			{
				LogError(record, objectType, "ObjectType is set to '" + objectType + "', but no object was found in HubSpot with this name or ID", parentRecord, parentObjectType);

				return false;
			}

			// Key checks only apply when there is no Id, because an explicit Id is always used
			// as-is for the update.
			if (!record.Id.HasValue)
			{
				if (record.Key != null)
				{
					// The key names a property whose value is used for matching. PerformKeyLookups
					// later reads that value from Properties, so the property must be present.
					if (record.Properties == null || !record.Properties.Any(p => p.Name == record.Key))
					{
						LogError(record, objectType, "Key is set to '" + record.Key + "' but there is no 'Property' element specified with this name", parentRecord, parentObjectType);

						success = false;
					}

					if (!Connection.PropertyHelper.PropertyExists(objectType, record.Key, ApiClient.Properties, ApiClient.Schemas))
					{
						LogError(record, objectType, "Key is set to '" + record.Key + "' but there is no property on the " + ObjectTypeHelper.GetNameSingularLower(objectType, ApiClient.Schemas) + " object with this API name", parentRecord, parentObjectType);

						success = false;
					}
				}
				else if (!_keyWarningLogged)
				{
					Parent.Log.Warning("There are one or more objects with no 'Id' or 'Key' element specified. No matching to existing HubSpot objects will be performed in these cases.");

					_keyWarningLogged = true;
				}
			}

			// A top-level record with no properties is rejected. A nested object may have no
			// properties if it has an Id, because then it is only associated and not created or
			// updated.
			if (record.Properties == null || record.Properties.Count == 0)
			{
				if (parentRecord == record)
				{
					LogError(record, objectType, $"At least one 'Property' element must be specified in order to create or update a record in HubSpot");

					success = false;
				}
				else if (!record.Id.HasValue)
				{
					LogError(record, objectType, $"An 'Id', 'Key' or 'Properties' element must be specified within an 'Association' element", parentRecord, parentObjectType);

					success = false;
				}
			}
			else
			{
				// This compares the resolved type ID, not the name given in the input, and returns
				// at once without validating properties or associations.
				if (objectTypeId == "invoice" || objectTypeId == "commerce_payments" || objectTypeId == "subscriptions")
				{
					LogError(record, objectType, $"The ObjectType '{objectType}' can't be created or updated in HubSpot");

					return false;
				}

				foreach (Model.Property property in record.Properties)
				{
					if (!PreValidateProperty(property, record, objectType, parentRecord, parentObjectType))
					{
						success = false;
					}
				}

				// For example, two "phone" Property elements form one group with a count of 2,
				// which produces one error for "phone".
				var duplicateProperties = record.Properties.GroupBy(p => p.Name).Where(g => g.Count() > 1);

				if (duplicateProperties.Count() > 0)
				{
					foreach (var group in duplicateProperties)
					{
						LogError(record, objectType, $"There is more than one 'Property' element in the 'Properties' collection with name '{group.Key}'. Each property should only appear once", parentRecord, parentObjectType);
					}

					success = false;
				}
			}

			if (record.Associations != null && record.Associations.Count > 0)
			{
				foreach (Association association in record.Associations)
				{
					// Associations without an AssociatedObjects element are skipped without any
					// check.
					if (association.AssociatedObjects != null)
					{
						if (ObjectTypeHelper.GetId(association.ObjectType, ApiClient.Schemas) == null)
						{
							LogError(record, objectType, "The associated ObjectType '" + association.ObjectType + "' was not found in HubSpot", parentRecord, parentObjectType);

							success = false;
						}
						else
						{
							// At least one association definition must exist between the two
							// types. Child records are later linked through the default
							// association between them.
							if (AssociationHelper.GetAssociations(objectType, association.ObjectType, ApiClient.Associations, ApiClient.Schemas)?.Count > 0)
							{
								foreach (AssociatedObject associatedObject in association.AssociatedObjects)
								{
									// A bare Id on the associated object is copied into its
									// HubSpotObject, creating one if needed. The upload step reads
									// only HubSpotObject, so this change to the input is what lets
									// Id-only associations be linked.
									if (associatedObject.Id.HasValue && associatedObject.HubSpotObject?.Id == null)
									{
										if (associatedObject.HubSpotObject == null)
										{
											associatedObject.HubSpotObject = new HubSpotObject();
										}

										associatedObject.HubSpotObject.Id = associatedObject.Id;
									}

									if (associatedObject.HubSpotObject == null)
									{
										LogError(record, objectType, "No 'Id' or 'HubSpotObject' element was provided for a " + ObjectTypeHelper.GetNameSingularLower(association.ObjectType, ApiClient.Schemas) + " association", parentRecord, parentObjectType);

										success = false;
									}
									else if (!PreValidateObject(associatedObject.HubSpotObject, association.ObjectType, parentRecord, parentObjectType))
									{
										success = false;
									}
								}
							}
							else
							{
								LogError(record, objectType, "No association was found between the '" + objectType + "' and '" + association.ObjectType + "' object types in HubSpot", parentRecord, parentObjectType);

								success = false;
							}
						}
					}
				}
			}

			return success;
		}

		/// <summary>
		/// The checks run in this order: name, existence of the property, read-only flag, owner
		/// lookup, then type-specific value checks. The first failure logs one error and returns
		/// false. The lookup comes before the value checks so that a resolved owner Id is then
		/// checked and formatted like any other value.
		/// </summary>
		private bool PreValidateProperty(Model.Property property, HubSpotObject record, string objectType, HubSpotObject? parentRecord, string? parentObjectType)
		{
			if (string.IsNullOrEmpty(property.Name))
			{
				LogError(record, objectType, "A 'Name' attribute must be specified for each 'Property' element", parentRecord, parentObjectType);

				return false;
			}

			// The property definition is found by API name on the record's object type. It
			// supplies the type, field type, options and read-only flag used below.
			PropertyDefinition propertyDefinition = Connection.PropertyHelper.GetProperty(objectType, property.Name, ApiClient.Properties, ApiClient.Schemas);

			if (propertyDefinition == null)
			{
				LogError(record, objectType, "There is no property with API name '" + property.Name + "' on the " + ObjectTypeHelper.GetNameSingularLower(objectType, ApiClient.Schemas) + " object", parentRecord, parentObjectType);

				return false;
			}

			if (propertyDefinition.ModificationMetadata?.ReadOnlyValue == true)
			{
				LogError(record, objectType, "The '" + property.Name+ "' property is read only", parentRecord, parentObjectType);

				return false;
			}

			if (property.LookupProperties != null && property.LookupProperties.Count > 0)
			{
				// An explicit Value takes priority, and the lookup elements are ignored with only
				// a warning.
				if (property.Value != null)
				{
					LogWarning(record, objectType, $"The LookupProperty elements specified for the '{property.Name}' property will be ignored, as a Value attribute has been specified", parentRecord, parentObjectType);
				}
				else
				{
					if (!PreValidateLookupProperty(property, propertyDefinition, record, objectType, parentRecord, parentObjectType))
						return false;

					// Exactly one matching owner is needed. Its Id becomes the property's Value,
					// which is then sent like a literal value.
					List<Owner> matches = _lookupHelper.OwnerLookup(property.LookupProperties);

					if (matches.Count == 1)
					{
						property.Value = matches[0].Id?.ToString();
					}
					else if (matches.Count > 1)
					{
						LogError(record, objectType, "More than one owner was found matching the conditions: " + string.Join(" AND ", property.LookupProperties), parentRecord, parentObjectType);

						return false;
					}
					else
					{
						LogError(record, objectType, "No owner was found matching the conditions: " + string.Join(" AND ", property.LookupProperties), parentRecord, parentObjectType);

						return false;
					}
				}
			}

			// A null Value passes without type checks, so only properties that have a value are
			// checked or rewritten.
			if (property.Value != null)
			{
				if (propertyDefinition.Type == "number")
				{
					// Numbers are only checked and are sent unchanged. double.TryParse uses the
					// current culture, so the accepted decimal separator depends on the machine.
					if (!double.TryParse(property.Value, out double val))
					{
						LogError(record, objectType, $"'{property.Value}' is not a valid value for the '{property.Name}' property, it is not a valid number", parentRecord, parentObjectType);

						return false;
					}
				}

				// DateTime.TryParse accepts input in the current culture's formats. Only the
				// output format is fixed.
				if (propertyDefinition.Type == "date" || propertyDefinition.Type == "datetime")
				{
					// Dates are rewritten into a fixed format, for example "yyyy-MM-dd" for a date
					// property. A datetime property takes the parsed value converted to UTC, with a
					// literal Z appended.
					if (DateTime.TryParse(property.Value, out DateTime val))
					{
						if (propertyDefinition.Type == "date")
						{
							property.Value = val.ToString("yyyy-MM-dd");
						}
						else
						{
							property.Value = val.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffZ", System.Globalization.CultureInfo.InvariantCulture);
						}
					}
					else
					{
						LogError(record, objectType, $"'{property.Value}' is not a valid value for the '{property.Name}' property, it is not a valid date/time", parentRecord, parentObjectType);

						return false;
					}
				}

				if (propertyDefinition.Type == "bool")
				{
					if (bool.TryParse(property.Value, out bool val))
					{
						property.Value = val ? "true" : "false"; // Normalise the data - HubSpot may require "true" or "false"
					}
					else
					{
						LogError(record, objectType, $"'{property.Value}' is not a valid value for the '{property.Name}' property, it is not a valid boolean", parentRecord, parentObjectType);

						return false;
					}
				}

				// Enumerations shown as a boolean checkbox are treated like booleans. Other
				// enumerations hold one option value, or several separated by semicolons.
				if (propertyDefinition.Type == "enumeration")
				{
					if (propertyDefinition.FieldType == "booleancheckbox")
					{
						if (bool.TryParse(property.Value, out bool val))
						{
							property.Value = val ? "true" : "false"; // Normalise the data - HubSpot may require "true" or "false"
						}
						else
						{
							LogError(record, objectType, 
								$"'{property.Value}' is not a valid value for the '{property.Name}' property, it is not a valid boolean", 
								parentRecord, parentObjectType);

							return false;
						}
					}
					else
					{
						// For example, "a;b" splits into two values, which is only allowed when
						// FieldType is "checkbox". Otherwise the property is rejected.
						string[] values = property.Value.Split(';');

						if (values.Length > 1 && propertyDefinition.FieldType != "checkbox")
						{
							LogError(record, objectType, $"'{property.Value}' is not a valid value for the '{property.Name}' property, this enumeration does not support selecting multiple values", parentRecord, parentObjectType);

							return false;
						}

						// Values are only checked against Options when the definition lists at
						// least one option. An empty options list accepts any value.
						if (propertyDefinition.Options.Any())
						{
							foreach (string value in values)
							{
								if (!propertyDefinition.Options.Any(o => o.Value == value))
								{
									LogError(record, objectType, $"'{value}' is not a valid value for the '{property.Name}' property, it does not appear on the list of values for this enumeration: " + string.Join(", ", propertyDefinition.Options.Select(o => o.Value)), parentRecord, parentObjectType);

									return false;
								}
							}
						}
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Checks the LookupProperty elements of a property before any owner lookup runs. The
		/// property must reference the owner object. Each element must use one of four names and
		/// have a Value. The first bad element stops the check at once, but duplicate names are all
		/// reported before returning false.
		/// </summary>
		private bool PreValidateLookupProperty(Model.Property property, PropertyDefinition propertyDefinition, HubSpotObject record, string objectType, HubSpotObject? parentRecord, string? parentObjectType)
		{
			if (propertyDefinition.ReferencedObjectType == null || !propertyDefinition.ReferencedObjectType.Equals("owner", StringComparison.OrdinalIgnoreCase))
			{
				LogError(record, objectType, $"The 'LookupProperty' elements specified for the '{property.Name}' property are invalid, they can only be used in conjunction with properties that reference the 'owner' object", parentRecord, parentObjectType);

				return false;
			}

			foreach (var lookupProperty in property.LookupProperties)
			{
				if (lookupProperty.Name != "email" && lookupProperty.Name != "firstName" && lookupProperty.Name != "lastName" && lookupProperty.Name != "userId")
				{
					LogError(record, objectType, $"A 'LookupProperty' element specified for the '{property.Name}' property is invalid, the 'Name' specified is '{lookupProperty.Name}', but it can only be 'email', 'firstName', 'lastName' or 'userId'", parentRecord, parentObjectType);

					return false;
				}

				if (lookupProperty.Value == null)
				{
					LogError(record, objectType, $"A 'LookupProperty' element specified for the '{property.Name}' property is invalid, a 'Value' attribute was not specified", parentRecord, parentObjectType);

					return false;
				}
			}

			var duplicateProperties = property.LookupProperties.GroupBy(p => p.Name).Where(g => g.Count() > 1);

			if (duplicateProperties.Count() > 0)
			{
				foreach (var group in duplicateProperties)
				{
					LogError(record, objectType, $"There is more than one 'LookupProperty' element with name '{group.Key}' specified for the '{property.Name}' property", parentRecord, parentObjectType);
				}

				return false;
			}

			return true;
		}
		
		/// <summary>
		/// Records with no Id but with a Key are grouped by key property name, so each distinct key
		/// name costs one lookup call for all of its distinct values. For example, three records
		/// keyed on "ref" with values 7, 7 and 9 make one call for {7, 9}. A single match gives
		/// every record with that key value the found Id. Several matches make those records fail.
		/// When no fail collection is given they stay in the input, and only the false return
		/// signals the problem.
		/// </summary>
		private bool PerformKeyLookups(HubSpotObjectCollection input, string objectType, HubSpotObjectCollection? fail = null)
		{
			bool success = true;

			List<HubSpotObject> keyObjects = input.Objects.Where(o => !o.Id.HasValue && !string.IsNullOrEmpty(o.Key)).ToList();

			foreach (var group in keyObjects.GroupBy(o => o.Key))
			{
				// This assumes each record has a property named after its key, which
				// pre-validation checks for top-level and nested records.
				IEnumerable<string> keys = group.Select(r => r.Properties.First(p => p.Name == group.Key).Value).Distinct();

				var lookupResult = _lookupHelper.KeyLookup(objectType, group.Key, keys, 10, 100);
				
				foreach (string keyValue in keys)
				{
					// The lookup result is indexed by key value. A null or empty list means no
					// existing object, so the record keeps a null Id and is created later.
					List<HubSpotObject> recordMatches = lookupResult[keyValue];

					if (recordMatches != null && recordMatches.Count > 0)
					{
						// IsMatch is used to find every record in the key set with this key value,
						// so duplicate input rows receive the same Id.
						foreach (HubSpotObject record in keyObjects.Where(o => o.IsMatch(group.Key, keyValue)))
						{
							if (recordMatches.Count == 1)
							{
								// Assign the Id to all records that match the "key" value
								record.Id = recordMatches[0].Id;

								Parent.Log.Debug($"The {ObjectTypeHelper.GetNameSingularLower(objectType, ApiClient.Schemas)} with ID {record.Id} was found in HubSpot where {group.Key} = {keyValue}");
							}
							else
							{
								LogError(record, objectType, "More than one " + ObjectTypeHelper.GetNameSingularLower(objectType, ApiClient.Schemas) + " was found in HubSpot where " + group.Key + " = " + keyValue);

								if (fail != null)
								{
									// Removing from input is possible inside this loop because the
									// loop enumerates keyObjects, a separate list built before any
									// removal.
									input.Objects.Remove(record);
									fail.Objects.Add(record);
								}

								success = false;
							}
						}
					}
					else
					{
						Parent.Log.Debug("No " + ObjectTypeHelper.GetNameSingularLower(objectType, ApiClient.Schemas) + " was found in HubSpot where " + group.Key + " = " + keyValue);
					}
				}
			}

			return success;
		}

		/// <summary>
		/// A record with an Id is updated, and a record without one is created. Afterwards the
		/// record is overwritten with the server's properties and timestamps, so the success file
		/// holds what HubSpot returned rather than what was sent. Only a failure of this single
		/// call is caught here. Child uploads run afterwards and decide the final result.
		/// </summary>
		private bool UploadRecord(HubSpotObject record, string objectTypeId)
		{
			try
			{
				// Update or create the record
				// If there is a ID set, we'll just use Update, rather than UpdateOrCreate, this will throw an exception if the record doesn't actually exist.

				HubSpotObject response;

				if (record.Id.HasValue)
				{
					UpdateObjectRequest body = new UpdateObjectRequest() { Properties = record.Properties };

					response = ApiClient.Objects.Update(objectTypeId, record.Id.ToString(), body);
				}
				else
				{
					CreateObjectRequest body = new CreateObjectRequest() { Properties = record.Properties };

					response = ApiClient.Objects.Create(objectTypeId, body);

					// Return the new ID in the output
					record.Id = response.Id;
				}

				// Return the Properties in the output
				record.Properties = response.Properties;
				record.Archived = response.Archived;
				record.CreatedAt = response.CreatedAt;
				record.UpdatedAt = response.UpdatedAt;
			}
			catch (Exception ex)
			{
				// The exception overload records the exception's type name as the error name.
				LogError(record, objectTypeId, ex);

				return false;
			}

			// Recursive Upload Child Records and Create Associations
			return UploadChildRecords(record, objectTypeId);
		}

		/// <summary>
		/// Walks the association tree under a record that now has an Id. For each association, the
		/// child objects get key lookups, are batch-created or updated, and are linked to this
		/// record, then their own children are handled recursively. From UploadRecord the parent
		/// arguments are null, so warnings in deeper levels are recorded only on the child itself.
		/// The first failed key lookup or failed subtree returns false and skips any associations
		/// still left.
		/// </summary>
		private bool UploadChildRecords(HubSpotObject record, string objectTypeId, HubSpotObject? parentRecord = null, string? parentObjectTypeId = null)
		{
			// If there are associations AND an ID, the assumption is that all the related objects should be associated
			// to the primary object

			if (record.Id.HasValue && record.Associations != null && record.Associations.Count > 0)
			{
				foreach (var association in record.Associations)
				{
					if (association.AssociatedObjects?.Count > 0)
					{
						HubSpotObjectCollection childObjects = new HubSpotObjectCollection();
						// Children are collected from HubSpotObject, which pre-validation fills in
						// for Id-only associations.
						childObjects.Objects.AddRange(association.AssociatedObjects.Select(o => o.HubSpotObject));

						string childObjectTypeId = ObjectTypeHelper.GetId(association.ObjectType, ApiClient.Schemas);

						// No fail collection is passed, so ambiguous child keys leave the children
						// in place and only return false.
						if (PerformKeyLookups(childObjects, childObjectTypeId))
						{
							// BatchUpload returns nothing, so its failures become warnings on the
							// records and do not change the result.
							BatchUpload(childObjects, childObjectTypeId, record.Id.Value, objectTypeId, parentRecord, parentObjectTypeId);

							// Recursively perform the upload on the child objects (if there are any)
							foreach(var childObject in childObjects.Objects)
							{
								if (!UploadChildRecords(childObject, childObjectTypeId, parentRecord, parentObjectTypeId))
									return false;
							}
						}
						else
						{
							return false;
						}
					}
				}
			}

			return true;
		}

		/// <summary>
		/// objectId is the parent's HubSpot Id, and every child Id collected here is linked to it.
		/// Children are split into four groups. Records with no Id but with properties are created.
		/// Records with an Id and at least one property other than their key are updated. Records
		/// with an Id and no such property are only linked. Records with no Id and no properties
		/// get a warning and are skipped.
		/// </summary>
		private void BatchUpload(HubSpotObjectCollection childObjects, string childObjectTypeId, long objectId, string objectTypeID, HubSpotObject? parentRecord, string? parentObjectTypeId)
		{
			int count = 0;
			List<long> associationIdList = new List<long>();

			var recordsWithId = childObjects.Objects.Where(o => o.Id.HasValue);

			var recordsWithoutId = childObjects.Objects.Where(o => !o.Id.HasValue);

			// The create and update lists are built before any request is sent, so records given
			// an Id by the create batch are not updated again in the update batch.
			var recordsForCreate = recordsWithoutId.Where(o => o.Properties?.Count > 0).ToList();

			var recordsForUpdate = recordsWithId.Where(o => o.Properties?.Count > 0 && 
															o.Properties.Any(p => p.Name != o.Key)).ToList();

			// Batch Create In 100 Item Chunks 

			if (recordsWithoutId.Count() > recordsForCreate.Count)
			{
				foreach (var record in recordsWithoutId.Where(o => o.Properties == null || o.Properties.Count == 0))
				{
					LogWarning(record, childObjectTypeId, $"No matching record was found in HubSpot and it can't be created as there are no properties specified", parentRecord, parentObjectTypeId);
				}
			}

			if (recordsWithId.Count() > recordsForUpdate.Count)
			{
				// These Ids are linked without any create or update, for example a child that only
				// has an Id or whose only property is the key it was matched on.
				associationIdList.AddRange(recordsWithId.Where(o => o.Properties == null || o.Properties.Count == 0 || !o.Properties.Any(p => p.Name != o.Key)).Select(o => o.Id.Value));
			}

			BatchCreateObjectsRequest createRequest = new BatchCreateObjectsRequest();
			BatchUpdateObjectsRequest updateRequest = new BatchUpdateObjectsRequest();

			// Batch Create Request
			while (count < recordsForCreate.Count())
			{
				List<HubSpotObject> recordList = recordsForCreate.Skip(count).Take(100).ToList();

				createRequest.Inputs = new System.Collections.Generic.List<CreateObjectRequest>();

				foreach (HubSpotObject record in recordList)
				{
					// The trace id is the record's position within this chunk, counting from 0 to
					// the chunk size minus one, and it is used to match results back below.
					createRequest.Inputs.Add(new CreateObjectRequest() { Properties = record.Properties, ObjectWriteTraceId = createRequest.Inputs.Count.ToString() });
				}

				BatchReadResponse<HubSpotObject> batchResponse = null;

				try
				{
					batchResponse = ApiClient.Objects.BatchCreate(childObjectTypeId, createRequest);
				}
				catch (Exception ex)
				{
					// A failed batch produces a warning on every record in the chunk, and the loop
					// goes on to the next chunk.
					foreach (var record in recordList)
					{
						LogWarning(record, childObjectTypeId, $"Failed to create the object due to the following error: {ex.Message}");
					}
				}

				if (batchResponse != null)
				{
					// Created results come back in no set order, so each is paired with the
					// submitted record whose position it carries as its objectWriteTraceId.
					// Results without an Id are dropped before the pairing.
					List<HubSpotObject> createResultResponse = batchResponse.Results.Where(o => o.Id.HasValue).ToList();
					associationIdList.AddRange(createResultResponse.Select(o => o.Id.Value));

					// A record that no result carries keeps a null Id and is not recursed into
					// for its own associations.
					for (int i = 0; i < recordList.Count(); i++) 
					{
						var createResult = createResultResponse.FirstOrDefault(o => o.ObjectWriteTraceId == i.ToString());

						if (createResult != null)
						{
							recordList[i].Id = createResult.Id;
							recordList[i].Properties = createResult.Properties;
							recordList[i].Archived = createResult.Archived;
							recordList[i].CreatedAt = createResult.CreatedAt;
							recordList[i].UpdatedAt = createResult.UpdatedAt;
						}
					}
				}

				count += recordList.Count;
			}

			count = 0;

			// Batch Update Request
			while (count < recordsForUpdate.Count())
			{
				List<HubSpotObject> recordList = recordsForUpdate.Skip(count).Take(100).ToList();

				updateRequest.Inputs = new System.Collections.Generic.List<BatchUpdateObjectsInput>();

				foreach (HubSpotObject record in recordList)
				{
					updateRequest.Inputs.Add(new BatchUpdateObjectsInput() { Id = record.Id.ToString(), Properties = record.Properties });
				}

				BatchReadResponse<HubSpotObject> batchResponse = null;

				try
				{
					batchResponse = ApiClient.Objects.BatchUpdate(childObjectTypeId, updateRequest);
				}
				catch (Exception ex)
				{
					foreach (var record in recordList)
					{
						LogWarning(record, childObjectTypeId, $"Failed to update the object due to the following error: {ex.Message}", parentRecord, parentObjectTypeId);
					}
				}

				if (batchResponse != null)
				{
					// Only Ids returned by a successful update are linked, so records in a failed
					// update chunk are not associated.
					associationIdList.AddRange(batchResponse.Results.Where(o => o.Id.HasValue).Select(o => o.Id.Value));

					foreach (var record in recordList)
					{
						// Update results are matched back to the records by Id, since each input
						// already had an Id.
						var batchRecord = batchResponse.Results.FirstOrDefault(o => o.Id == record.Id);

						if (batchRecord != null)
						{
							record.Id = batchRecord.Id;
							record.Properties = batchRecord.Properties;
							record.Archived = batchRecord.Archived;
							record.CreatedAt = batchRecord.CreatedAt;
							record.UpdatedAt = batchRecord.UpdatedAt;
						}
					}
				}

				count += recordList.Count;
			}

			// Batch Create Associations - Between Child HubSpot Objects and the Parent HubSpot Object - Using the Default Association Type Name
			count = 0;
			while (count < associationIdList.Count())
			{
				List<long> recordList = associationIdList.Skip(count).Take(100).ToList();

				// Each input links the parent, as From, to one child, as To, using the default
				// association between the two types, in chunks of 100.
				BatchCreateDefaultAssociationsRequest associationRequest = new BatchCreateDefaultAssociationsRequest() {Inputs = new List<BatchCreateDefaultAssociationRequest>()};

				foreach (long record in recordList)
				{
					associationRequest.Inputs.Add(new BatchCreateDefaultAssociationRequest() {  From = new ObjectId() { Id = objectId.ToString() }, To = new ObjectId() { Id = record.ToString() } });
				}

				try
				{
					ApiClient.Associations.BatchCreateDefault(objectTypeID, childObjectTypeId, associationRequest);
				}
				catch (Exception ex)
				{
					foreach (var recordId in recordList)
					{
						LogWarning(childObjects.Objects.First(o => o.Id == recordId), childObjectTypeId, $"Failed to set the association between this object and it's parent due to the following error: {ex.Message}");
					}
				}

				count += recordList.Count();
			}
		}

		/// <summary>
		/// Passes the exception's message on, and uses the exception's type name as the error name
		/// instead of the name argument.
		/// </summary>
		private void LogError(HubSpotObject record, string objectType, Exception ex, HubSpotObject? parentRecord = null, string? parentObjectType = null, string name = "Pre-validation")
		{
			LogError(record, objectType, ex.Message, parentRecord, parentObjectType, ex.GetType().Name);
		}

		/// <summary>
		/// When the problem is on an associated object, the error is logged once with both
		/// identifiers and stored on both records. The parent's copy is prefixed so it is clear
		/// which child failed. Otherwise it is stored only on the record itself. Errors stored on
		/// records are written to the output files.
		/// </summary>
		private void LogError(HubSpotObject record, string objectType, string error, HubSpotObject? parentRecord = null, string? parentObjectType = null, string name = "Pre-validation")
		{
			if (parentRecord != null && parentRecord != record)
			{
				Parent.Log.Error("Failed to import the " + GetFriendlyIdentifier(parentRecord, parentObjectType) + ": There was an issue with the associated " + GetFriendlyIdentifier(record, objectType) + ": " + error);

				record.Errors.Add(new Error() { Name = name, Description = error });
				parentRecord.Errors.Add(new Error() { Name = name, Description = "There was an issue with the associated " + GetFriendlyIdentifier(record, objectType) + ": " + error });
			}
			else
			{
				Parent.Log.Error("Failed to import the " + GetFriendlyIdentifier(record, objectType) + ": " + error);

				record.Errors.Add(new Error() { Name = name, Description = error });
			}
		}

		/// <summary>
		/// Follows the same routing as LogError, but writes to the warning log and stores entries
		/// named "Warning" by default.
		/// </summary>
		private void LogWarning(HubSpotObject record, string objectType, string warning, HubSpotObject? parentRecord = null, string? parentObjectType = null, string name = "Warning")
		{
			if (parentRecord != null && parentRecord != record)
			{
				Parent.Log.Warning("An issue occurred when importing the " + GetFriendlyIdentifier(parentRecord, parentObjectType) + ": There was an issue with the associated " + GetFriendlyIdentifier(record, objectType) + ": " + warning);

				record.Errors.Add(new Error() { Name = name, Description = warning });
				parentRecord.Errors.Add(new Error() { Name = name, Description = "There was an issue with the associated " + GetFriendlyIdentifier(record, objectType) + ": " + warning });
			}
			else
			{
				Parent.Log.Warning("An issue occurred when importing the " + GetFriendlyIdentifier(record, objectType) + ": " + warning);

				record.Errors.Add(new Error() { Name = name, Description = warning });
			}
		}

		/// <summary>
		/// Prefers the key and its value, for example "&lt;singular name&gt; with ref '42'", then
		/// the Id, then only the singular type name. The key form is used only when a property with
		/// the key's name exists.
		/// </summary>
		private string GetFriendlyIdentifier(HubSpotObject record, string objectType)
		{
			string identifier = ObjectTypeHelper.GetNameSingularLower(objectType, ApiClient.Schemas);
			
			if (!string.IsNullOrEmpty(record.Key) && record.Properties?.Any(p => p.Name == record.Key) == true)
			{
				// Use the Key Name + Value as a more friendly identifier
				return identifier + " with " + record.Key + " '" + record.Properties.First(p => p.Name == record.Key).Value + "'";
			}
			else if(record.Id != null)
			{
				// Look for the ID if no key was specified
				return String.Format("{0} with Id {1}", identifier, record.Id);
			}
			{
				// Just return the object type if neither is specified
				return identifier;
			}
		}

		#endregion
	}
}
