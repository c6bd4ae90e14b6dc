/*
 * Company and site identifiers held as public fields, not properties.
 */
using Quaberia.ERP.Sage200Online.Interfaces;

namespace Quaberia.ERP.Sage200Online.Objects
{
    public class Site
    {
        public int? company_id;
        public string company_name;
        public string site_id;
        public string site_name;
        public string site_short_name;
        /// <summary>
        /// Returns company_name, or an empty string when it is null, so it never returns null.
        /// </summary>
        public override string ToString()
        {
            if(this.company_name != null) {
                return this.company_name;
            }
            return string.Empty;
        }
    }
}
