/*
 * Exports records of one chosen data type from the accounting workspace through a late-bound data
 * object, keeping only records whose fields match every configured where clause. Open creates the
 * object named by the Description attribute on the selected ExportDataType member and stores it in
 * _data, which Count, Read, GetUniqueId, GetModifiedDate and ProcessRecord then share. Read only
 * moves that object to a record, and the other readers take values from whatever record is
 * current. Each record that passes becomes an SdoExport holding the requested fields as strings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Reflection;
using Microsoft.VisualBasic.CompilerServices;
using Quaberia.Core.Attributes;
using Quaberia.Database.SqlBuilder.Converters;
using WeltaFen.Sage50.Helpers;
using WeltaFen.Sage50.Objects;
using WeltaFen.Sage50.Objects.Attributes;

namespace WeltaFen.Sage50
{
    [Serializable]
    [Task("Export SDO Query", "Workflow")]
    [HelpLink("sage-50-uk/export-sdo-query.html")]
    public class ExportSdoQuery : BaseSdoExportTask<SdoExport>
    {
        /// <summary>
        /// Late-bound data object created by Open; while it is null, GetModifiedDate and
        /// ProcessRecord return their fallbacks instead of reading it.
        /// </summary>
        private object _data;

        [Category("Export Settings")]
        [DisplayName("Fields")]
        [Description("The fields you wish to export.")]
        [Editor("System.Windows.Forms.Design.StringCollectionEditor,System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor))]
        [TypeConverter(typeof(ColumnListConverter))]
        public List<string> Fields { get; set; }

        [Category("Export Settings")]
        [DisplayName("Export Data Type")]
        [Description("The data type you wish to export.")]
        public SdoExportDataTypeEnum ExportDataType { get; set; }


        /// <summary>
        /// A record is exported only if every clause matches; each compares its Value with the
        /// field value's ToString text using exact, case-sensitive string equality.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Where")]
        [TypeConverter(typeof(SdoWhereClauseTypeConverter))]
        [Description("The where clause(s) in your query.")]
        public List<SdoWhereClause> Where { get; set; }


        /// <summary>
        /// With these defaults an unconfigured task passes every Customer record and exports each
        /// with an empty field list.
        /// </summary>
        public ExportSdoQuery() : base("Records", "query")
        {
            Name = "Export SDO Query";
            Fields = new List<string>();
            ExportDataType = SdoExportDataTypeEnum.Customer;
            Where = new List<SdoWhereClause>();
        }

        protected override void Open()
        {
            // The object name passed to CreateObject is the Description text of the selected enum
            // member, or an empty string when it has none.
            _data = ((SageDataObject120.IWorkSpace)Company.Workspace).CreateObject(GetExportTypeDescription());
        }

        protected override void Close()
        {

        }

        protected override int Count()
        {
            return (int)NewLateBinding.LateGet(_data, null, "Count", new object[] { }, null, null, null);
        }

        protected override void Read(int recordNo)
        {
            // Only the current position of _data changes; GetUniqueId and ProcessRecord then read
            // this position, not their recordNo argument.
            NewLateBinding.LateGet(_data, null, "Move", new object[] { recordNo }, null, null, null);
        }

        protected override string GetUniqueId(int recordNo)
        {
            // The field read is the one named by the UniqueIdAttribute on the selected enum
            // member.
            return FieldHelper.GetString((SageDataObject120.Fields)NewLateBinding.LateGet(_data, null, "Fields", new object[] { }, null, null, null), GetExportTypeUniqueIdField());
        }

        protected override DateTime GetModifiedDate()
        {
            // With no data object the current time is returned; a null RECORD_MODIFY_DATE gives
            // default(DateTime) through GetValueOrDefault.
            if (_data != null)
                return FieldHelper.GetNullableDateTime((SageDataObject120.Fields)NewLateBinding.LateGet(_data, null, "Fields", new object[] { }, null, null, null), "RECORD_MODIFY_DATE").GetValueOrDefault();
            return DateTime.Now;
        }

        protected override SdoExport ProcessRecord(int recordNo)
        {
            if (_data != null)
            {
                bool include = true;
                SageDataObject120.Fields fields = (SageDataObject120.Fields)NewLateBinding.LateGet(_data, null, "Fields", new object[] { }, null, null, null);
                // The loop stops at the first clause that differs; an empty Where list leaves
                // include true.
                foreach (SdoWhereClause where in Where)
                {
                    object whereValue = FieldHelper.GetObject(fields, where.Field);            
                    if (where.Value != whereValue.ToString())
                    {
                        include = false;
                        break;
                    }
                }
                if (include)
                {
                    List<SdoExportField> exportFields = new List<SdoExportField>();
                    foreach (string fieldName in Fields)
                    {
                        DateTime dt;
                        decimal number;
                        // Numeric text such as "12.50" passes decimal.TryParse, so it is exported
                        // unchanged.
                        string fieldValue = FieldHelper.GetString(fields, fieldName);
                        // Any non-numeric value that parses as a date is rewritten as yyyy-MM-ddTHH:mm:ss,
                        // which includes text fields that happen to look like dates.
                        if(!decimal.TryParse(fieldValue, out number) && DateTime.TryParse(fieldValue, out dt))
                        {
                            fieldValue = dt.ToString("yyyy-MM-ddTHH:mm:ss");
                        }
                        exportFields.Add(new SdoExportField(fieldName, fieldValue));
                    }
                    return new SdoExport { Fields = exportFields };
                }
            }            
            // Null is returned both when no data object exists and when a where clause rejects the
            // record.
            return null;
        }

        private string GetExportTypeUniqueIdField()
        {
            // An enum value with no named member turns into a digit string, GetField finds no
            // field and the empty string is returned.
            var fi = ExportDataType.GetType().GetField(ExportDataType.ToString());
            if (fi != null)
            {
                var uniqueIdAttributeArray = (UniqueIdAttribute[])fi.GetCustomAttributes(typeof(UniqueIdAttribute), true);
                if (uniqueIdAttributeArray != null && uniqueIdAttributeArray.Length > 0)
                    return uniqueIdAttributeArray[0].Field;
            }
            return string.Empty;
        }

        private string GetExportTypeDescription()
        {
            // Same lookup as GetExportTypeUniqueIdField, reading DescriptionAttribute instead.
            var fi = ExportDataType.GetType().GetField(ExportDataType.ToString());
            if (fi != null)
            {
                var descriptionAttributeArray = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), true);
                if (descriptionAttributeArray != null && descriptionAttributeArray.Length > 0)
                    return descriptionAttributeArray[0].Description;
            }
            return string.Empty;
        }
    }
}
