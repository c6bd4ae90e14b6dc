/*
 * A sales order is a sales transaction with a customer, closed and drop-ship flags, ship dates and
 * order lines. Errors in any line also mark the order as having errors. Its hash adds the flags,
 * dates and lines to the base hash.
 */
using System;
using System.Collections.Generic;
using Quaberia.Core.Objects;
using Quaberia.Core.Properties;
using Quaberia.ERP.Sage50US.Helpers;
using Quaberia.ERP.Sage50US.Objects.COM;

namespace Quaberia.ERP.Sage50US.Objects
{
    [Serializable()]
    public class SalesOrder : SalesTransaction
    {
        /// <summary>
        /// Starts with a new Customer and an empty line list, so neither is null unless it is
        /// replaced.
        /// </summary>
        public SalesOrder()
        {
            this.Customer = new Customer();
            this.SalesOrderLines = new BaseObjectList<SalesOrderLine>();
        }

        public override bool HasErrors => base.HasErrors || this.SalesOrderLines != null && this.SalesOrderLines.HasErrors();

        public Customer Customer { get; set; }

        public bool? IsClosed { get; set; }

        public bool? IsDropShip { get; set; }

        public DateTime? ShipByDate { get; set; }

        public DateTime? ShipDate { get; set; }

        public BaseObjectList<SalesOrderLine> SalesOrderLines { get; set; }

        /// <summary>
        /// Null flags hash as false and null dates as DateTime.MinValue, so an unset value and its
        /// default give the same hash.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode()
                + this.IsClosed.GetValueOrDefault().GetHashCode()
                + this.IsDropShip.GetValueOrDefault().GetHashCode()
                + (this.ShipByDate ?? DateTime.MinValue).GetHashCode()
                + (this.ShipDate ?? DateTime.MinValue).GetHashCode()
                + (this.SalesOrderLines?.GetHashCode() ?? 0);
        }
    }
}
