/*
 * Pairs a record with its record type and a parent record for batch processing.
 */
using Quaberia.SAAS.Workbooks.Enums;

namespace Quaberia.SAAS.Workbooks.Objects
{
    public class WorkbooksBatchItem
    {
        public WorkbooksRecord Record { get; set; } = new WorkbooksRecord();

        /// <summary>
        /// Parent starts as an empty record, not null. The constructors that take no type leave
        /// RecordType at the enum's default value.
        /// </summary>
        public WorkbooksRecord Parent { get; set; } = new WorkbooksRecord();

        public WorkbooksBatchItem()
        {
        }

        public WorkbooksBatchItem(WorkbooksRecord record)
        {
            Record = record;
        }

        public WorkbooksBatchItem(WorkbooksRecordType recordType, WorkbooksRecord record)
        {
            RecordType = recordType;
            Record = record;
        }

        public WorkbooksRecordType RecordType { get; set; }
    }
}
