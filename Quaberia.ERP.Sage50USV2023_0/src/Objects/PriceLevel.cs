/*
 * One price level for an item: enabled flag, level number, name and unit price.
 */
namespace Quaberia.ERP.Sage50USV2023_0.Objects {
	public class PriceLevel : BaseObject {
		// Properties
		public bool? Enabled { get; set; } 
		public short? Level { get; set; } 
		public string Name { get; set; } 
		public decimal? UnitPrice { get; set; } 

		// Members
		public override int GetHashCode() {
			// A null Level or Enabled adds 0, the same as level 0 or disabled.
			return base.GetHashCode() + (Enabled == null ? 0 : ((bool)Enabled).GetHashCode()) + (Level == null ? 0 : ((short)Level).GetHashCode()) + (Name == null? string.Empty : Name).GetHashCode() + (UnitPrice == null ? 0 : ((decimal)UnitPrice).GetHashCode());
		} // GetHashCode

	} // PriceLevel
} // namespace Quaberia.ERP.Sage50USV2023_0.Objects
