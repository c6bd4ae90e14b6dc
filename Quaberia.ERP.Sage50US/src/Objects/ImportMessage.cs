/*
 * Carries one message of a given type about an import, optionally tied to a field name.
 * XmlSerializer calls ShouldSerializeField and leaves out the Field element when it is null. The
 * hash sums Type, Field and Message, with null strings read as empty.
 */
using System;
using System.Xml.Serialization;

namespace Quaberia.ERP.Sage50US.Objects
{
    [Serializable]
    public class ImportMessage : BaseObject
    {
        public ImportMessageTypeEnum Type { get; set; }
        
        public string Field { get; set; }
        
        public string Message { get; set; }

        public bool ShouldSerializeField()
        {
            return this.Field != null;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode() +
                this.Type.GetHashCode() +
                (this.Field ?? string.Empty).GetHashCode() +
                (this.Message ?? string.Empty).GetHashCode();
        }
    }
}
