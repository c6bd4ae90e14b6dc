/*
 * A stored lookup result for one object, kept as encrypted XML text together with the time of the
 * last lookup.
 */
using System;
using System.Xml.Linq;
using System.Xml.Serialization;
using Quaberia.Common.Encryption;

namespace Quaberia.ERP.SageIntacct.Model
{
    [Serializable]
    public class QuaberiaSageIntacctLookup
    {
        [XmlIgnore]
        public XDocument XDocument
        {
            // Decrypts and parses Xml on every read, returning a new document each time. Empty
            // Xml, or any decrypt or parse failure, yields an empty XDocument instead of throwing.
            get
            {
                try
                {
                    if (!string.IsNullOrEmpty(Xml))
                        return XDocument.Parse(EncryptionHelper.Decrypt(Xml));
                }
                catch { }

                return new XDocument();
            }
        }

        public string ObjectName { get; set; } = "";

        public string Xml { get; set; } = "";

        /// <summary>
        /// Defaults to one day before the object was created.
        /// </summary>
        public DateTime LastLookupDate { get; set; } = DateTime.Now.AddDays(-1);
    }
}
