/*
 * Holds a sales order: customer, closed and drop-ship flags, ship-by and ship dates, and its
 * lines, on top of the shared sales header. The constructor creates an empty Customer and line
 * list. HasErrors also checks the lines, and GetHashCode adds the order's own fields to the base
 * hash.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.Core.Objects;

namespace Quaberia.ERP.Sage50USV2023_0.Objects
{
    [Serializable]
    public class SalesOrder : SalesTransaction
    {
        #region Properties

        public Customer Customer { get; set; }

        public bool? IsClosed { get; set; }

        public bool? IsDropShip { get; set; }
              
        public DateTime? ShipByDate { get; set; }

        public DateTime? ShipDate { get; set; }
                
        public BaseObjectList<SalesOrderLine> SalesOrderLines { get; set; }

        #endregion

        #region Contructors

        public SalesOrder()  
        {
            // Created up front so nested fields and lines can be filled without null checks.
            this.Customer = new Customer();
            this.SalesOrderLines = new BaseObjectList<SalesOrderLine>();
        }

        #endregion

        #region Methos



        #endregion

        public override bool HasErrors
        {
            get 
            {
                return  base.HasErrors || (SalesOrderLines != null ? SalesOrderLines.HasErrors() : false);
            }
        }

        public override int GetHashCode()
        {
            // Each flag adds 1 only when true, so null and false hash the same; null dates hash as
            // DateTime's default value. Customer is left out, so a change only there does not
            // alter the total.
            return base.GetHashCode() +
                (IsClosed.GetValueOrDefault() ? 1 : 0) +
                (IsDropShip.GetValueOrDefault() ? 1 : 0) +
                (ShipByDate.GetValueOrDefault().GetHashCode()) +
                (ShipDate.GetValueOrDefault().GetHashCode()) +
                (SalesOrderLines != null ? SalesOrderLines.GetHashCode() : 0);
        }
    }
}
