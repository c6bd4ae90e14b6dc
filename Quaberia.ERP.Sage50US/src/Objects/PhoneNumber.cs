/*
 * Pairs a number with its PhoneNumberKind, and defines a plain list of such entries that carries
 * the XML type name PhoneNumbers.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quaberia.ERP.Sage50US.Objects
{
    [Serializable]
    public class PhoneNumber
    {
        #region Properties
        public string Number { get; set; }
        public PhoneNumberKind Key { get; set; }
        #endregion
    }

    [XmlType("PhoneNumbers")]
    public class PhoneNumberCollection : List<PhoneNumber>
    {

    }
}
