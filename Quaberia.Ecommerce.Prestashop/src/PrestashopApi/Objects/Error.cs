using System;

namespace Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects
{
    /// <summary>
    /// One error attached to a record: the kind of failure and its message, written as the shop's
    /// error element (code, message).
    /// </summary>
    [Serializable]
    public class Error
    {
        public Error()
        {
        }

        public Error(string code, string message)
        {
            this.code = code;
            this.message = message;
        }

        public string code { get; set; }
        public string message { get; set; }
    }
}
