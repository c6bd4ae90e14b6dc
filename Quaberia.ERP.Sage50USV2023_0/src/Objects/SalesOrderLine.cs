/*
 * Adds the shipped quantity and a sales tax type to a general Line, and includes both in the hash.
 */
using System;
using System.Collections.Generic;

namespace Quaberia.ERP.Sage50USV2023_0.Objects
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
            // Null QuantityShipped and null SalesTaxType each hash like 0, so they cannot be told
            // apart from zero.
            return base.GetHashCode() +
                QuantityShipped.GetValueOrDefault().GetHashCode() +
                SalesTaxType.GetValueOrDefault().GetHashCode();
        }
    }
}
