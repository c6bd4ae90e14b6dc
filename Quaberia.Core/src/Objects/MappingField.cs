/*
 * Describes one field mapping from a source name to a target name, with a target type code and
 * format text. Instances can be copied through ICloneable.
 */
using System;

namespace Quaberia.Core.Objects
{
    [Serializable]
    public class MappingField : ICloneable
    {
        public string From { get; set; }
        private string _to;
        public string To { 
            get {
                // An empty or null target falls back to From, so a mapping with From "Name" and no
                // To reports "Name".
                return String.IsNullOrEmpty(_to) ? From : _to;
            }
            set
            {
                _to = value;
            }
        }
        public TypeCode Type { get; set; }
        public String Format { get; set; }

        public MappingField()
        {
            From = String.Empty;
            To = String.Empty;
            Type = TypeCode.String;
            Format = String.Empty;
        }

        public object Clone()
        {
            // Reads To through its getter, so a fallen-back target becomes a fixed value in the
            // copy and no longer follows From.
            return  new MappingField {From = From, To = To, Type = Type, Format = Format};
        }
    }
}
