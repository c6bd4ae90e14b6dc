// Stand-in for the Act! CRM framework's shared library (Act.Shared): the sort criteria that the
// record managers of the Act.Framework stand-in take when they list records.
using System;
using System.ComponentModel;

namespace Act.Shared.Collections
{
    /// <summary>One sort key: a field's real name ("TBL_CONTACT.FULLNAME") and the direction.</summary>
    public partial class SortCriteria
    {
        public SortCriteria(string fieldName, ListSortDirection direction)
        {
            FieldName = fieldName;
            Direction = direction;
        }

        public string FieldName { get; set; }
        public ListSortDirection Direction { get; set; }
    }
}
