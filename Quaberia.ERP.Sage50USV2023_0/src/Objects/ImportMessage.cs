/*
 * Holds one import message: its kind, the field it concerns and the text. Field is left out of
 * serialized output while it is null, and the hash sums all three onto the base hash.
 */
using System;

namespace Quaberia.ERP.Sage50USV2023_0.Objects {
	[Serializable()]
	public class ImportMessage : BaseObject {
		// Properties
		public ImportMessageTypeEnum Type { get; set; } 
		public string Field { get; set; } 
		public string Message { get; set; } 

		//Serialization
		public bool ShouldSerializeField() { return Field != null; }

		// Members
		public override int GetHashCode() {
			return base.GetHashCode() + Type.GetHashCode() + (Field == null? string.Empty : Field).GetHashCode() + (Message == null? string.Empty : Message).GetHashCode();
		} // GetHashCode

	} // ImportMessage
} // namespace Quaberia.ERP.Sage50USV2023_0.Objects
