using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Net;
using System.Net.Sockets;

namespace Quaberia.Internet.Email.Validation
{
    /// <summary>
    /// Numeric values are part of the public contract. Negative means the syntax check failed, and
    /// 0 and 1 are the definite answers.
    /// </summary>
    public enum EmailValidationResponse
    {
        INCORRECT_SYNTAX = -1,
        INVALID = 0,
        VALID = 1,
        UNABLE_TO_DETERMINE = 2,
        UNKNOWN_ERROR = 3
    }

    /// <summary>
    /// Public class providing a method to validate email addresses
    /// This class requires an internet connection to access the DNS and SMTP
    /// servers
    /// </summary>
    public class ValidateEmail
    {
        #region public methods

        /// <summary>
        /// Retrieves the user from the email address(email)
        /// </summary>
        /// <param name="email">The email address</param>
        /// <returns>A string representing the user of the email address</returns>
        public static string GetUserFromEmail(string email)
        {
            string retVal = null;

            // Throws NullReferenceException when email is null. Returns null when there is no '@'.
            if (!email.Contains("@"))
                return retVal;

            var pos = email.IndexOf('@');

            // Splits at the first '@'. For "a@b@c" the user part is "a".
            retVal = email.Substring(0, pos);

            return retVal;
        }

        /// <summary>
        /// Retrieves the domain from the email address(email)
        /// </summary>
        /// <param name="email">The email address</param>
        /// <returns>A string representign the domain of the email address</returns>
        public static string GetDomainFromEmail(string email)
        {
            string retVal = null;

            if (!email.Contains("@"))
                return retVal;

            // Everything after the first '@' is the domain, so "a@b@c" gives "b@c".
            var pos = email.IndexOf('@') + 1;
            retVal = email.Substring(pos, email.Length - pos);

            return retVal;
        }

        /// <summary>
        /// Validates that address(email) is formatted correctly.
        /// Conforms to RFC 822
        /// http://www.faqs.org/rfcs/rfc822.html
        /// </summary>
        /// <param name="email">The email address</param>
        public static bool ValidEmailFormat(string email)
        {
            var regPtrn = new Regex(@"^(([A-Za-z0-9]+_+)|([A-Za-z0-9]+\-+)|([A-Za-z0-9]+\.+)|([A-Za-z0-9]+\++))*[A-Za-z0-9]+@((\w+\-+)|(\w+\.))*\w{1,63}\.[a-zA-Z]{2,6}$");

            if (regPtrn.IsMatch(email))
                return true;

            return false;
        }

        /// <summary>
        /// Validates that mailTo is an email address that can be sent to.
        /// This method requires an internet connection and connection is made
        /// to both the DNS and SMTP servers for validation
        /// </summary>
        /// <param name="email">The email address we wish to validate</param>
        /// <param name="emailFrom">The email address where the confirmation email has been sent</param>
        /// <returns>An enum with the type EmailValidationResponse</returns>
        public static EmailValidationResponse ValidateEmailAddress(string email, string emailFrom)
        {
            // Maps raw codes to outcomes. Only 550 maps to INVALID. Other refusals such as 450 and
            // 553 fall to the default UNABLE_TO_DETERMINE.
            var retVal = ValidateEmailAddressResponseCode(email, emailFrom);

            switch (retVal)
            {
                case -1:
                    return EmailValidationResponse.INCORRECT_SYNTAX;
                case 250:
                    return EmailValidationResponse.VALID;
                case 550:
                    return EmailValidationResponse.INVALID;
                case 451:
                case 452:
                case 421:
                case 666:
                    return EmailValidationResponse.UNABLE_TO_DETERMINE;
                // -18 is DNS_EXCEPTION. Other DNS codes, such as -17 or 9003, fall to the default
                // case.
                case -18:
                case 777:
                    return EmailValidationResponse.UNKNOWN_ERROR;
                default:
                    return EmailValidationResponse.UNABLE_TO_DETERMINE;
            }
        }

        /// <summary>
        /// Validates that mailTo is an email address that can be sent to.
        /// This method requires an internet connection and connection is made
        /// to both the DNS and SMTP servers for validation
        /// </summary>
        /// <param name="email">The email address we wish to validate</param>
        /// <param name="emailFrom">The email address where the confirmation email has been sent</param>
        /// <returns>An int representing the SMTP server response code</returns>
        public static int ValidateEmailAddressResponseCode(string email, string emailFrom)
        {
            // validate email address format
            if (!ValidEmailFormat(email))
                return -1;

            int retVal = -18;

            var mxRecords = new List<string>();

            // step 1: retrieve MX record(s) from DNS server
            retVal = MxUtilities.GetMXRecords(GetDomainFromEmail(email), ref mxRecords);
            // Any MX lookup result other than DNS_SUCCESS is returned unchanged to the caller.
            if (retVal != (int)DNSResponse.DNS_SUCCESS)
            {
                mxRecords.Clear();
                mxRecords = null;
                return retVal;
            }

            var ipAddress = new List<IPAddress>();

            // step 2: retrieve MX record IP addresses from DNS server
            retVal = MxUtilities.GetMXRecordIp(mxRecords.ToArray(), ref ipAddress);
            // Here success is MX_IP_FOUND (-19), not DNS_SUCCESS, because the two MxUtilities
            // calls use different success codes.
            if (retVal != (int)DNSResponse.MX_IP_FOUND)
            {
                mxRecords.Clear();
                mxRecords = null;
                ipAddress.Clear();
                ipAddress = null;
                return retVal;
            }

            // step 3: validate one of the mx records is likely valid 
            // loop through all IP addresses, only break on valid address
            // or when we get to the end of the recordset
            for (var i = 0; i < ipAddress.Count; i++)
            {
                Socket cliSocket = null;
                // step 3a: make the socket connection for the smtp server
                retVal = SocketUtilities.OpenSocket(ipAddress[i], 25, ref cliSocket);
                if (retVal == (int)SMTPResponse.CONNECT_SUCCESS)
                {
                    // step 3b: initialize a conversation with the smpt server
                    retVal = SocketUtilities.SMTPInitialize(cliSocket, emailFrom);
                    if (retVal == (int)SMTPResponse.GENERIC_SUCCESS)
                    {
                        // step 3c : the MAILFROM command
                        retVal = SocketUtilities.SMTPIntroduce(cliSocket, emailFrom);
                        if (retVal == (int)SMTPResponse.GENERIC_SUCCESS)
                        {
                            // step 4: validate the email address against the mail server
                            retVal = SocketUtilities.SMTPValidateUser(cliSocket, email);

                            // exit the validation loop, we are valid or a system 
                            // exception has occurred
                            if (retVal == (int)SMTPResponse.GENERIC_SUCCESS)
                            {
                                // Only the 250 path closes the socket here. The non-250 paths were
                                // already torn down inside SocketUtilities.
                                SocketUtilities.SMTPSafeDestroy(cliSocket);
                                break;
                            }

                            // if we have a valid-ish address here, break
                            if (retVal == (int)SMTPResponse.MAILBOX_UNAVAILABLE ||
                               retVal == (int)SMTPResponse.UNAVAILABLE ||
                               retVal == (int)SMTPResponse.ACTION_NOT_ALLOWED)
                                break;

                            // otherwise, try the next MX record
                        }
                    }
                }
            }

            mxRecords.Clear();
            mxRecords = null;
            ipAddress.Clear();
            ipAddress = null;

            return retVal;
        }

        #endregion
    }
}
