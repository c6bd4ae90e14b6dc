// Stand-in for System.Data.Entity.Design.PluralizationServices.PluralizationService of the .NET
// Framework, which Mono does not ship: English plurals by suffix rules, with the common irregular
// and uninflected nouns. Only English (and the invariant culture, which is Mono's when no locale is
// set) is served; other cultures throw, as the original does.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

[assembly: AssemblyVersion("4.0.0.0")]

namespace System.Data.Entity.Design.PluralizationServices
{
    public abstract class PluralizationService
    {
        public static PluralizationService CreateService(CultureInfo culture)
        {
            if (culture == null) throw new ArgumentNullException(nameof(culture));
            if (culture.TwoLetterISOLanguageName == "en" || culture.Equals(CultureInfo.InvariantCulture))
                return new EnglishPluralizationService();
            throw new NotImplementedException($"We don't support locale '{culture.DisplayName}' in pluralization services yet.");
        }

        public abstract bool IsPlural(string word);
        public abstract bool IsSingular(string word);
        public abstract string Pluralize(string word);
        public abstract string Singularize(string word);
    }

    /// <summary>
    /// Works on the last word of a phrase ("sales order" becomes "sales orders") and keeps the
    /// case of the letters it keeps ("SalesOrder" becomes "SalesOrders").
    /// </summary>
    internal class EnglishPluralizationService : PluralizationService
    {
        private static readonly Dictionary<string, string> Irregular = new Dictionary<string, string>
        {
            { "person", "people" }, { "child", "children" }, { "man", "men" }, { "woman", "women" },
            { "mouse", "mice" }, { "goose", "geese" }, { "foot", "feet" }, { "tooth", "teeth" },
            { "ox", "oxen" }, { "leaf", "leaves" }, { "life", "lives" }, { "knife", "knives" }, { "wife", "wives" },
            { "half", "halves" }, { "shelf", "shelves" }, { "datum", "data" }, { "index", "indices" }, { "matrix", "matrices" }
        };

        private static readonly HashSet<string> Uninflected = new HashSet<string>
        {
            "sheep", "fish", "deer", "series", "species", "news", "information", "equipment", "money", "rice", "stock", "software", "data"
        };

        public override bool IsPlural(string word)
        {
            var last = LastWord(word).ToLowerInvariant();
            return Uninflected.Contains(last) || Irregular.ContainsValue(last) || (!Irregular.ContainsKey(last) && Singular(last) != last);
        }

        public override bool IsSingular(string word)
        {
            var last = LastWord(word).ToLowerInvariant();
            return Uninflected.Contains(last) || Irregular.ContainsKey(last) || (!Irregular.ContainsValue(last) && Singular(last) == last);
        }

        public override string Pluralize(string word)
        {
            return IsPlural(word) ? word : Replace(word, Plural);
        }

        public override string Singularize(string word)
        {
            return IsSingular(word) ? word : Replace(word, Singular);
        }

        private static string Plural(string w)
        {
            if (Uninflected.Contains(w)) return w;
            if (Irregular.TryGetValue(w, out var irregular)) return irregular;
            if (w.EndsWith("y") && w.Length > 1 && "aeiou".IndexOf(w[w.Length - 2]) < 0) return w.Substring(0, w.Length - 1) + "ies";
            if (w.EndsWith("is")) return w.Substring(0, w.Length - 2) + "es";
            if (w.EndsWith("s") || w.EndsWith("x") || w.EndsWith("z") || w.EndsWith("ch") || w.EndsWith("sh")) return w + "es";
            return w + "s";
        }

        private static string Singular(string w)
        {
            if (Uninflected.Contains(w)) return w;
            var irregular = Irregular.FirstOrDefault(i => i.Value == w);
            if (irregular.Key != null) return irregular.Key;
            if (w.EndsWith("ies") && w.Length > 3) return w.Substring(0, w.Length - 3) + "y";
            if (w.EndsWith("sses") || w.EndsWith("xes") || w.EndsWith("ches") || w.EndsWith("shes")) return w.Substring(0, w.Length - 2);
            if (w.EndsWith("s") && !w.EndsWith("ss") && !w.EndsWith("us") && !w.EndsWith("is")) return w.Substring(0, w.Length - 1);
            return w;
        }

        private static string LastWord(string phrase)
        {
            return phrase.Substring(phrase.LastIndexOf(' ') + 1);
        }

        private static string Replace(string phrase, Func<string, string> change)
        {
            var start = phrase.LastIndexOf(' ') + 1;
            var last = phrase.Substring(start);
            var lower = last.ToLowerInvariant();
            var changed = change(lower);
            var kept = 0;
            while (kept < lower.Length && kept < changed.Length && lower[kept] == changed[kept]) kept++;
            changed = last.Substring(0, kept) + changed.Substring(kept);
            if (last.Length > 0 && char.IsUpper(last[0])) changed = char.ToUpperInvariant(changed[0]) + changed.Substring(1);
            return phrase.Substring(0, start) + changed;
        }
    }
}
