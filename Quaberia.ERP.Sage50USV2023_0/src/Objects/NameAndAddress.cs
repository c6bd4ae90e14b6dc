/*
 * Pairs a name with an address. The address's errors count as its own, and its hash adds the name
 * and address hashes, with a null address adding 0.
 */
using System;

namespace Quaberia.ERP.Sage50USV2023_0.Objects {
	[Serializable()]
	public class NameAndAddress : BaseObject {
		// Properties
		public string Name { get; set; } 
		public Address Address { get; set; } 

		// Members
		public override bool HasErrors {
			get {
				return base.HasErrors || (this.Address != null && this.Address.HasErrors);
			}
		}

		public override int GetHashCode() {
			return base.GetHashCode() + (Name == null? string.Empty : Name).GetHashCode() + (this.Address == null ? 0 : this.Address.GetHashCode());
		} // GetHashCode

	} // NameAndAddress
} // namespace Quaberia.ERP.Sage50USV2023_0.Objects
