/*
 * Adds a sales tax type to a general Line and folds it into the line's hash.
 */
using System;
using System.Collections.Generic;

namespace Quaberia.ERP.Sage50USV2023_0.Objects
{
    [Serializable]
    public class SalesInvoiceLine : Line
    {


        #region Properties

        public int? SalesTaxType { get; set; }

        #endregion

        public override int GetHashCode()
        {
            // A null SalesTaxType hashes like 0.
            return base.GetHashCode() +
                SalesTaxType.GetValueOrDefault().GetHashCode();
        }
    }
}
