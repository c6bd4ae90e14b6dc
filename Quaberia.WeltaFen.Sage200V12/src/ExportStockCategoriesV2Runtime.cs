/*
 * Builds one ProductGroup export record from each Sage product group and supplies the query
 * filters that pick which groups to read. New groups are those whose DateTimeCreated is on or
 * after ExportSettings.DateTimeCreated, and changed groups are those whose OpLock is above the
 * task's stored op lock value. ProcessRecord maps each group and passes its OpLock and
 * DateTimeCreated to UpdateWorkingOpLock and UpdateWorkingCreatedDate. A serialization failure is
 * logged with the group's Name.
 */
using WeltaFen.Objects;
using WeltaFen.Runtime;
using Quaberia.Core.Attributes;
using Quaberia.Database.SqlBuilder.Enums;
using Quaberia.Database.SqlBuilder.Objects;

using Sage.Accounting;
using Sage.ObjectStore;

using System.Collections.Generic;

namespace WeltaFen.Sage200V12
{
    [QuaberiaExport(OutputStreamType = typeof(ProductGroup))]
    public class ExportStockCategoriesV2Runtime : BaseSdkExportTaskRuntime<PersistentProductGroup, WeltaFen.Objects.ProductGroup>
    {
        protected override void Initialise()
        {
            //Register the custom field tables that we support for categories
            RegisterConnectObjectCustomFieldTables<ProductGroup>("ProductGroup");
        }
        internal override PersistentObjectCollection GetCollection()
        {
            return new PersistentProductGroups();
        }
        internal override string GetKeyFilterProperty()
        {
            return nameof(PersistentProductGroup.ProductGroup);
        }

        #region SQL Builder

        /// <summary>
        /// The single condition keeps groups created on or after the configured date; unlike the
        /// OpLock filter below, its value is marked LiteralValue = false.
        /// </summary>
        internal override List<WhereClause> GetNewFilters(PersistentObjectCollection collection)
        {
            var whereClauses = new List<WhereClause>();

            var whereClause = new WhereClause();

            whereClause.Where.Add(
                new Where
                {
                    FieldName = "ProductGroup.DateTimeCreated",
                    Comparison = ComparisonEnum.GreaterThanOrEqual,
                    LiteralValue = false,
                    Value = ExportSettings.DateTimeCreated
                }
            );

            whereClauses.Add(whereClause);

            return whereClauses;
        }

        /// <summary>
        /// GreaterThan rather than GreaterThanOrEqual, so a group whose OpLock equals the stored
        /// task value is not matched again.
        /// </summary>
        internal override List<WhereClause> GetModifiedFilters(PersistentObjectCollection collection)
        {
            var whereClauses = new List<WhereClause>();

            var whereClause = new WhereClause();

            whereClause.Where.Add(
                new Where
                {
                    FieldName = $"ProductGroup.{nameof(PersistentProductGroup.OpLock)}",
                    Comparison = ComparisonEnum.GreaterThan,
                    LiteralValue = true,
                    Value = GetTaskOpLockValueForQuery()
                }
            );
            whereClauses.Add(whereClause);

            return whereClauses;
        }
        #endregion
        internal override string GetElementName()
        {
            return "ProductGroups";
        }
        internal override ProductGroup ProcessRecord(PersistentProductGroup productGroup)
        {
            // The primary key text serves as UniqueId and is also parsed for Reference, so a key
            // of 12 gives "12" and 12; int.Parse throws if the text is not a whole number within
            // int range.
            var groupReference = productGroup.PrimaryKey.Value.ToString();

            // Name takes the group's Code, and Description is copied as is.
            var exportProductGroup = new ProductGroup
            {
                UniqueId = groupReference,
                Reference = int.Parse(groupReference),
                Name = productGroup.Code,
                Description = productGroup.Description
            };

            //Add custom field collection
            AddCustomFieldCollectionToConnectObject(productGroup, exportProductGroup);

            //Update the working op lock
            UpdateWorkingOpLock(productGroup.OpLock);

            // The created date is passed on alongside the op lock above, so both working values
            // reflect every processed group.
            UpdateWorkingCreatedDate(productGroup.DateTimeCreated);

            return exportProductGroup;
        }
        protected override void CustomProcessSerializeError(ProductGroup record, System.Exception exception)
        {
            // The exception passed in is not written to the log; only the group's Name, which
            // holds its Code, identifies the failing record.
            var errorMessage = $"Stock category with name {record.Name} could not be exported because it contains an invalid character";
            Parent.Log.Error(errorMessage);
        }
    }
}
