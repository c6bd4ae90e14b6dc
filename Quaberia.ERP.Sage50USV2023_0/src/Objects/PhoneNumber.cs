/*
 * A phone number text tagged with its kind, with no base class and no custom hash.
 */
using System;

namespace Quaberia.ERP.Sage50USV2023_0.Objects {
	[Serializable()]
	public class PhoneNumber {
		// Properties
		public string Number { get; set; } 
		public PhoneNumberKind Key { get; set; } 
	} // PhoneNumber
} // namespace Quaberia.ERP.Sage50USV2023_0.Objects
