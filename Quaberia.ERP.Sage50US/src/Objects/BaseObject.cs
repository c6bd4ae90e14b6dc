/*
 * Root of every import object, carrying an external ID, a key and a list of import messages. It
 * decides which of these are written during XML serialization and supplies the key-based hash that
 * subclasses add to.
 */
using System;

namespace Quaberia.ERP.Sage50US.Objects
{
    [Serializable]
    public abstract class BaseObject
    {
        public string ExternalId { get; set; }
        public string Key { get; set; }
        public BaseObjectList<ImportMessage> ImportMessages { get; set; }

        public BaseObject()
        {
            this.ImportMessages = new BaseObjectList<ImportMessage>();
        }

        /// <summary>
        /// Follows the ShouldSerialize naming pattern, so a null ExternalId is left out of the
        /// serialized output.
        /// </summary>
        public bool ShouldSerializeExternalId()
        {
            return (this.ExternalId != null);
        }

        public bool ShouldSerializeKey()
        {
            return (this.Key != null);
        }

        /// <summary>
        /// HasErrors is virtual, so a derived object writes its messages whenever it or any child
        /// reports errors, even if its own list is empty.
        /// </summary>
        public bool ShouldSerializeImportMessages()
        {
            return this.HasErrors;
        }

        public virtual bool HasErrors
        {
            get
            {
                return (this.ImportMessages != null && this.ImportMessages.Count > 0);
            }
        }

        /// <summary>
        /// A null key hashes like an empty string.
        /// </summary>
        public override int GetHashCode()
        {
            return (this.Key ?? String.Empty).GetHashCode();
        }
    }
}
