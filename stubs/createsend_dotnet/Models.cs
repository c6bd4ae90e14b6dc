// Stands in for the records of the Campaign Monitor API client library (createsend_dotnet), as the
// API's JSON answers carry them: lists, list custom fields, subscribers with their custom fields,
// pages of subscribers, a subscriber's history, and the result of a bulk import.
using System;
using System.Collections.Generic;

namespace createsend_dotnet
{
    public class BasicList
    {
        public string ListID { get; set; }
        public string Name { get; set; }
    }

    public class ListCustomField
    {
        public string FieldName { get; set; }
        public string Key { get; set; }
        public string DataType { get; set; }
    }

    public class BasicSubscriber
    {
        public string EmailAddress { get; set; }
        public DateTime Date { get; set; }
        public string State { get; set; }
    }

    public class SubscriberDetail : BasicSubscriber
    {
        public string Name { get; set; }
        public List<SubscriberCustomField> CustomFields { get; set; } = new List<SubscriberCustomField>();
        public string ReadsEmailWith { get; set; }
    }

    public class SubscriberCustomField
    {
        public string Key { get; set; }
        public string Value { get; set; }
        /// <summary>Clears the field's values that are not sent (for a field that holds several).</summary>
        public bool Clear { get; set; }
    }

    public class PagedCollection<T>
    {
        public List<T> Results { get; set; }
        public int TotalNumberOfRecords { get; set; }
        public int NumberOfPages { get; set; }
    }

    /// <summary>What a subscriber did with one campaign or autoresponder.</summary>
    public class HistoryItem
    {
        public List<HistoryItemAction> Actions { get; set; }
    }

    public class HistoryItemAction
    {
        public string Event { get; set; }
    }

    /// <summary>The answer of a bulk import; the connector reads none of its counts.</summary>
    public class BulkImportResults
    {
    }
}
