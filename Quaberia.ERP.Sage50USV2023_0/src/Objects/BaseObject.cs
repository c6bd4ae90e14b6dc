/*
 * Root of each importable object: it carries IDs and a list of import messages, and uses
 * XmlSerializer's ShouldSerialize convention to keep empty data out of the XML.
 */
using System;
using System.Xml.Serialization;

namespace Quaberia.ERP.Sage50USV2023_0.Objects
{
    [Serializable]
    public abstract class BaseObject
    {
        public string ExternalId { get; set; }
        public string Key { get; set; }
        public BaseObjectList<ImportMessage> ImportMessages { get; set; }

        public BaseObject()
        {
            ImportMessages = new BaseObjectList<ImportMessage>();
        }

        public bool ShouldSerializeExternalId()
        {
            return ExternalId != null;
        }

        public bool ShouldSerializeKey()
        {
            return Key != null;
        }

        /// <summary>
        /// HasErrors is virtual, so an object whose only errors sit in child objects still writes
        /// its own message list, even when that list is empty.
        /// </summary>
        public bool ShouldSerializeImportMessages()
        {
            return (HasErrors);
        }

        public virtual bool HasErrors
        {
            get
            {
                return ImportMessages != null && ImportMessages.Count > 0;
            }
        }

        /// <summary>
        /// Only Key feeds the base hash; a null Key counts as empty.
        /// </summary>
        public override int GetHashCode()
        {
            return (Key ?? string.Empty).GetHashCode();
        }
    }
}
