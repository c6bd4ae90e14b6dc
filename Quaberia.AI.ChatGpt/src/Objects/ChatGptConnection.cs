using System.ComponentModel;
using Quaberia.AI.ChatGpt.Api;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;

namespace Quaberia.AI.ChatGpt.Objects
{
    /// <summary>
    /// The API key and address of the ChatGPT service, and the end-user id sent with requests
    /// whose task and input give none.
    /// </summary>
    [ConnectionTypeName("ChatGPT")]
    public class ChatGptConnection : Connection
    {
        [DisplayName("API Key")]
        [Description("The secret key the requests are authorised with.")]
        public string ApiKey { get; set; }

        [DisplayName("User")]
        [Description("An optional unique identifier representing your end-user.")]
        public string User { get; set; }

        [DisplayName("Base URL")]
        [Description("The address of the API the requests are sent to.")]
        public string BaseUrl { get; set; } = "https://api.openai.com/v1/";

        /// <summary>
        /// Lists the models, which needs a valid key.
        /// </summary>
        public override bool TestConnection(out string errorMsg)
        {
            errorMsg = string.Empty;
            try
            {
                new ChatGptClient(this).Models.ListModels();
                return true;
            }
            catch (System.Exception ex)
            {
                errorMsg = ex.Message;
                return false;
            }
        }
    }
}
