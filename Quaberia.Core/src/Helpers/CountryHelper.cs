/*
 * Converts between country names and codes using a table read from an embedded XML resource. Both
 * public methods return an empty string for null or empty input and otherwise call GetData.
 * GetData reloads the data set on each call and filters the first table with a DataTable select
 * expression. It returns the requested column of the first match, or an empty string when nothing
 * matches.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using Quaberia.Core.Properties;

namespace Quaberia.Core.Helpers
{
    public class CountryHelper
    {
        static DataSet ds;

        private static void LoadData()
        {
            ds = new DataSet();
            ds.ReadXml(new StringReader(Resources.CountryISOCodes));
        }

        private static string GetData(string value, string from, string to)
        {
            LoadData();

            string returnValue = string.Empty;

            // Single quotes are doubled because the value sits inside a quoted filter, so Cote
            // d'Ivoire becomes Cote d''Ivoire.
            value = value.Replace("'", "''");

            if (!string.IsNullOrEmpty(value))
            {
                DataRow[] rows = ds.Tables[0].Select(string.Format("{0} = '{1}'", from, value));

                if (rows.Length > 0)
                {
                    returnValue = (string)rows[0][to];
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Converts a name to a country code
        /// </summary>
        public static string NameToCode(string name)
        {
            string returnValue = string.Empty;

            if (!string.IsNullOrEmpty(name))
            {
                returnValue = GetData(name, "Name", "Code");
            }

            return returnValue;
        }

        /// <summary>
        /// Converts a country code to a country name
        /// </summary>
        public static string CodeToName(string code)
        {
            string returnValue = string.Empty;

            if (!string.IsNullOrEmpty(code))
            {
                returnValue = GetData(code, "Code", "Name");
            }

            return returnValue;
        }
    }
}
