/*
 * Holds one named text value. Its hash adds the base hash to the hashes of Name and Value, and a
 * null in either counts as an empty string.
 */
using System;

namespace Quaberia.ERP.Sage50USV2023_0.Objects {
	[Serializable()]
	public class CustomField : BaseObject {
		// Properties
		public string Name { get; set; } 
		public string Value { get; set; } 

		// Members
		public override int GetHashCode() {
			return base.GetHashCode() + (Name == null? string.Empty : Name).GetHashCode() + (Value == null? string.Empty : Value).GetHashCode();
		} // GetHashCode

	} // CustomField
} // namespace Quaberia.ERP.Sage50USV2023_0.Objects
