namespace Quaberia.SAAS.SalesForce.Objects.ComplexObjects
{
    using System.Xml;
    using System.Xml.Serialization;

    
    /// <summary>
    /// A field whose value is resolved by a lookup rather than supplied directly. Only instances of
    /// the Equals type are collected by GetLookupFields.
    /// </summary>
    public class LookupField : Field
    {
        #region Fields
        private LookupFieldTypeEnum _lookupFieldType;
        #endregion
        #region Properties

        [XmlIgnore]
        public bool UsedLookup { get; set; }

        #endregion
        #region Constructors
        /// <summary>
        /// Creates a new instance
        /// </summary>
        public LookupField()
        {
            this.UsedLookup = false;
        }

        /// <summary>
        /// The type of lookup being performed by this field. See LookupFieldTypeEnum for more information.
        /// </summary>
        [XmlIgnore]
        public LookupFieldTypeEnum LookupFieldType { get { return this._lookupFieldType; } }

        [XmlAttribute("LookupFieldType")]
        public string LookupFieldTypeString
        {
            get { return this._lookupFieldType.ToString(); }
            set{
                // Missing, blank or unrecognised text falls back to Equals. Only "like" in any
                // letter case selects Like, so "LIKE" and "Like" both map to it.
                if (!string.IsNullOrWhiteSpace(value))
                {
                    if (value.ToLower() == "like")
                        this._lookupFieldType = LookupFieldTypeEnum.Like;
                    else
                        this._lookupFieldType = LookupFieldTypeEnum.Equals;
                }
                else
                    this._lookupFieldType = LookupFieldTypeEnum.Equals;
            }
        }

        /// <summary>
        /// Additional critera to be added when performing a lookup.
        /// </summary>
        public LookupCriteria Criteria { get; set; }

        //Matches LookupFields where the lookup type, criteria and base field are equal
        public override bool Equals(object obj)
        {
            if(obj is LookupField)
            {
                var lookupField = obj as LookupField;

                // Criteria are compared by reference, so two lookups match only when they share
                // the same Criteria instance or both have none.
                return lookupField.LookupFieldType == this.LookupFieldType &&
                    (object)lookupField.Criteria == (object)this.Criteria &&
                    base.Equals(obj);
            }
            else
                return false;
        }
        public override int GetHashCode()
        {
            // Fields that are equal have the same Criteria instance and type, so they always
            // produce the same hash.
            return (this.Criteria != null ? this.Criteria.GetHashCode() : 0) + this.LookupFieldType.GetHashCode();
        }
        #endregion
        #region Enums
        public enum LookupFieldTypeEnum
        {
            Equals,
            Like
        }
        #endregion
    }
}
