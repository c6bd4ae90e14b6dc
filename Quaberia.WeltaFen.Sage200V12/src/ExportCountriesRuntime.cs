/*
 * Exports Sage 200 country codes as Country objects. The base runtime receives the country code
 * collection, the SYSCountryCode key table and two filter sets. One set selects countries created
 * on or after the configured creation time, and the other selects countries whose OpLock is
 * greater than the task's stored value. ProcessRecord maps each row, looks up its external Id,
 * attaches custom fields registered in Initialise and reports the row's OpLock and creation time
 * to the base runtime.
 */
using System;
using System.Collections.Generic;
using Sage.Accounting;
using Sage.ObjectStore;
using WeltaFen.Objects;
using Quaberia.Core;
using Quaberia.Database.SqlBuilder.Enums;
using Quaberia.Database.SqlBuilder.Objects;

namespace WeltaFen.Sage200V12
{
    public class ExportCountriesRuntime : BaseSdkExportTaskRuntime<PersistentCountryCode, Country>
    {
        protected override void Initialise()
        {
            RegisterConnectObjectCustomFieldTables<Country>(new string[] { "SYSCountryCode" });
        }

        internal override PersistentObjectCollection GetCollection()
        {
            return new PersistentCountryCodes();
        }

        internal override string GetKeyFilterProperty()
        {
            return "SYSCountryCode";
        }

        internal override List<WhereClause> GetNewFilters(PersistentObjectCollection collection)
        {
            List<WhereClause> wheres = new List<WhereClause>();

            WhereClause singleWhereClause = new WhereClause();

            // The >= comparison means a country created exactly at the configured time matches the
            // new-record filter.
            singleWhereClause.Where.Add(new Where
            {
                FieldName = "SYSCountryCode.DateTimeCreated",
                Comparison = ComparisonEnum.GreaterThanOrEqual,
                LiteralValue = false,
                Value = ExportSettings.DateTimeCreated
            });

            wheres.Add(singleWhereClause);

            return wheres;
        }

        internal override List<WhereClause> GetModifiedFilters(PersistentObjectCollection collection)
        {
            List<WhereClause> wheres = new List<WhereClause>();

            WhereClause singleWhereClause = new WhereClause();

            // Strictly greater than, so a country whose OpLock equals the stored value does not
            // match the modified filter; this value is marked literal, while the creation date is
            // not.
            singleWhereClause.Where.Add(new Where
            {
                FieldName = "SYSCountryCode.OpLock",
                Comparison = ComparisonEnum.GreaterThan,
                LiteralValue = true,
                Value = GetTaskOpLockValueForQuery()
            });

            wheres.Add(singleWhereClause);

            return wheres;
        }

        internal override string GetElementName()
        {
            return "Countries";
        }

        internal override Country ProcessRecord(PersistentCountryCode countryCode)
        {
            // The primary key text serves both as UniqueId and as the key for the external Id
            // lookup, scoped by the parent task's Id; a key of 12 gives UniqueId "12".
            var uniqueId = countryCode.PrimaryKey.Value.ToString();

            var country = new Country
            {
                Id = Truth.GetExternalId(new Country(), uniqueId, Parent.Id),
                UniqueId = uniqueId,
                Name = countryCode.Name,
                Code = countryCode.Code,
                IsEuMember = countryCode.EU
            };

            AddCustomFieldCollectionToConnectObject(countryCode, country);

            // Reported only after the object is built, so a row that throws during mapping does
            // not advance the working OpLock or creation time.
            UpdateWorkingOpLock(countryCode.OpLock);
            UpdateWorkingCreatedDate(countryCode.DateTimeCreated);

            return country;
        }

        /// <summary>
        /// Log an error when a serialize error occurs.
        /// </summary>
        /// <param name="record">The country containing invalid data.</param>
        /// <param name="exception">The exception details.</param>
        protected override void CustomProcessSerializeError(Country record, Exception exception)
        {
            // Only the country code identifies the record in the logged message.
            var message = $"Country with code {record.Code} could not be exported because it contains an invalid character";

            Parent.Log.Error(message);
        }
    }
}
