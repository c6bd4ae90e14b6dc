using System;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Drawing.Design;
using Quaberia.Core.Helpers;
using Quaberia.Core.TypeConverters;
using Quaberia.Core.Editors;

using Quaberia.Common.Encryption;

namespace Quaberia.Core.Objects
{
    /// <summary>
    /// Object used for variable values and input control
    /// </summary>
    [Serializable]
    [XmlRoot("QuaberiaObject")]
    [TypeConverter(typeof(QuaberiaObjectTypeConverter))]
    [Editor(typeof(QuaberiaObjectTypeEditor), typeof(UITypeEditor))]
    public class QuaberiaObject : IXmlSerializable
    {
        #region Properties

        /// <summary>
        /// Records the amount of times CanFormatObject has been called
        /// </summary>
        internal int StackOverflowCounter;

        /// <summary>
        /// Gets or sets the type of the quaberia object.
        /// </summary>
        /// <value>The type of a quaberia object which deals with how the 
        /// <see cref="Value"/> is dealt with by the system and Tasks</value>
        public QuaberiaObjectType Type
        {
            get { return _type; }
            set
            {
                _cachedValue = null;
                _type = value;
            }
        }

        /// <summary>
        /// Gets or sets the value of the quaberia object
        /// </summary>
        /// <value>A value which has been inputted, typically by the user</value>
        public object Value
        {
            get
            {
                if (Type == QuaberiaObjectType.StaticValue && UseEncryption && _encrypted && _value != null)
                    return EncryptionHelper.Decrypt(_value.ToString());
                return _value;
            }
            set
            {
                _cachedValue = null;
                if (Type == QuaberiaObjectType.StaticValue && UseEncryption && value != null)
                {
                    _value = EncryptionHelper.Encrypt(value.ToString());
                    _encrypted = true;
                }
                else
                {
                    _value = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [use razor engine].
        /// </summary>
        /// <value>
        /// <c>true</c> if [use razor engine]; otherwise, <c>false</c>.
        /// </value>
        public bool UseRazorEngine
        {
            get { return _useRazorEngine; }
            set
            {
                _cachedValue = null;
                _useRazorEngine = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="QuaberiaObject"/> is [read contents of file].
        /// </summary>
        /// <value><c>true</c> if [read contents of file]; otherwise, <c>false</c>.</value>
        public bool ReadContentsOfFile
        {
            get { return _readContentsOfFile; }
            set
            {
                _cachedValue = null;
                _readContentsOfFile = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="QuaberiaObject"/> uses encryption
        /// </summary>
        /// <value><c>true</c> if [use encryption]; otherwise, <c>false</c>.</value>
        public bool UseEncryption
        {
            get
            {
                return _useEncryption;
            }
            set
            {
                _useEncryption = value;

                if (_value != null && Type == QuaberiaObjectType.StaticValue)
                {
                    if (_useEncryption && !_encrypted)
                    {
                        _value = EncryptionHelper.Encrypt(_value.ToString());
                        _encrypted = true;
                    }
                    else if (!_useEncryption && _encrypted)
                    {
                        _value = EncryptionHelper.Decrypt(_value.ToString());
                        _encrypted = false;
                    }
                }
                else
                {
                    _encrypted = false;
                }
            }
        }

        /// <summary>
        /// Gets or sets the message of the last validation
        /// </summary>
        [XmlIgnore]
        public string LastValidationMessage { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the last validation succeeded
        /// </summary>
        [XmlIgnore]
        public bool LastValidationResult
        {
            get
            {
                return _lastValidationResult;
            }
            set
            {
                bool notify = (value != _lastValidationResult);

                _lastValidationResult = value;

                if (notify && OnValidationChanged != null)
                {
                    OnValidationChanged(this);
                }
            }
        }

        /// <summary>
        /// Event fired when the result of a validation has changed
        /// </summary>
        public event ValidationUpdateHandler OnValidationChanged;

        /// <summary>
        /// Returns the value which will be displayed to the user
        /// </summary>
        [XmlIgnore]
        public string DisplayValue
        {
            get
            {
                QuaberiaObjectTypeConverter converter = new QuaberiaObjectTypeConverter();

                if (_cachedValue == null)
                {
                    if (converter.CanConvertTo(typeof(string)))
                    {
                        _cachedValue = (string)converter.ConvertTo(this, typeof(string));
                    }
                    else
                    {
                        _cachedValue = this.ToString();
                    }
                }

                return _cachedValue;
            }
        }

        /// <summary>
        /// Cached value - used for DEBUG display
        /// </summary>
        [XmlIgnore]
        internal string CachedValue
        {
            get => _cachedValue;
            set => _cachedValue = value;
        }

        [XmlIgnore]
        internal string LastCalculatedValue { get; set; } = null;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of <see cref="QuaberiaObject"/>.
        /// </summary>
        public QuaberiaObject() : base()
        {
            //Initialises variable with the 'normal' type
            Type = QuaberiaObjectType.StaticValue;
            Value = String.Empty;
            UseRazorEngine = false;
            ReadContentsOfFile = false;
            UseEncryption = false;
            StackOverflowCounter = 1;
            _cachedValue = null;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="QuaberiaObject"/>.
        /// </summary>
        /// <param name="value">The value</param>
        public QuaberiaObject(object value) : this()
        {
            Value = value;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="QuaberiaObject"/>.
        /// </summary>
        /// <param name="type">The quaberia object type</param>
        public QuaberiaObject(QuaberiaObjectType type) : this()
        {
            Type = type;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="QuaberiaObject" />.
        /// </summary>
        /// <param name="type">The quaberia object type.</param>
        /// <param name="value">The value.</param>
        public QuaberiaObject(QuaberiaObjectType type, object value) : this()
        {
            Type = type;
            Value = value;
        }

        #endregion

        #region QuaberiaObject Methods

        /// <summary>
        /// Checks if the <see cref="QuaberiaObject.Value"/> has a value entered
        /// </summary>
        public bool HasValue
        {
            get
            {
                string v = QuaberiaObjectHelper.GetInputValue(this).ToString();
                return !string.IsNullOrEmpty(v);
            }
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString()
        {
            if (Value != null)
            {
                if (Type == QuaberiaObjectType.ListValue)
                {
                    if (Value is List<QuaberiaObject>)
                    {
                        List<QuaberiaObject> list = Value as List<QuaberiaObject>;
                        return $"(List: {list.Count})";
                    }
                }
                else if (Value != null && Value.ToString().Length > 0)
                {
                    return Value.ToString();
                }
            }
            return string.Empty;
        }

        #endregion

        #region Implicit Operators

        /// <summary>
        /// String
        /// </summary>
        /// <param name="quaberiaObject">The quaberia object.</param>
        /// <returns>The result of the implicit conversion</returns>
        public static implicit operator string(QuaberiaObject quaberiaObject)
        {
            return QuaberiaObjectHelper.GetObjectValue(quaberiaObject, true, true, false);
        }

        /// <summary>
        /// string /> implicit <see cref="QuaberiaObject" />
        /// </summary>
        /// <param name="s">The string.</param>
        /// <returns>The result of the implicit conversion</returns>
        public static implicit operator QuaberiaObject(string s)
        {
            return new QuaberiaObject(s);
        }

        /// <summary>
        /// <see cref="QuaberiaObject" /> implicit double
        /// </summary>
        /// <param name="quaberiaObject">The quaberia object.</param>
        /// <returns>The result of the implicit conversion</returns>
        public static implicit operator double(QuaberiaObject quaberiaObject)
        {
            double value;
            Double.TryParse(QuaberiaObjectHelper.GetObjectValue(quaberiaObject, true, true, false), out value);
            return value;
        }

        /// <summary>
        /// double implicit <see cref="QuaberiaObject" />
        /// </summary>
        /// <param name="d">The double.</param>
        /// <returns>The result of the implicit conversion</returns>
        public static implicit operator QuaberiaObject(double d)
        {
            return new QuaberiaObject(d.ToString());
        }

        /// <summary>
        /// <see cref="QuaberiaObject" /> implicit <see cref="DateTime" />
        /// </summary>
        /// <param name="quaberiaObject">The quaberia object.</param>
        /// <returns>The result of the implicit conversion</returns>
        public static implicit operator DateTime(QuaberiaObject quaberiaObject)
        {
            DateTime dt;
            DateTime.TryParse(QuaberiaObjectHelper.GetObjectValue(quaberiaObject, true, true, false), out dt);
            return dt;
        }

        /// <summary>
        /// <see cref="DateTime" /> implicit <see cref="QuaberiaObject" />
        /// </summary>
        /// <param name="d">The DateTime.</param>
        /// <returns>The result of the implicit conversion</returns>
        public static implicit operator QuaberiaObject(DateTime d)
        {
            return new QuaberiaObject(d);
        }

        /// <summary>
        /// <see cref="QuaberiaObject" /> implicit <see cref="Int32" />
        /// </summary>
        /// <param name="quaberiaObject">The quaberia object.</param>
        /// <returns>The result of the implicit conversion</returns>
        public static implicit operator int(QuaberiaObject quaberiaObject)
        {
            int value;
            Int32.TryParse(QuaberiaObjectHelper.GetObjectValue(quaberiaObject, true, true, false), out value);
            return value;
        }

        /// <summary>
        /// int implicit <see cref="QuaberiaObject" />
        /// </summary>
        /// <param name="i">The i.</param>
        /// <returns>The result of the implicit conversion</returns>
        public static implicit operator QuaberiaObject(int i)
        {
            return new QuaberiaObject(i.ToString());
        }

        /// <summary>
        /// <see cref="QuaberiaObject" /> implicit float
        /// </summary>
        /// <param name="quaberiaObject">The quaberia object.</param>
        /// <returns>The result of the implicit conversion</returns>
        public static implicit operator float(QuaberiaObject quaberiaObject)
        {
            float value;
            float.TryParse(QuaberiaObjectHelper.GetObjectValue(quaberiaObject, true, true, false), out value);
            return value;
        }

        /// <summary>
        /// <see cref="float" /> implicit <see cref="QuaberiaObject" />
        /// </summary>
        /// <param name="f">The f.</param>
        /// <returns>The result of the implicit conversion</returns>
        public static implicit operator QuaberiaObject(float f)
        {
            return new QuaberiaObject(f.ToString());
        }

        /// <summary>
        /// <see cref="QuaberiaObject" /> implicit long
        /// </summary>
        /// <param name="quaberiaObject">The quaberia object.</param>
        /// <returns>The result of the implicit conversion</returns>
        public static implicit operator long(QuaberiaObject quaberiaObject)
        {
            long value;
            Int64.TryParse(QuaberiaObjectHelper.GetObjectValue(quaberiaObject, true, true, false), out value);
            return value;
        }

        /// <summary>
        /// long implicit <see cref="QuaberiaObject" />
        /// </summary>
        /// <param name="l">The long</param>
        /// <returns>The result of the implicit conversion</returns>
        public static implicit operator QuaberiaObject(long l)
        {
            return new QuaberiaObject(l.ToString());
        }

        /// <summary>
        /// <see cref="QuaberiaObject" /> implicit <see cref="Decimal"/>
        /// </summary>
        /// <param name="quaberiaObject">The quaberia object.</param>
        /// <returns>The result of the implicit conversion</returns>
        public static implicit operator decimal(QuaberiaObject quaberiaObject)
        {
            decimal value;
            Decimal.TryParse(QuaberiaObjectHelper.GetObjectValue(quaberiaObject, true, true, false), out value);
            return value;
        }

        /// <summary>
        /// <see cref="decimal" /> implicit <see cref="QuaberiaObject" />
        /// </summary>
        /// <param name="d">The decimal</param>
        /// <returns>The result of the implicit conversion</returns>
        public static implicit operator QuaberiaObject(decimal d)
        {
            return new QuaberiaObject(d.ToString());
        }

        /// <summary>
        /// <see cref="QuaberiaObject" /> implicit <see cref="Boolean"/>
        /// </summary>
        /// <param name="quaberiaObject">The quaberia object.</param>
        /// <returns>The result of the implicit conversion</returns>
        public static implicit operator bool(QuaberiaObject quaberiaObject)
        {
            bool value;
            Boolean.TryParse(QuaberiaObjectHelper.GetObjectValue(quaberiaObject, true, true, false), out value);
            return value;
        }

        /// <summary>
        /// <see cref="bool" /> implicit <see cref="QuaberiaObject" />
        /// </summary>
        /// <param name="d">The boolean</param>
        /// <returns>The result of the implicit conversion</returns>
        public static implicit operator QuaberiaObject(bool d)
        {
            return new QuaberiaObject(d);
        }

        /// <summary>
        /// <see cref="QuaberiaObject"/> implicit List of String
        /// </summary>
        /// <param name="quaberiaObject">The <see cref="QuaberiaObject"/></param>
        /// <returns>The result of the implicit conversion</returns>
        public static implicit operator List<string>(QuaberiaObject quaberiaObject)
        {
            List<string> result = new List<string>();

            try
            {
                if (quaberiaObject != null)
                {
                    //Get the input value
                    QuaberiaObject value = QuaberiaObjectHelper.GetInputValue(quaberiaObject);

                    if (!string.IsNullOrEmpty(value.Value.ToString()))
                    {
                        //Is this list a string type?
                        List<string> valueList = (value.Value as List<string>);
                        if (valueList != null)
                        {
                            //New style list
                            result = valueList;
                        }
                        else
                        {
                            //Is this list a object type?
                            List<QuaberiaObject> objectList = (value.Value as List<QuaberiaObject>);
                            if (objectList != null)
                            {
                                //Quaberia object type list
                                foreach (QuaberiaObject quaberiaObjectListItem in objectList)
                                {
                                    if (quaberiaObjectListItem.Type != QuaberiaObjectType.ListValue)
                                    {
                                        result.Add(quaberiaObjectListItem);
                                    }
                                    else
                                    {
                                        //Add the items of the list value to this list
                                        result.AddRange((List<string>)quaberiaObjectListItem);
                                    }
                                }
                            }
                            else
                            {
                                //Try to add the string to the list
                                result.Add(value);
                            }
                        }
                    }
                }
            }
            catch
            {
            }

            return result;
        }

        /// <summary>
        /// <see cref="QuaberiaObject"/> implicit List of <see cref="QuaberiaObject"/> - essentially removes nested lists
        /// </summary>
        /// <param name="quaberiaObject">The <see cref="QuaberiaObject"/></param>
        /// <returns>The result of the implicit conversion</returns>
        public static implicit operator List<QuaberiaObject>(QuaberiaObject quaberiaObject)
        {
            List<QuaberiaObject> result = new List<QuaberiaObject>();

            try
            {
                if (quaberiaObject != null)
                {
                    //Get the input value
                    QuaberiaObject value = QuaberiaObjectHelper.GetInputValue(quaberiaObject);

                    if (!string.IsNullOrEmpty(value.Value.ToString()))
                    {
                        //Is this list a string type?
                        List<string> valueList = (value.Value as List<string>);
                        if (valueList != null)
                        {
                            //Convert to QuaberiaObject types and return
                            result = valueList.Select(s => (QuaberiaObject)s).ToList();
                        }
                        else
                        {
                            //Is this list a object type?
                            List<QuaberiaObject> objectList = (value.Value as List<QuaberiaObject>);
                            if (objectList != null)
                            {
                                //Quaberia object type list
                                foreach (QuaberiaObject quaberiaObjectListItem in objectList)
                                {
                                    if (quaberiaObjectListItem.Type != QuaberiaObjectType.ListValue)
                                    {
                                        result.Add(quaberiaObjectListItem);
                                    }
                                    else
                                    {
                                        //Add the items of the list value to this list
                                        result.AddRange((List<QuaberiaObject>)quaberiaObjectListItem);
                                    }
                                }
                            }
                            else
                            {
                                //Try to add the object to the list
                                result.Add(quaberiaObject);
                            }
                        }
                    }
                }
            }
            catch
            {
            }

            return result;
        }

        /// <summary>
        /// List of String implicit <see cref="QuaberiaObject"/>
        /// </summary>
        /// <param name="l">The list</param>
        /// <returns><see cref="Quaberia.Core.Objects.QuaberiaObject"/></returns>
        public static implicit operator QuaberiaObject(List<string> l)
        {
            return new QuaberiaObject(QuaberiaObjectType.ListValue, l);
        }

        /// <summary>
        /// List of <see cref="QuaberiaObject"/> implicit <see cref="QuaberiaObject"/>
        /// </summary>
        /// <param name="l">The list</param>
        /// <returns><see cref="Quaberia.Core.Objects.QuaberiaObject"/></returns>
        public static implicit operator QuaberiaObject(List<QuaberiaObject> l)
        {
            return new QuaberiaObject(QuaberiaObjectType.ListValue, l);
        }

        #endregion

        #region CanValidate

        /// <summary>
        /// Determines if the <see cref="QuaberiaObject"/> can be validated and, if not, returns the reason
        /// </summary>
        /// <param name="runtime">A boolean indicating if this is a runtime or pre-flight check - true indicates runtime check</param>
        /// <param name="reason">A variable which will be populated with the reason validation can not take place</param>
        /// <returns>A value indicating if the object can be validated (true) or not (false)</returns>
        public bool CanValidate(bool runtime, out string reason)
        {
            bool canValidate = true;
            reason = string.Empty;

            if (!runtime && this.Type == QuaberiaObjectType.PreviousValue)
            {
                reason = "The value will not be validated as the last output is not known";
                canValidate = false;
            }
            else if (this.UseRazorEngine)
            {
                reason = "The value will not be validated as razor is enabled";
                canValidate = false;
            }
            else if (Type == QuaberiaObjectType.UriValue && this.ReadContentsOfFile)
            {
                reason = "The content returned by the HTTP request will not be validated";
                canValidate = false;
            }

            return canValidate;
        }

        #endregion

        #region Equals

        /// <summary>
        /// Determines whether the specified <see cref="object" /> is equal to this instance.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns><c>true</c> if the specified <see cref="object" /> is equal to this instance; otherwise, <c>false</c>.</returns>
        public override bool Equals(object obj)
        {
            if (obj is QuaberiaObject)
            {
                QuaberiaObject item = obj as QuaberiaObject;
                return (this.Type == item.Type &&
                        this.ReadContentsOfFile == item.ReadContentsOfFile &&
                        this.UseRazorEngine == item.UseRazorEngine &&
                        this.UseEncryption == item.UseEncryption &&
                        this.Value.Equals(item.Value));
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for the current System.Object.</returns>
        public override int GetHashCode()
        {
            if (this.Value != null)
            {
                return this.Value.GetHashCode();
            }
            else
            {
                return this.Type.GetHashCode();
            }
        }

        #endregion

        #region Private members

        /// <summary>
        /// Private member for the Value property
        /// </summary>
        protected object _value;

        /// <summary>
        /// Private member for the UseRazorEngine
        /// </summary>
        protected bool _useRazorEngine;

        /// <summary>
        /// Private member for the ReadContentsOfFile property
        /// </summary>
        protected bool _readContentsOfFile;

        /// <summary>
        /// Private member for the Type property
        /// </summary>
        protected QuaberiaObjectType _type;

        /// <summary>
        /// Indicates if encryption is used
        /// </summary>
        private bool _useEncryption;

        /// <summary>
        /// A boolean which indicates if the current value is encrypted or not - needed to ensure compatibility with 2.1 and before
        /// </summary>
        private bool _encrypted;

        /// <summary>
        /// A boolean indicating if the last validation was successful (true) or not (false)
        /// </summary>
        private bool _lastValidationResult = true;

        /// <summary>
        /// The cached value which is used for DEBUG display;
        /// </summary>
        protected string _cachedValue = null;

        #endregion
        #region IXmlSerializable Members

        /// <summary>
        /// This method is reserved and should not be used. When implementing the IXmlSerializable interface, you should
        /// return null (Nothing in Visual Basic) from this method, and instead, if specifying a custom schema is required,
        /// apply the
        /// <see cref="T:System.Xml.Serialization.XmlSchemaProviderAttribute" /> to the class.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Xml.Schema.XmlSchema" /> that describes the XML representation of the object
        /// that is produced by the <see cref="M:System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter)" /> method
        /// and consumed by the
        /// <see cref="M:System.Xml.Serialization.IXmlSerializable.ReadXml(System.Xml.XmlReader)" />
        /// method.
        /// </returns>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Reads the XML.
        /// </summary>
        /// <param name="reader">The reader.</param>
        public void ReadXml(XmlReader reader)
        {
            while (reader.NodeType != XmlNodeType.None && reader.NodeType != XmlNodeType.EndElement)
            {
                //If the value is in the attribute then this is likely to be an issue with 2.1 and 2.1 SP where values may have been saved as strings

                if (!String.IsNullOrEmpty(reader.GetAttribute("xsi:type")))
                {
                    this.Type = QuaberiaObjectType.StaticValue;
                    this.Value = reader.ReadElementContentAsString();
                    this.UseRazorEngine = false;
                    this.ReadContentsOfFile = false;
                    break;
                }
                else
                {
                    switch (reader.Name)
                    {
                        case "Type":
                            this.Type = (QuaberiaObjectType)Enum.Parse(typeof(QuaberiaObjectType), reader.ReadElementContentAsString());
                            break;
                        case "UseRazorEngine":
                            this.UseRazorEngine = Convert.ToBoolean(reader.ReadElementContentAsString());
                            break;
                        case "ReadContentsOfFile":
                            this.ReadContentsOfFile = Convert.ToBoolean(reader.ReadElementContentAsString());
                            break;
                        case "UseEncryption":
                            this.UseEncryption = Convert.ToBoolean(reader.ReadElementContentAsString());
                            break;
                        case "Value":
                            string valueType = reader.GetAttribute("type");
                            if (!string.IsNullOrEmpty(valueType))
                            {
                                Type t = System.Type.GetType(valueType);
                                reader.ReadStartElement();
                                XmlSerializer valueSerializer = new XmlSerializer(t);
                                this._value = valueSerializer.Deserialize(reader);
                                reader.ReadEndElement();
                            }
                            else
                            {
                                reader.Read();
                            }
                            break;
                        default:
                            reader.Read();
                            break;
                    }
                }
            }
            if (reader.NodeType == XmlNodeType.EndElement)
            {
                reader.Read();
            }
        }

        /// <summary>
        /// Writes the XML.
        /// </summary>
        /// <param name="writer">The writer.</param>
        public void WriteXml(XmlWriter writer)
        {
            if (this.Value == null)
            {
                this.Value = string.Empty;
            }

            Type objType = this.Value.GetType();

            writer.WriteElementString("Type", this.Type.ToString());
            writer.WriteElementString("UseRazorEngine", this.UseRazorEngine.ToString());
            writer.WriteElementString("ReadContentsOfFile", this.ReadContentsOfFile.ToString());
            writer.WriteElementString("UseEncryption", this.UseEncryption.ToString());
            writer.WriteStartElement("Value");
            writer.WriteAttributeString("type", objType.AssemblyQualifiedName);
            XmlSerializer serializer = new XmlSerializer(objType);
            serializer.Serialize(writer, _value);
            writer.WriteEndElement();
        }
        #endregion

        /// <summary>
        /// Validation update handler
        /// </summary>
        /// <param name="sender">The sender</param>
        public delegate void ValidationUpdateHandler(QuaberiaObject sender);
    }
}
