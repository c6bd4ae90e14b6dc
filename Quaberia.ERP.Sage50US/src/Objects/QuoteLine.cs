/*
 * Represents a Line with a sales tax type, which its hash adds to Line's hash, as 0 when null.
 */
using System;

namespace Quaberia.ERP.Sage50US.Objects
{
    [Serializable]
    public class QuoteLine : Line
    {
        #region Properties
        public int? SalesTaxType { get; set; }
        #endregion

        public override int GetHashCode()
        {
            return base.GetHashCode() +
                (this.SalesTaxType ?? 0).GetHashCode();
        }
    }
}
