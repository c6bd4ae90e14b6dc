using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quaberia.ERP.Sage50USV2023_0.Objects {
	/* PhoneNumbers */ [XmlType("PhoneNumbers")] 
	public class PhoneNumberCollection : List<PhoneNumber> {
	} // PhoneNumberCollection
} // namespace Quaberia.ERP.Sage50USV2023_0.Objects
