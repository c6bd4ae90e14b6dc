/*
 * Defines a serialisable list of invoices and a department record linked to an activity and an
 * invoice by nullable ids.
 */
using System;
using System.Collections.Generic;

namespace Quaberia.SAAS.Workbook.Objects
{
    [Serializable]
    public class Invoices : List<Invoice> { }

    public class Department : BaseWorkbookObject
    {
        public int? ActivityId { get; set; }
        public int? DepartmentId { get; set; }
        public string DepartmentName { get; set; }
        public string ExternalReference { get; set; }
        public int? InvoiceId { get; set; }
    }
}
