/*
 * Holds an allocation for a customer made on allocation_date from its allocation_lines list. The
 * list's elements serialize as allocation_line elements, and it is null until assigned. The nested
 * customer is JsonIgnore, so JSON carries only customer_id.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public class SalesAllocation : BaseSage200Object
    {
        public int? customer_id
        {
            get;
            set;
        }

        [XmlArrayItem("allocation_line")]
        public List<AllocationLine> allocation_lines
        {
            get;
            set;
        }

        public DateTime? allocation_date
        {
            get;
            set;
        }

        [JsonIgnore]
        public Customer customer
        {
            get;
            set;
        }
    }
}
