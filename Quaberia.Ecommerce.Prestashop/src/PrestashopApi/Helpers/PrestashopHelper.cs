using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Factories;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects;
using Quaberia.Ecommerce.Prestashop.Settings;

namespace Quaberia.Ecommerce.Prestashop.PrestashopApi.Helpers
{
    /// <summary>
    /// Field merging, language lists and filters shared by the factories and tasks. Language 1 is
    /// taken as English.
    /// </summary>
    public static class PrestashopHelper
    {
        private const long EnglishLanguage = 1;

        /// <summary>
        /// Keeps the shop's value unless the record gives one (a non-empty text or list).
        /// </summary>
        public static object UpdateField(object presta, object record)
        {
            if (record == null)
                return presta;
            if (record is string text && text.Length == 0)
                return presta;
            if (record is ICollection list && list.Count == 0)
                return presta;
            return record;
        }

        /// <summary>
        /// An id of 0 or less is sent as no id.
        /// </summary>
        public static long? UpdateIdField(long? id)
        {
            return id > 0 ? id : null;
        }

        public static string GetEnglishValueFromLanguages(List<Language> languages)
        {
            if (languages == null || languages.Count == 0)
                return null;
            return (languages.FirstOrDefault(l => l.id == EnglishLanguage) ?? languages[0]).Value;
        }

        public static List<Language> SetLanguageFromEnglishValue(string english, List<Language> languages)
        {
            languages = languages ?? new List<Language>();
            if (string.IsNullOrEmpty(english))
                return languages;
            var language = languages.FirstOrDefault(l => l.id == EnglishLanguage);
            if (language == null)
                languages.Add(new Language(EnglishLanguage, english));
            else
                language.Value = english;
            return languages;
        }

        /// <summary>
        /// The record's languages replace the shop's of the same id, then the English value is
        /// set.
        /// </summary>
        public static List<Language> UpdateLanguages(List<Language> presta, List<Language> record, string english)
        {
            var result = presta ?? new List<Language>();
            foreach (var language in record ?? new List<Language>())
            {
                var existing = result.FirstOrDefault(l => l.id == language.id);
                if (existing == null)
                    result.Add(new Language(language.id, language.Value));
                else if (!string.IsNullOrEmpty(language.Value))
                    existing.Value = language.Value;
            }
            return SetLanguageFromEnglishValue(english, result);
        }

        /// <summary>
        /// Lower-case letters and digits joined by single hyphens, e.g. "Blue Mug 2" gives
        /// "blue-mug-2".
        /// </summary>
        public static string GetLinkRewrite(string name)
        {
            var builder = new StringBuilder();
            foreach (var c in (name ?? string.Empty).ToLowerInvariant())
            {
                if (char.IsLetterOrDigit(c))
                    builder.Append(c);
                else if (builder.Length > 0 && builder[builder.Length - 1] != '-')
                    builder.Append('-');
            }
            return builder.ToString().Trim('-');
        }

        public static List<Address> GetAddressesForCustomer(AddressFactory factory, long? customerId)
        {
            return factory.GetByFilter(new Dictionary<string, string> { { "id_customer", customerId.ToString() } }, false);
        }

        public static void QuaberiaVariablesToPrestasharpFilter(Dictionary<string, string> filter, List<Filter> filters)
        {
            if (filters == null)
                return;
            foreach (var variable in filters)
            {
                if (!string.IsNullOrEmpty(variable.Key))
                    filter[variable.Key] = variable.Value?.Value?.ToString() ?? string.Empty;
            }
        }
    }
}
