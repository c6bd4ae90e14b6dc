/*
 * Exports Sage tax codes as TaxRate objects by overriding the hooks of BaseSdkExportTaskRuntime.
 * GetCollection supplies the source collection, and the SYSTaxRate table name is used for custom
 * fields, for the key filter and as the prefix of both filter field names. New records are
 * selected by creation time and changed records by OpLock. ProcessRecord converts one tax code and
 * passes its OpLock and creation time on to the base class.
 */
using System;
using System.Collections.Generic;
using Sage.Accounting;
using Sage.Accounting.Common;
using Sage.ObjectStore;
using WeltaFen.Objects;
using WeltaFen.Sage200V10.Helpers;
using Quaberia.Core.Attributes;
using static Quaberia.Core.RunTime;
using Quaberia.Database.SqlBuilder.Enums;
using Quaberia.Database.SqlBuilder.Objects;

namespace WeltaFen.Sage200V10
{
    public class ExportTaxCodesRuntime : BaseSdkExportTaskRuntime<PersistentTaxCode, TaxRate>
    {
        protected override void Initialise()
        {
            // The table registered here is the same one named by GetKeyFilterProperty and used in
            // the filter field names below.
            RegisterConnectObjectCustomFieldTables<TaxRate>(new[] { "SYSTaxRate" });
        }

        internal override PersistentObjectCollection GetCollection()
        {
            return new PersistentTaxCodes();
        }

        internal override string GetKeyFilterProperty()
        {
            return "SYSTaxRate";
        }

        internal override List<WhereClause> GetNewFilters(PersistentObjectCollection collection)
        {
            List<WhereClause> whereClauses = new List<WhereClause>();
            WhereClause whereClause = new WhereClause();
            List<Where> clauses = whereClause.Where;

            // The comparison is at-or-after, so a tax code created exactly at the stored
            // DateTimeCreated is matched again.
            clauses.Add(new Where
            {
                FieldName = "SYSTaxRate.DateTimeCreated",
                Comparison = ComparisonEnum.GreaterOrEquals,
                LiteralValue = false,
                Value = ExportSettings.DateTimeCreated
            });

            whereClauses.Add(whereClause);

            return whereClauses;
        }

        internal override List<WhereClause> GetModifiedFilters(PersistentObjectCollection collection)
        {
            List<WhereClause> whereClauses = new List<WhereClause>();
            WhereClause whereClause = new WhereClause();
            List<Where> clauses = whereClause.Where;

            // Unlike the date filter, this comparison is strict, so a record whose OpLock equals
            // the stored value is not matched.
            clauses.Add(new Where
            {
                FieldName = "SYSTaxRate.OpLock",
                Comparison = ComparisonEnum.GreaterThan,
                LiteralValue = true,
                Value = GetTaskOpLockValueForQuery()
            });

            whereClauses.Add(whereClause);

            return whereClauses;
        }

        internal override string GetElementName()
        {
            return "TaxRates";
        }

        internal override TaxRate ProcessRecord(PersistentTaxCode taxCode)
        {
            // The primary key string is used both as UniqueId and as the key for the external Id
            // lookup, which is scoped by Parent.Id.
            var uniqueId = taxCode.PrimaryKey.Value.ToString();

            TaxRate taxRate = new TaxRate
            {
                Id = Truth.GetExternalId(new TaxRate(), uniqueId, Parent.Id),
                UniqueId = uniqueId,
                Description = taxCode.Name,
                Reference = taxCode.Code,
                Rate = (double)taxCode.TaxRate
            };

            AddCustomFieldCollectionToConnectObject(taxCode, taxRate);
            UpdateWorkingOpLock(taxCode.OpLock);
            UpdateWorkingCreatedDate(taxCode.DateTimeCreated);

            return taxRate;
        }

        protected override void CustomProcessSerializeError(TaxRate record, Exception exception)
        {
            // The message identifies the record by Reference, which holds the tax code's Code, and
            // it does not include the exception text.
            var errorMessage = String.Format("Tax code {0} could not be exported because it contains an invalid character", record.Reference);
            Parent.Log.Error(errorMessage);
        }
    }
}
