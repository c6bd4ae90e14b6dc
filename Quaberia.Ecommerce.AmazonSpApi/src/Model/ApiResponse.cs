using System.Collections.Generic;

namespace Quaberia.Ecommerce.AmazonSpApi.Model
{
    /// <summary>
    /// The body of an operation that answers with a payload and, when it fails, a list of errors.
    /// </summary>
    public class ApiResponse<T>
    {
        public T Payload { get; set; }

        public List<Error> Errors { get; set; }
    }

    /// <summary>
    /// One error the Selling Partner API returned.
    /// </summary>
    public class Error
    {
        public string Code { get; set; }

        public string Message { get; set; }

        public string Details { get; set; }
    }
}
