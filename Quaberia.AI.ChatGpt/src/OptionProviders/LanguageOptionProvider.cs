/*
 * Lists one row per two-letter language code, with its English name and sorted by code, for a
 * language option picker. The connection argument is not used.
 */
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using Quaberia.AI.ChatGpt.Objects;
using Quaberia.Core.Interfaces;

namespace Quaberia.AI.ChatGpt.OptionProviders
{
    public class LanguageOptionProvider : IDynamicOptionProvider<ChatGptConnection>
    {
        public DataTable GetOptions(ChatGptConnection connection)
        {
            DataTable dataTable = new DataTable();
            dataTable.Columns.Add("ISO Code");
            dataTable.Columns.Add("Name");

            // Only neutral cultures with a two-letter code are kept, and Distinct with the
            // comparer keeps the first culture seen for each code, so each code appears once.
            foreach (var c in CultureInfo.GetCultures(CultureTypes.AllCultures)
                .Where(c => c.IsNeutralCulture && c.TwoLetterISOLanguageName.Length == 2)
                .Distinct(new CultureComparerByIsoCode())
                .OrderBy(c => c.TwoLetterISOLanguageName))
            {
                dataTable.Rows.Add(new object[] { c.TwoLetterISOLanguageName, c.EnglishName });
            }

            return dataTable;
        }
    }

    public class CultureComparerByIsoCode : IEqualityComparer<CultureInfo>
    {
        public bool Equals(CultureInfo input1, CultureInfo input2)
        {
            return input1.TwoLetterISOLanguageName == input2.TwoLetterISOLanguageName;
        }

        public int GetHashCode(CultureInfo input)
        {
            // A null code hashes to zero; equal codes give equal hashes, which Distinct needs.
            return input.TwoLetterISOLanguageName?.GetHashCode() ?? 0;
        }
    }
}
