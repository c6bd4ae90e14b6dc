/*
 * Adds matching against existing records to the generic pipeline, so a record without an Id can
 * still update an existing entry. Before the create-or-update choice, PreProcessVelriRenObject
 * tries three sources in turn. First an explicit Id, which must exist; then a type-specific
 * lookup; then user-defined match conditions translated into a query string. The query builder
 * nests conditions and fields with their logic operators and formats each value by its declared
 * type. The first match found supplies the Id and is checked by ValidateExistingVelriRenRecord.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Quaberia.VelriRen.Interfaces;
using Quaberia.VelriRen.Objects;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.VelriRen.Helpers
{
	/// <summary>
	/// The find result type is what GetMatches returns, and the Id is read from it.
	/// </summary>
	public abstract class SearchableSoapApiHelper<VelriRenAPI, VelriRenObject, VelriRenObjectFindResult> : GenericSoapApiHelper<VelriRenAPI, VelriRenObject> where VelriRenObject : IVelriRenSearchableObject, new()
	{
		#region Constructors

		public SearchableSoapApiHelper(VelriRenIntegratorSDKConnection connection, ILog log, ITruth truth, string dataType) : base(connection, log, truth, dataType) { }

		#endregion Constructors

		#region GenericSoapApiHelper Overrides

		/// <summary>
		/// This method handles checking if there is an existing record on the target VelriRen instance that matches the supplied record and returning the match if found
		/// </summary>
		/// <param name="velriRenObject"></param>
		protected override void PreProcessVelriRenObject(VelriRenAPI velriRenApi, VelriRenObject velriRenObject, int recordIndexInInputDocument)
		{
			// An Id already set, from the input or the truth store, must match a record. Otherwise
			// the record fails with an exception instead of being created.
			VelriRenObjectFindResult existingObject = default;
			if (velriRenObject.Id != 0)
			{
				var matchObject = this.GetMatches(_velriRenApi, $"Id = {velriRenObject.Id}");
				if (matchObject == null || matchObject.Count == 0)
				{
					// The extra advice is appended only when the record also has an ExternalId.
					throw new Exception($"An Id was provided but no equivalent record with a matching Id was found on VelriRen, the record was not processed. Please ensure you are connected to the correct instance of VelriRen and that the record has not been removed from VelriRen.{ (string.IsNullOrEmpty(velriRenObject.ExternalId) || velriRenObject.Id == 0 ? string.Empty : " If the record has been removed from VelriRen then the entry for this record should be removed from the Data tab otherwise the record will not be successfully processed.")}");
				}
				else if (matchObject != null)
					existingObject = matchObject[0];
			}

			// Later lookups run only while nothing has matched. An Id match wins over the
			// type-specific lookup, which wins over match conditions.
			if (existingObject == null)
			{
				var existingRecords = LookupExistingVelriRenObject(velriRenApi, velriRenObject, recordIndexInInputDocument);
				if (existingRecords != null && existingRecords.Count > 0)
					existingObject = existingRecords[0];
			}

			if (existingObject == null && velriRenObject.MatchConditions != null && velriRenObject.MatchConditions.Count > 0)
			{
				var matchFilter = GenerateCWQueryFromMatchConditions(velriRenObject.MatchConditions);

				_log.Debug($"Attempting to find matching {_dataType} on VelriRen according to the filter [{matchFilter}]", LogLevelEnum.Task);

				var matchObjects = this.GetMatches(_velriRenApi, matchFilter);

				if (matchObjects == null || matchObjects.Count == 0)
				{
					_log.Debug($"No matching record found on VelriRen", LogLevelEnum.Task);
				}
				else
				{
					// With MatchType One, more than one hit is an error; otherwise the first hit
					// returned is used.
					if (matchObjects.Count > 1 && velriRenObject.MatchConditions.MatchType == MatchTypeEnum.One)
					{
						throw new Exception($"A MatchType of [One] was specified, but more than one matching {_dataType} was found on VelriRen according to the specified filter. Either update the MatchFields to be more specific so that only a single match is found or update the MatchType to [First] so that the first matching {_dataType} on VelriRen is updated.");
					}
					else if (matchObjects != null)
						existingObject = matchObjects[0];
				}
			}

			if (existingObject != null)
			{
				// Setting Id here makes the base class take the update path. The validation may
				// also rewrite the record through ref.
				velriRenObject.Id = GetIdFromFindResult(existingObject);
				if (!ValidateExistingVelriRenRecord(existingObject, ref velriRenObject, recordIndexInInputDocument))
				{
					throw new Exception("Record failed validation.");
				}
			}
		}

		/// <summary>
		/// Null means there is no type-specific lookup, so only the Id and match conditions can
		/// find an existing record.
		/// </summary>
		protected virtual List<VelriRenObjectFindResult> LookupExistingVelriRenObject(VelriRenAPI velriRenApi, VelriRenObject velriRenObject, int recordIndexInInputDocument)
		{
			return null;
		}

		protected override void PostProcessVelriRenObject(VelriRenAPI velriRenApi, VelriRenObject createdVelriRenObject, VelriRenObject inputVelriRenObject, int recordIndexInInputDocument)
		{
			// Always make sure you preserve the original MatchConditions on the record returned from the InsertOrUpdateVelriRenObject method.
			createdVelriRenObject.MatchConditions = inputVelriRenObject.MatchConditions;
		}

		#endregion GenericSoapApiHelper Overrides

		#region Private and Protected Methods

		/// <summary>
		/// Receives either an "Id = n" expression or a query built from match conditions, to be
		/// used as a search condition.
		/// </summary>
		public abstract List<VelriRenObjectFindResult> GetMatches(VelriRenAPI velriRenAPI, string query);
		public abstract int GetIdFromFindResult(VelriRenObjectFindResult findResult);

		/// <summary>
		/// Override this method to perform any validation on objects that already exist in VelriRen and are being updated but aren't identified by a CWxxxx Id field
		/// </summary>
		/// <param name="findResult"></param>
		/// <param name="objectToValidate"></param>
		/// <param name="recordIndexInInputDocument"></param>
		/// <returns></returns>
		protected virtual bool ValidateExistingVelriRenRecord(VelriRenObjectFindResult findResult, ref VelriRenObject objectToValidate, int recordIndexInInputDocument)
		{
			return true;
		}

		/// <summary>
		/// Joins the conditions with the top-level operator, so conditions X and Y under And become
		/// "X And Y".
		/// </summary>
		private string GenerateCWQueryFromMatchConditions(MatchConditions matchConditions)
		{
			StringBuilder cwQuery = new StringBuilder();

			for (int i = 0; i < matchConditions.Count; i++)
			{
				GenerateCWQueryFromMatchCondition(cwQuery, matchConditions[i], matchConditions.LogicOperator);

				if (i < matchConditions.Count - 1)
					cwQuery.Append($" {matchConditions.LogicOperator.ToString()} ");
			}

			return cwQuery.ToString();
		}

		/// <summary>
		/// A condition whose operator differs from the containing one is wrapped in parentheses.
		/// Under a top-level And, an Or condition with A = 1 and B = 2 yields "(A = 1 Or B = 2)". A
		/// matching operator adds none. The operator is the same for every field, so the whole
		/// condition is wrapped or none of it is.
		/// </summary>
		private void GenerateCWQueryFromMatchCondition(StringBuilder query, MatchCondition matchCondition, LogicOperatorEnum containingLogicOperator)
		{
			bool wasSubLogicGroup = false;
			bool isSubLogicGroup = false;

			for (int i = 0; i < matchCondition.Count; i++)
			{
				isSubLogicGroup = containingLogicOperator != matchCondition.LogicOperator;

				if (wasSubLogicGroup && !isSubLogicGroup)
				{
					wasSubLogicGroup = false;
					query.Append(")");
				}
				if (isSubLogicGroup && !wasSubLogicGroup)
				{
					query.Append("(");
				}

				GenerateCWQueryFromMatchField(query, matchCondition[i]);
				wasSubLogicGroup = isSubLogicGroup;

				if (i < matchCondition.Count - 1)
					query.Append($" {matchCondition.LogicOperator.ToString()} ");
			}

			if (wasSubLogicGroup)
			{
				query.Append(")");
			}
		}

		/// <summary>
		/// The Field name is inserted as given; only the value is formatted. Ordering comparisons
		/// are rejected for Bool and String values. Contains and Like are accepted only for String
		/// values.
		/// </summary>
		private void GenerateCWQueryFromMatchField(StringBuilder query, MatchField matchField)
		{
			if (string.IsNullOrWhiteSpace(matchField.Field))
			{
				throw new Exception($"A match field was provided where the Field was not specified. If providing a match field, you must specify the name of the Field to match on");
			}

			switch (matchField.Comparison)
			{
				case ComparisonEnum.Equals:
					query.Append($"{matchField.Field} = {FormatValue(matchField)}");
					break;

				case ComparisonEnum.NotEquals:
					query.Append($"{matchField.Field} != {FormatValue(matchField)}");
					break;

				case ComparisonEnum.LessThan:
				case ComparisonEnum.LessOrEquals:
				case ComparisonEnum.GreaterThan:
				case ComparisonEnum.GreaterOrEquals:
					if (matchField.ValueType == ValueTypeEnum.Bool || matchField.ValueType == ValueTypeEnum.String)
					{
						throw new Exception($"The [{matchField.Comparison}] match field Comparison is only valid for numeric and datetime fields");
					}

					switch (matchField.Comparison)
					{
						case ComparisonEnum.LessThan:
							query.Append($"{matchField.Field} < {FormatValue(matchField)}");
							break;

						case ComparisonEnum.LessOrEquals:
							query.Append($"{matchField.Field} <= {FormatValue(matchField)}");
							break;

						case ComparisonEnum.GreaterThan:
							query.Append($"{matchField.Field} > {FormatValue(matchField)}");
							break;

						case ComparisonEnum.GreaterOrEquals:
							query.Append($"{matchField.Field} >= {FormatValue(matchField)}");
							break;
					}
					break;

				case ComparisonEnum.Contains:
				case ComparisonEnum.Like:
					if (matchField.ValueType != ValueTypeEnum.String)
					{
						throw new Exception($"The [{matchField.Comparison}] match field Comparison is only valid for string fields");
					}

					switch (matchField.Comparison)
					{
						case ComparisonEnum.Contains:
							query.Append($"{matchField.Field} contains {FormatValue(matchField)}");
							break;

						case ComparisonEnum.Like:
							query.Append($"{matchField.Field} like {FormatValue(matchField)}");
							break;
					}
					break;
			}
		}

		/// <summary>
		/// Bool values become True or False. Dates are read in the current culture and written as
		/// [yyyy/MM/dd HH:mm:ss] in the invariant culture. Numbers are read in the invariant
		/// culture with thousands separators allowed, so "1,250.5" becomes 1250.5. Any other type
		/// is quoted with inner single quotes doubled.
		/// </summary>
		private string FormatValue(MatchField matchField)
		{
			string formattedValue = string.Empty;
			bool successfulParse = false;

			switch (matchField.ValueType)
			{
				case ValueTypeEnum.Bool:
					successfulParse = bool.TryParse(matchField.Value, out var boolValue);
					if (successfulParse)
						formattedValue = boolValue ? bool.TrueString : bool.FalseString;
					break;

				case ValueTypeEnum.DateTime:
					successfulParse = DateTime.TryParse(matchField.Value, out var dateTimeValue);
					if (successfulParse)
						formattedValue = $"[{dateTimeValue.ToString("yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture)}]";
					break;

				case ValueTypeEnum.Numeric:
					successfulParse = decimal.TryParse(matchField.Value, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out decimal numericValue);
					if (successfulParse)
						formattedValue = numericValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
					break;

				default:
					successfulParse = true;
					formattedValue = $"'{matchField.Value?.Replace("'", "''")}'";
					break;
			}

			// A value that fails to parse as its declared type stops the query with an exception
			// naming the field, type and value.
			if (!successfulParse)
			{
				throw new Exception($"The match field with name [{matchField.Field}] specified a value type of [{matchField.ValueType}] but the provided value [{matchField.Value}] could not be parsed as a [{matchField.ValueType}]");
			}
			else
			{
				return formattedValue;
			}
		}

		#endregion Private and Protected Methods
	}
}
