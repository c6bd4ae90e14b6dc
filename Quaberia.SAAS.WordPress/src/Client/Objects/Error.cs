namespace Quaberia.SAAS.WordPress.Client.Objects
{
    /// <summary>
    ///     Represents a WordPress API error.
    /// </summary>
    public class Error
    {
        /// <summary>
        ///     The error code of the error.
        /// </summary>
        public string code { get; set; }

        /// <summary>
        ///     The error message.
        /// </summary>
        public string message { get; set; }

        /// <summary>
        ///     The data associated with the error.
        /// </summary>
        public Data data { get; set; }

        /// <summary>
        ///     Converts the error to readable text.
        /// </summary>
        /// <returns>A string containing information about the error.</returns>
        public override string ToString()
        {
            // Example: message "Invalid param." with code "rest_invalid_param" gives "Invalid
            // param. (Error Code: rest_invalid_param)".
            var result = string.Format("{0} (Error Code: {1})", message, code);
            if (data != null && data.parameters != null)
            {
                // Each parameter goes on its own indented line after the main message.
                foreach (var parameter in data.parameters)
                {
                    result += string.Format("\n  {0}: {1}", parameter.Key, parameter.Value);
                }
            }

            return result;
        }
    }
}
