/*
 * Describes one price level: an enabled flag, level number, name and unit price. The hash sums the
 * four fields onto the base hash, with a null flag read as false, a null level or price as 0 and a
 * null name as empty.
 */
namespace Quaberia.ERP.Sage50US.Objects
{
    public class PriceLevel : BaseObject
    {
        #region Properties
        public bool? Enabled { get; set; }
        public short? Level { get; set; }
        public string Name { get; set; }
        public decimal? UnitPrice { get; set; }
        #endregion

        public override int GetHashCode()
        {
            return base.GetHashCode() +
                (this.Enabled ?? false).GetHashCode() +
                (this.Level ?? 0).GetHashCode() +
                (this.Name ?? string.Empty).GetHashCode() +
                (this.UnitPrice ?? 0).GetHashCode();
        }
    }
}
