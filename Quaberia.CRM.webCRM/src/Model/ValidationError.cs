/*
 * Maps a ValidationErrorDto XML element: a Type plus Issues, each written as a String item; the
 * constructor starts Issues as an empty list.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quaberia.CRM.webCRM.Model
{
    [XmlRoot("ValidationErrorDto")]
    public class ValidationError
    {
        [XmlArrayItem("String")]
        public List<string> Issues { get; set; }
        public string Type { get; set; }

        public ValidationError()
        {
            Issues = new List<string>();
        }
    }
}
