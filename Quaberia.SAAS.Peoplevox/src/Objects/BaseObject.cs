/*
 * Gives every Peoplevox record a comma-delimited layout, an external id and an error list.
 */
using System;
using System.Collections.Generic;
using FileHelpers;

namespace Quaberia.SAAS.Peoplevox.Objects
{
    [DelimitedRecord(",")]
    [Serializable]
    public abstract class BaseObject
    {
        [FieldHidden]
        [System.Xml.Serialization.XmlArrayItem("Message")]
        public List<string> Errors;
        public string ExternalId;

        /// <summary>
        /// XmlSerializer finds this method by name, so a null or empty list writes no Errors
        /// element.
        /// </summary>
        public bool ShouldSerializeErrors()
        { return Errors != null && Errors.Count > 0; }

        public BaseObject()
        { Errors = new List<string>(); }
    }
}
