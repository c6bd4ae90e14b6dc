/*
 * Workbooks connection holding an API key. LoginParameters turns the key into the option
 * dictionary that WorkbooksApi is built from, both here and in WorkbooksBaseTask. TestConnection
 * checks the key by requesting a single organisation record.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.TypeConverters;
using Workbooks.API;
using System.Xml.Serialization;
using Quaberia.SAAS.Workbooks.Properties;

namespace Quaberia.SAAS.Workbooks
{
    [ConnectionTypeName("Workbooks")]
    [ConnectionEditor(typeof(GenericConnectionEditor), "To retrieve your API Key, login to Workbooks and navigate to Configuration -> Automation -> API Keys", typeof(Resources), "workbooks_logo")]
    [HelpLink("workbooks/connection.html")]
    public class WorkbooksConnection : Connection
    {
        [DisplayName("API Key")]
        public string APIKey { get; set; }
        /// <summary>
        /// Hidden from the property grid and excluded from XML serialisation, because it is derived
        /// from APIKey and rebuilt on every read.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public Dictionary<string, object> LoginParameters
        {
            get
            {
                Dictionary<string, object> logins = new Dictionary<string, object>
                {
                    {"application_name", "Quaberia Software"},
                    {"user_agent", "quaberia-software"},
                    {"verify_peer", true},
                    {"api_key", this.APIKey},
                    {"_json_output_datetime_format", "%y %m %d %H %M %S"}
                };
                return logins;
            }
        }
        public override bool TestConnection(out string errorMsg)
        {
            errorMsg = "";
            try
            {
                // A null or empty key fails before any request is made.
                if (string.IsNullOrEmpty(this.APIKey))
                {
                    errorMsg = "You must provide your Workbooks API Key. To retrieve your API Key, login to Workbooks and navigate to Configuration -> Automation -> API Keys";
                    return false;
                }
                WorkbooksApi wb = new WorkbooksApi(LoginParameters);
                // A limit of one keeps the test request as small as possible.
                var parameters = new Dictionary<string, object>{
                    {"limit", "1"}
                };
                try
                {
                    var response = wb.get("crm/organisations", parameters, null).getResponse();
                    // Counts as success only when the reply has a response dictionary whose
                    // failures array is empty.
                    if (response.ContainsKey("response") && response["response"] is Dictionary<string, object>
                        && ((Dictionary<string, object>)response["response"]).ContainsKey("failures")
                        && ((object[])((Dictionary<string, object>)response["response"])["failures"]).Length == 0)
                    {
                        return true;
                    }
                    else
                    {
                        // Each failure is turned into text through its ToString form, and the
                        // results are joined one per line. If the reply lacks these keys, the
                        // casts throw and the inner catch reports that exception's message
                        // instead.
                        errorMsg = string.Join("\n", ((object[])((Dictionary<string, object>)response["response"])["failures"]).Select(o => $"{o}"));
                    }
                }
                catch (Exception ex)
                {
                    errorMsg = ex.Message;
                }
            }
            catch (Exception ex)
            {
                // Reached only for errors outside the request itself, such as constructing the
                // WorkbooksApi, and the message is prefixed with context.
                errorMsg = $"An error occurred whilst trying to connect to Workbooks: {ex.Message}";
            }
            return false;
        }
    }
}
