/*
 * A second pair of import model types. RecordQueueItem holds one record's identifiers, its XML
 * under a RECORD element and a list of RecordImport queries, each of which points back to a parent
 * item. RecordQueueItemError holds a message and whether it should stop the run.
 */
using System;
using System.Xml.Linq;
using Intacct.SDK.Functions;
using Intacct.SDK.Functions.Common.NewQuery;

namespace Quaberia.ERP.SageIntacct.Model.Import
{
    [Serializable]
    public class RecordImport
    {
        /// <summary>
        /// Defaults to a fresh, separate RecordQueueItem, so callers must assign the real owner for
        /// this back-reference to point at it.
        /// </summary>
        public RecordQueueItem Parent { get; set; } = new RecordQueueItem();
        
        public IFunction Function { get; set; }
        
        public bool IsSubQuery { get; set; }
        public string InternalIdFieldName { get; set; } = "";
        public string InternalId { get; set; } = "";
        public string ExternalId { get; set; } = "";
        public string FriendlyTypeName { get; set; } = "";
        public string TruthRecordTypeName { get; set; } = "";

        /// <summary>
        /// Defaults to true, unlike RecordQueueItemError.BreakOnFail, which stays false unless the
        /// two-argument constructor sets it.
        /// </summary>
        public bool BreakOnFail { get; set; } = true;
    }

    public class RecordQueueItem
    {
        public int Index { get; set; }
        public bool Exists { get; set; }
        public bool IsValid { get; set; }
        public string InternalId { get; set; } = "";
        public string ExternalId { get; set; } = "";
        public string FriendlyIdentifier { get; set; } = "";
        /// <summary>
        /// Starts as an empty element named RECORD, so code can add children to it without a null
        /// check.
        /// </summary>
        public XElement Record { get; set; } = new XElement("RECORD");
        public System.Collections.Generic.List<RecordImport> Queries { get; set; } = new System.Collections.Generic.List<RecordImport>();
        public System.Collections.Generic.List<RecordQueueItemError> Errors { get; set; } = new System.Collections.Generic.List<RecordQueueItemError>();
    }

    public class RecordQueueItemError
    {
        public string Message { get; set; } = "";
        public RecordQueueItemError(){}
        
        public RecordQueueItemError(string message)
        {
            Message = message;
        }
        
        public RecordQueueItemError(string message, bool breakOnFail)
        {
            Message = message;
            BreakOnFail = breakOnFail;
        }

        public bool BreakOnFail { get; set; }
    }
}
