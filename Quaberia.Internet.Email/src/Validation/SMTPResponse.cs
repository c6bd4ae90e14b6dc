using System;

namespace Quaberia.Internet.Email.Validation
{
    /// <summary>
    /// Enum class containing server responses  
    /// derived from RFC 821
    /// http://www.faqs.org/rfcs/rfc821.html
    /// </summary>
    public enum SMTPResponse
    {
        /// <summary>
        /// System status, or system help reply
        /// </summary>
        SYSTEM_STATUS = 211,
        /// <summary>
        /// Help message
        /// On how to use the server or the meaning of a particular non-standard command.
        /// This reply is useful only to the human user.
        /// </summary>
        HELP_MESSAGE = 214,
        /// <summary>
        /// Server greeting. OpenSocket treats only this code as success.
        /// </summary>
        CONNECT_SUCCESS = 220,
        /// <summary>
        /// Service closing transmission channel
        /// </summary>
        QUIT_SUCCESS = 221,
        /// <summary>
        /// Requested mail action, completed successful
        /// </summary>
        GENERIC_SUCCESS = 250,
        /// <summary>
        /// User is not local, Part successful, will be forwarded
        /// </summary>
        FORWARD_SUCCESS = 251,
        /// <summary>
        /// Cannot verify that the user will accept the message.
        /// Actual delivery will occur later.
        /// </summary>
        CANNOTVRFY_SUCCESS = 252,
        /// <summary>
        /// Success message indicates that you can send more commands
        /// </summary>
        PENDING_SUCCESS = 253,
        /// <summary>
        /// Success response for DATA
        /// </summary>
        DATA_SUCCESS = 354,
        /// <summary>
        /// Octet-offset is the transaction offset, skip this number of octets starting from the beginning.
        /// </summary>
        OCTET_OFFSET = 355,

        /// <summary>
        /// Service not available, closing transmission channel.
        /// </summary>
        DNS_NA = 421,
        /// <summary>
        /// Out of memory, some other fatal error
        /// </summary>
        PWD_NEEDED = 432,
        /// <summary>
        /// Requested mail action not taken: mailbox unavailable.
        /// </summary>
        MAILBOX_UNAVAILABLE = 450,
        /// <summary>
        /// Requested action aborted: error in processing.
        /// </summary>
        ACTION_ABORTED = 451,
        /// <summary>
        /// Requested action not taken: insufficient system storage.
        /// </summary>
        ACTION_UNAVAILABLE = 452,
        /// <summary>
        /// 4xx codes are temporary failures and 5xx codes are permanent ones.
        /// </summary>
        NO_MAIL = 453,
        TEMPORARILY_UNAVAILABLE = 454,
        UNABLE_TO_QUEUE = 458,
        NODE_NOT_ALLOWED = 459,

        /// <summary>
        /// The command was not recognized.
        /// </summary>
        COMMAND_NOT_RECOGNIZED = 500,
        /// <summary>
        /// First port of call syntax error
        /// </summary>
        SYNTAX_ERROR = 501,
        /// <summary>
        /// Command was recognized, but not implemented
        /// </summary>
        COMMAND_NOT_IMPLEMENTED = 502,
        /// <summary>
        /// Requested actions aborted 
        /// </summary>
        BAD_COMMAND_SEQUENCE = 503,
        /// <summary>
        /// Requested actions aborted 
        /// </summary>
        PARAMETER_NOT_IMPLEMENTED = 504,
        /// <summary>
        /// Only 550 and 553 from this group stop the MX loop in ValidateEmail.
        /// </summary>
        NOT_SMTP_MACHINE = 521,
        STARTTLS_REQUIRED = 530,
        AUTHENTICATION_WEAK = 534,
        ENCRYPTION_REQUIRED = 538,
        /// <summary>
        /// Bad Mailbox, Requested action not taken: mailbox unavailable
        /// </summary>
        UNAVAILABLE = 550,
        /// <summary>
        /// Try different forward path, Hmm, our server doesn't like you.
        /// </summary>
        USER_NOT_LOCAL = 551,
        /// <summary>
        /// Bad path, requested mail action aborted: exceeded storage allocation
        /// </summary>
        ABORTED = 552,
        /// <summary>
        /// Bad path or syntax, requested action not taken: mailbox name not allowed
        /// </summary>
        ACTION_NOT_ALLOWED = 553,
        /// <summary>
        /// Too many pathz, requested action not taken: mailbox name not allowed
        /// </summary>
        TRANSACTION_FAILED = 554,

        /// <summary>
        /// Not in the RFC - This is a response we manually return
        /// if we didn't get a response from a MX server before the allowed time period
        /// had passed
        /// </summary>
        MANUAL_TIMEOUT = 666,
        /// <summary>
        /// Unknown exception, we returned this manually if an exception occurred while
        /// trying to return the code the SMTP server sent us.
        /// </summary>
        EXCEPTION = 777,
    }
}
