/*
 * Converts a System.Net.Mail address collection into a new list of MimeKit mailbox addresses,
 * keeping each display name and address in collection order.
 */
using MimeKit;
using System.Collections.Generic;
using System.Net.Mail;

namespace Quaberia.Core.Extensions
{
    public static class MailAddressCollectionExtensions
    {
        public static List<MailboxAddress> ToMailboxAddressList(this MailAddressCollection mailAddresses)
        {
            List<MailboxAddress> result = new List<MailboxAddress>();

            foreach (MailAddress mailAddress in mailAddresses)
            {
                result.Add(new MailboxAddress(mailAddress.DisplayName, mailAddress.Address));
            }

            return result;
        }
    }
}
