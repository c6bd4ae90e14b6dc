/*
 * Captures an exception as a plain serializable record holding a local-time timestamp, the message
 * and the stack trace, following the InnerException chain recursively so that each level becomes a
 * nested ClientException.
 */
using System;

namespace Quaberia.Ecommerce.CloudCommercePro.Objects
{
    public class ClientException
    {
        public DateTime Timestamp { get; set; }
        public string Message { get; set; }
        public string StackTrace { get; set; }
        public ClientException InnerClientException { get; set; }


        public ClientException()
        {
            Timestamp = DateTime.Now;
        }

        public ClientException(Exception ex)
        {
            Timestamp = DateTime.Now;
            Message = ex.Message;
            StackTrace = ex.StackTrace;

            if (ex.InnerException != null)
            {
                InnerClientException = new ClientException(ex.InnerException);
            }
        }


        /// <summary>
        /// The inner element is skipped when it is null or has an empty message; a skipped inner
        /// also drops every deeper level beneath it.
        /// </summary>
        public bool ShouldSerializeInnerClientException()
        {
            return (InnerClientException != null &&
                    !string.IsNullOrEmpty(InnerClientException.Message));
        }

    }


}
