using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Quaberia.CRM.webCRM.Model;

namespace Quaberia.CRM.webCRM.Client
{
    /// <summary>
    /// An error answer of the webCRM API: its status code and content, with the issues of the
    /// validation error it holds.
    /// </summary>
    public class ApiException : Exception
    {
        public int ErrorCode { get; private set; }

        public string ErrorContent { get; private set; }

        public ApiException(int errorCode, string errorContent, string reason)
            : base(string.Format("{0}: {1}", reason, string.Join(" ", Issues(errorContent) ?? new List<string> { errorContent })))
        {
            ErrorCode = errorCode;
            ErrorContent = errorContent;
        }

        /// <summary>
        /// The issues of the validation error answered, or the message when the answer holds none.
        /// </summary>
        public List<string> GetValidationErrors()
        {
            return Issues(ErrorContent) ?? new List<string> { Message };
        }

        private static List<string> Issues(string content)
        {
            if (string.IsNullOrEmpty(content) || !content.TrimStart().StartsWith("<"))
            {
                return null;
            }
            try
            {
                using (var reader = new StringReader(content))
                {
                    var error = (ValidationError)new XmlSerializer(typeof(ValidationError)).Deserialize(reader);
                    return error.Issues.Count > 0 ? error.Issues.ToList() : null;
                }
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }
    }
}
