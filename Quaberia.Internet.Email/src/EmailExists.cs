/*
 * Decides a workflow condition by checking one or more email addresses, first for format and then,
 * when enabled, against the destination SMTP server. RunInternal resolves the login and target
 * addresses from the task input and sets ConditionMet for each address in turn. It calls the base
 * condition logic after every address, so the outcome reported comes from the last address
 * processed. Any exception, including a missing login address while SMTP checking is on, is logged
 * and turns LastResult into Fail.
 */
using System;
using System.ComponentModel;
using System.Net.Mail;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Internet.Email.Validation;

namespace Quaberia.Internet.Email
{
    [Serializable]
    [System("Web", "Email")]
    [Task("If Email Exists","Workflow")]
    [HelpLink("email/if-email-exists.html")]
    public class EmailExists : ConditionTask
    {

        #region Properties

        /// <summary>
        /// Only the first resolved address is used, as the identity presented to the remote server;
        /// it is ignored unless CheckSMTPServer is on.
        /// </summary>
        [Category("Email Settings")]
        [DisplayName("Email Address To Contact SMTP Server As")]
        [Description("When the option 'Validate Against SMTP Server' is enabled, you must provide an email address to connect to the target SMTP server.")]
        public QuaberiaObject LoginEmail { get; set; }

        [Category("Email Settings")]
        [DisplayName("Email Address To Validate")]
        [Description("The email address or list of email addresses to check.")]
        public QuaberiaObject Email { get; set; }

        [Category("Email Settings")]
        [DisplayName("Validate Against SMTP Server")]
        [Description("Attempts to contact the destination SMTP server and validate the email address.")]
        public bool CheckSMTPServer { get; set; }

        /// <summary>
        /// Only changes the UNABLE_TO_DETERMINE case: when on, that outcome counts as not met; when
        /// off, it counts as met.
        /// </summary>
        [Category("Email Settings")]
        [DisplayName("Strong Validation")]
        [Description("Sometimes validating against the destination SMTP server is not possible, if Strong Validation is turned on then the outcome of the conditional test will be false in these cases.")]
        public bool StrongValidation { get; set; }

        #endregion

        #region Constructor

        public EmailExists()
            : base()
        {
            Name = "If Email Exists";
            Email = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            LoginEmail = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            CheckSMTPServer = false;
            StrongValidation = false;
        }

        #endregion

        /// <summary>
        /// Returns the stream from the last base.RunInternal call, or an empty object if the
        /// collection is empty or an exception occurs before the first address finishes.
        /// </summary>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            var stream = new QuaberiaObject();
            try
            {
                ResultCode result = ResultCode.Success;

                // Email address we login to SMTP server as
                MailAddressCollection loginEmail = LoginEmail.ToMailAddressCollection(input, log);
                // Checked before any address is processed, because the SMTP path below reads
                // loginEmail[0] and would fail on an empty collection.
                if (CheckSMTPServer && loginEmail.Count == 0) throw new Exception("You must provide a valid 'Email Address To Contact SMTP Server As' on the 'If Email Exists' task");

                MailAddressCollection collection = Email.ToMailAddressCollection(input, log);

                int count = 0, size = collection.Count;
                foreach (var mailAddress in collection)
                {
                    // Stop processing if user has cancelled the task
                    if (progress.Cancelled)
                    {
                        log.Debug("Task cancelled.");
                        result = ResultCode.Cancelled;
                        break;
                    }

                    if (ValidateEmail.ValidEmailFormat(mailAddress.Address))
                    {
                        log.Debug("Email address is in a valid format '" + mailAddress + "'");

                        if (CheckSMTPServer)
                        {
                            EmailValidationResponse status = ValidateEmail.ValidateEmailAddress(mailAddress.Address, loginEmail[0].Address);

                            switch (status)
                            {
                                case EmailValidationResponse.VALID:
                                    log.Debug("Email address exists '" + mailAddress + "'");
                                    ConditionMet = true;
                                    break;
                                case EmailValidationResponse.UNABLE_TO_DETERMINE:
                                    log.Debug("Email address cannot be verified '" + mailAddress + "'");
                                    if (StrongValidation) ConditionMet = false;
                                    else ConditionMet = true;
                                    break;
                                case EmailValidationResponse.INVALID:
                                    log.Debug("Email address is not valid '" + mailAddress + "'");
                                    ConditionMet = false;
                                    break;
                                // A syntax error or an unknown error both mark the condition unmet
                                // and set the result to Fail, which stays set for later addresses
                                // unless cancellation replaces it.
                                case EmailValidationResponse.INCORRECT_SYNTAX:
                                case EmailValidationResponse.UNKNOWN_ERROR:
                                    log.Error("An unknown error occurred while attempting to verify the email address '" + mailAddress + "'");
                                    ConditionMet = false;
                                    result = ResultCode.Fail;
                                    break;
                            }
                        }
                        else
                        {
                            // Without the SMTP check, a well-formed address is enough for the
                            // condition to be met.
                            ConditionMet = true;
                        }
                    }
                    else
                    {
                        log.Debug("Email address is not in a valid format '" + mailAddress + "'");
                        ConditionMet = false;
                    }

                    // Runs the base condition step once per address with the ConditionMet just
                    // set; each call replaces stream, so only the last result is returned.
                    stream = base.RunInternal(progress, log, input);

                    count++;
                    // size is non-zero here because the loop only runs for a non-empty collection;
                    // for example, after the first of three addresses count is 1 and the progress
                    // is 33.
                    int percentComplete = (int)(((double)count / (double)size) * 100);
                    progress.Update(percentComplete);
                    Console.WriteLine(percentComplete);
                }

                // On cancellation the loop breaks, and Cancelled overrides any earlier Fail
                // result.
                LastResult = result;

                progress.Complete();
            }
            catch (Exception e)
            {
                // On failure progress.Complete is not called, and stream keeps whatever it held
                // when the exception was raised.
                log.Error(e);
                LastResult = ResultCode.Fail;
            }

            return stream;
        }
    }
}
