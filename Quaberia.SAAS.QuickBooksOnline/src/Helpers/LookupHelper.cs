/*
 * Resolves QuickBooks references for one entity type T through the SDK. RecordExists finds a
 * record either by a raw query or by Id and reports its Id and SyncToken in a LookupResult.
 * LookupReferenceType fills a reference's Value from its name: it builds a query for T, runs it
 * through RecordExists and caches the Id it finds per name for the life of the helper instance.
 */
using Intuit.Ipp.Core;
using Intuit.Ipp.Data;
using Intuit.Ipp.DataService;
using Intuit.Ipp.QueryFilter;
using System;
using System.Collections.Generic;
using System.Linq;
using Quaberia.Core.Extensions;
using Quaberia.SAAS.QuickBooksOnline.Objects;

namespace Quaberia.SAAS.QuickBooksOnline.Helpers
{
	public class LookupHelper<T> where T: IntuitEntity, IEntity, new()
	{
		#region Private Members
		private DataService _dataService;
		private QueryService<T> _queryService;
		/// <summary>
		/// Keyed by reference name only, not by match field, so a name resolved once is served from
		/// here on later calls with any matchField.
		/// </summary>
		private Dictionary<string, string> _referenceTypeCache;
		
		#endregion

		#region Constructors

		public LookupHelper(ServiceContext context)
		{
			_dataService = new DataService(context);
			_queryService = new QueryService<T>(context);
			_referenceTypeCache = new Dictionary<string, string>();
		}

		#endregion

		#region Public Members

		public LookupResult RecordExists(string query)
		{
			LookupResult result = new LookupResult();

			if (!string.IsNullOrEmpty(query))
			{			
				// Only the first returned record is used; an empty result leaves Success false and
				// Id null.
				T returnedRecord = _queryService.ExecuteIdsQuery(query).FirstOrDefault();

				if (returnedRecord != null)
				{
					result.Success = true;
					result.Id = returnedRecord.Id;
					result.SyncToken = returnedRecord.SyncToken;
				}
			}

			return result;
		}

		public LookupResult RecordExists(T record)
		{
			LookupResult result = new LookupResult();

			if (!string.IsNullOrEmpty(record.Id))
			{
				T returnedRecord = _dataService.FindById(record);

				result.Success = true;
				result.Id = returnedRecord.Id;
				result.SyncToken = returnedRecord.SyncToken;
			}

			return result;
		}

		public bool LookupReferenceType(ReferenceType reference, string matchField = "Name", bool failOnNoMatch = true)
		{
			bool success = false;

			if (reference != null)
			{
				if (!string.IsNullOrEmpty(reference.Value))
				{
					success = true;
				}
				else if (!string.IsNullOrEmpty(reference.name))
				{
					if (_referenceTypeCache.ContainsKey(reference.name))
					{
						success = true;
						reference.Value = _referenceTypeCache[reference.name];
					}
					else
					{
						// Example: for T = Vendor, matchField DisplayName and name O'Brien the
						// query is SELECT * FROM Vendor WHERE DisplayName = 'O\'Brien'
						// STARTPOSITION 1 MAXRESULTS 2.
						string query = string.Format("SELECT * FROM {0} WHERE {1} = '{2}' STARTPOSITION 1 MAXRESULTS 2", typeof(T).Name, matchField, QueryHelper.PrepareValueForQuery(reference.name));

						LookupResult result = RecordExists(query);

						if (result.Success)
						{
							success = true;

							reference.Value = result.Id;
							_referenceTypeCache.Add(reference.name, reference.Value);
						}
						else if (failOnNoMatch)
						{
							throw new Exception(string.Format("The {0} with {1} '{2}' was not found in QuickBooks.", typeof(T).GetFriendlyName(), matchField, reference.name));
						}
					}
				}
			}

			return success;
		}

		#endregion

	}
}
