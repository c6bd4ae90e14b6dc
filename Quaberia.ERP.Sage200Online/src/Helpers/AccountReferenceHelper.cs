using System.Linq;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage200Online.Interfaces;
using Quaberia.ERP.Sage200Online.Objects;

namespace Quaberia.ERP.Sage200Online.Helpers
{
    /// <summary>
    /// Finds the account reference for a new trader: the one an earlier run gave the same external
    /// id, else one generated from the settings (letters of the name followed by the first free
    /// number), else none.
    /// </summary>
    public static class AccountReferenceHelper
    {
        public static string GetAccountReference<TTrader, TContact, TAddress, TEmail, TTelephone, TMobile, TFax, TWebsite>(
            TraderLookupHelper<TTrader, TContact, TAddress, TEmail, TTelephone, TMobile, TFax, TWebsite> traderHelper,
            string profile, TTrader record, ReferenceGenerationSettings settings)
            where TTrader : BaseTrader<TContact, TAddress, TEmail, TTelephone, TMobile, TFax, TWebsite>, new()
            where TContact : BaseContact<TEmail, TTelephone, TMobile, TFax, TWebsite>
            where TAddress : BaseAddress
            where TEmail : BaseTraderContactValue, ITraderEmail
            where TTelephone : BaseTraderContactValue, ITraderContactNumber
            where TMobile : BaseTraderContactValue, ITraderContactNumber
            where TFax : BaseTraderContactValue, ITraderContactNumber
            where TWebsite : BaseTraderContactValue, ITraderWebsite
        {
            if (!string.IsNullOrEmpty(record.external_id))
            {
                var reference = Core.RunTime.Truth.GetInternalId(record, record.external_id, profile);
                if (!string.IsNullOrEmpty(reference))
                    return reference;
            }

            if (!settings.AutoGenerateAccountReference)
                return null;

            var contact = record.contacts?.FirstOrDefault();
            string forename = contact?.first_name, surname = contact?.last_name;
            string name;
            switch (settings.AccountReferenceConvention)
            {
                case GenerateAccountReferenceConventionTypeEnum.ForenameSurname:
                    name = forename + surname;
                    break;
                case GenerateAccountReferenceConventionTypeEnum.SurnameForename:
                    name = surname + forename;
                    break;
                default:
                    name = string.IsNullOrWhiteSpace(record.name) ? forename + surname : record.name;
                    break;
            }

            name = new string(settings.Regex.Replace(name ?? string.Empty, "").Where(char.IsLetterOrDigit).ToArray()).ToUpperInvariant();
            if (name.Length == 0)
                return null;

            // A short name leaves its unused letters to the number, e.g. "AB" with 4 + 4 gives AB000001.
            var prefix = name.Substring(0, System.Math.Min(name.Length, settings.AlphabeticLength));
            var digits = settings.NumericLength + settings.AlphabeticLength - prefix.Length;
            var limit = digits > 0 ? int.Parse(new string('9', System.Math.Min(digits, 9))) : 0;
            for (int counter = digits > 0 ? 1 : 0; counter <= limit; counter++)
            {
                var reference = digits > 0 ? prefix + counter.ToString().PadLeft(digits, '0') : prefix;
                reference = reference.Substring(0, System.Math.Min(reference.Length, Consts.AccountReferenceLength));
                if (!traderHelper.GetIdFromReference(reference, false).HasValue)
                    return reference;
            }

            return null;
        }
    }
}
