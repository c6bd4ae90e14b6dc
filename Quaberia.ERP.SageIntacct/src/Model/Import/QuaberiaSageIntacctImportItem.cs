/*
 * Data holders for one record queued for import into Sage Intacct. The import item carries the
 * record's identifiers, its XML, the SDK function to send and the query used to find it. The error
 * type holds a message plus whether that error should stop the import, and
 * QuaberiaSageIntacctQueueItem groups these items with their errors.
 */
using System.Xml.Linq;
using Intacct.SDK.Functions;
using Intacct.SDK.Functions.Common.NewQuery;

namespace Quaberia.ERP.SageIntacct.Model.Import
{
    public class QuaberiaSageIntacctImportItem
    {
        public int Index { get; set; }
        
        public bool Exists { get; set; }
        
        public bool IsValid { get; set; }
        
        public string FriendlyIdentifier { get; set; } = "";
        
        public string FriendlyTypeName { get; set; } = "";
        
        public string IdFieldName { get; set; } = "";
        
        public string InternalId { get; set; } = "";
        
        public string ExternalId { get; set; } = "";
        
        public string TruthRecordTypeName { get; set; } = "";
        
        public string ObjectName { get; set; } = "";
        
        public XElement Xml { get; set; }
        
        public IFunction Function { get; set; }
        
        public bool ShouldBreakOnFailure { get; set; }
        
        /// <summary>
        /// Starts as an empty query rather than null, so callers can set its fields without
        /// creating one first.
        /// </summary>
        public QueryFunction FindQuery { get; set; } = new QueryFunction();
        
        public string FindQueryFilterField { get; set; } = "";
        
        /// <summary>
        /// Defaults to true, so an item is imported unless something clears this flag.
        /// </summary>
        public bool ShouldImport { get; set; } = true;
    }
    
    public class QuaberiaSageIntacctImportItemError
    {
        public string Message { get; set; } = "";

        public QuaberiaSageIntacctImportItemError()
        { }

        /// <summary>
        /// Leaves BreakOnFailure false, so the error is recorded without making the owning queue
        /// item invalid.
        /// </summary>
        public QuaberiaSageIntacctImportItemError(string message)
        {
            Message = message;
        }
        
        public QuaberiaSageIntacctImportItemError(string message, bool breakOnFailure)
        {
            Message = message;
            BreakOnFailure = breakOnFailure;
        }
        
        public bool BreakOnFailure { get; set; }

        public override string ToString()
        {
            return Message;
        }
    }
}
