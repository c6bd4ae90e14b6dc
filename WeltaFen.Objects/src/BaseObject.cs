using System;
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml.Serialization;

namespace WeltaFen.Objects
{
    /// <summary>
    /// Summary description for BaseObject.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    public class BaseObject
    {
        /// <summary>
        /// Gets or sets recordOperation.
        /// </summary>
        /// <value>The recordOperation.</value>
        [XmlAttribute()]
        public RecordOperationEnum RecordOperation { get; set; }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        public string Id { get; set;}

        /// <summary>
        /// Gets or sets the unique id.
        /// </summary>
        /// <value>The unique id.</value>
        public string UniqueId { get; set;}

        /// <summary>
        /// Gets or sets errors.
        /// </summary>
        /// <value>The errors.</value>
        public ErrorCollection Errors { get; set; }

        /// <summary>
        /// Gets or sets the custom fields.
        /// </summary>
        /// <value>The custom fields.</value>
        [Category("Misc"), DisplayName("Custom Fields"), Description("Custom fields collection of the customer.")]
        public CustomFieldCollection CustomFields { get; set;}

        /// <summary>
        /// Empty custom fields are left out of XML output.
        /// </summary>
        public virtual bool ShouldSerializeCustomFields()
        {
            return CustomFields != null && CustomFields.Count > 0;
        }

        /// <summary>
        /// Initializes an instance of BaseObject.
        /// </summary>
        public BaseObject()
        {
            // Empty strings rather than null, so the ShouldSerializeId and ShouldSerializeUniqueId
            // checks treat unset ids as absent.
            Id = string.Empty;

            UniqueId = string.Empty;

            // Errors and CustomFields start as empty collections so callers need no null checks,
            // though the setters can still assign null.
            Errors = new ErrorCollection();

            CustomFields = new CustomFieldCollection();

            // NotSet keeps the RecordOperation attribute out of XML until an operation is chosen.
            RecordOperation = RecordOperationEnum.NotSet;
        }

        /// <summary>
        /// Checks against NotSet stop a default value from being written as an attribute.
        /// </summary>
        public virtual bool ShouldSerializeRecordOperation()
        {
            return RecordOperation != RecordOperationEnum.NotSet;
        }
        public virtual bool ShouldSerializeId()
        {
            // Both null and empty skip the element.
            return !String.IsNullOrEmpty(this.Id);
        }
        public virtual bool ShouldSerializeUniqueId()
        {
            return !String.IsNullOrEmpty(this.UniqueId);
        }
        public virtual bool ShouldSerializeErrors()
        {
            return Errors != null && Errors.Count > 0;
        }
        /// <summary>
        /// Override hashcode
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Derived from current property values, so the hash changes whenever a property
            // changes. An object kept in a hashed set or dictionary key must not be changed while
            // it is there.
            return GetHashString().GetHashCode();
        }

        /// <summary>
        /// Provides a string of all property values to be used in the hashcode calculation.
        /// </summary>
        /// <returns></returns>
        protected string GetHashString()
        {
            StringBuilder hashString = new StringBuilder();

                // Reflects over the runtime type, so subclass properties are included in the order
                // the runtime reports them.
                PropertyInfo[] propertyInfos = this.GetType().GetProperties();
                foreach (PropertyInfo propertyInfo in propertyInfos)
                { 
                    // Properties without a public getter are skipped.
                    if (propertyInfo.GetGetMethod() != null)
                    {
                        object obj = propertyInfo.GetValue(this, null);
                        if (obj != null)
                        {
                            // Only direct CollectionBase subclasses have their items listed; each
                            // item adds its ToString, not a nested hash. Any other collection type
                            // falls to the ToString branch below.
                            if (propertyInfo.PropertyType.BaseType?.FullName == "System.Collections.CollectionBase")
                            {
                                IEnumerable ie = (IEnumerable)obj;
                                // A null element in the collection throws here.
                                foreach (object o in ie)
                                {
                                    hashString.Append(o.ToString());
                                }
                            }
                            else
                            if (propertyInfo.PropertyType.BaseType?.FullName == "WeltaFen.Objects.BaseObject")
                            {
                                BaseObject bo = (BaseObject)obj;
                                hashString.Append(bo.GetHashString());
                            }
                            else
                            {
                                // Values are joined with no separator, so "ab"+"c" and "a"+"bc"
                                // give the same string.
                                hashString.Append(obj.ToString());
                            }
                        }
                    }
                }

            return hashString.ToString();
        }
        /// <summary>
        /// Determines whether [is record operation set].
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if [is record operation set]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsRecordOperationSet()
        {
            // True for any value other than NotSet, including combined flags.
            return !(RecordOperation == RecordOperationEnum.NotSet);
        }
        /// <summary>
        /// Determines whether this instance is insert.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance is insert; otherwise, <c>false</c>.
        /// </returns>
        public bool IsInsert()
        {
            // Treats RecordOperation as flags; a value with both Insert and Update bits set is
            // both an insert and an update.
            return (RecordOperation & RecordOperationEnum.Insert) == RecordOperationEnum.Insert;
        }

        /// <summary>
        /// Determines whether this instance is update.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance is update; otherwise, <c>false</c>.
        /// </returns>
        public bool IsUpdate()
        {
            // Matches when all of Update's bits are set, whatever other bits are present.
            return (RecordOperation & RecordOperationEnum.Update) == RecordOperationEnum.Update;
        }

        /// <summary>
        /// Clears the validation errors (of this instance only).
        /// </summary>
        public void ClearMyErrors()
        {
            // Errors can be set to null through the public setter.
            if (Errors != null)
            {
                Errors.Clear();
            }
        }

        /// <summary>
        /// Clears the validation errors the member fields and of all child components.
        /// </summary>
        public virtual void ClearMyErrorsAndRelatedObjectErrors()
        {
            // Subclasses that own children override this to clear them too.
            ClearMyErrors();
        }
    }
}
