/*
 * Models the XML attributes shared by Workbooks collection payloads: an endpoint, a key and an
 * optional operation. XmlSerializer reads and writes the operation through the OperationString
 * text attribute. The setter parses that text into the read-only Operation.
 */
using System;
using System.Xml.Serialization;
using Quaberia.SAAS.Workbooks.Enums;

namespace Quaberia.SAAS.Workbooks.Objects
{
    public abstract class BaseWorkbooksCollection
    {
        [XmlAttribute]
        public string Endpoint { get; set; }

        [XmlAttribute]
        public string Key { get; set; }

        [XmlIgnore]
        private OperationType? _operation { get; set; }
        [XmlIgnore]
        public OperationType? Operation => _operation; 
        [XmlAttribute(nameof(Operation))]
        public string OperationString
        {
            // When no operation is set this yields an empty string, and
            // ShouldSerializeOperationString keeps that empty value from being written.
            get { return Operation.ToString(); }
            set
            {
                if (!String.IsNullOrEmpty(value))
                {
                    // Matching ignores case, so "Upsert" and "UPSERT" both map to Upsert; any
                    // other text clears the operation instead of throwing.
                    switch (value.ToLower())
                    {
                        case "create":
                            _operation = OperationType.Create;
                            break;
                        case "update":
                            _operation = OperationType.Update;
                            break;
                        case "upsert":
                            _operation = OperationType.Upsert;
                            break;
                        default:
                            _operation = null;
                            break;
                    }
                }
                else
                    _operation = null;
            }
        }

        /// <summary>
        /// XmlSerializer finds this method by its name and leaves out the Operation attribute when
        /// no operation is set.
        /// </summary>
        public bool ShouldSerializeOperationString()
        {
            return Operation.HasValue;
        }
    }
}
