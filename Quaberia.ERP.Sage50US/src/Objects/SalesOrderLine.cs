/*
 * Represents a Line that adds a quantity shipped and a sales tax type. Its hash adds both to
 * Line's hash, reading null as 0, so an unshipped line and one with 0 shipped hash alike.
 */
using System;

namespace Quaberia.ERP.Sage50US.Objects
{
    [Serializable]
    public class SalesOrderLine : Line
    {
        #region Properties
        public decimal? QuantityShipped { get; set; }
        public int? SalesTaxType { get; set; }
        #endregion

        public override int GetHashCode()
        {
            return base.GetHashCode() +
                (this.QuantityShipped ?? 0).GetHashCode() +
                (this.SalesTaxType ?? 0).GetHashCode();
        }
    }
}
