/*
 * Reads a named field from a DbDataReader as an object, and the typed getters turn that object
 * into text and parse it. A missing field, a DBNull value or text that does not parse gives the
 * type's default (0, false, MinValue) or null for the nullable date, instead of an exception.
 * Parsing uses the current culture, so values go through ToString and back with the same culture.
 */
using System;
using System.Data.Common;
using Quaberia.Core.Objects;

namespace Quaberia.Core.Extensions {
    public static class DbDataReaderExtensions {
        public static object GetObject(this DbDataReader reader, String field) {
            var result = new Object();
            try {
                result = reader[field];
            } catch (IndexOutOfRangeException) {
                if (RunTime.CanLog)
                    RunTime.ActiveWorkflow.Log.Error(String.Format("Field not found: {0}", field));

                result = String.Empty;
            } catch { }

            return result;
        }

        public static string GetString(this DbDataReader reader, String field) {
            // DBNull.ToString gives an empty string, so null columns reach the parsers as "" and
            // fail to parse.
            return reader.GetObject(field).ToString();
        }

        public static int GetInt(this DbDataReader reader, String field) {
            int result;
            // TryParse leaves result at 0 on failure, so a missing field, a null field or text
            // such as "12.5" all read as 0.
            Int32.TryParse(reader.GetString(field), out result);
            return result;
        }

        public static long GetLong(this DbDataReader reader, String field) {
            long result;
            Int64.TryParse(reader.GetString(field), out result);
            return result;
        }

        public static double GetDouble(this DbDataReader reader, String field) {
            double result;
            // Current-culture parsing means a reader double such as 1.5 becomes "1,5" and parses
            // back correctly under a comma-decimal culture, because the same culture is used both
            // ways.
            Double.TryParse(reader.GetString(field), out result);
            return result;
        }

        public static decimal GetDecimal(this DbDataReader reader, String field) {
            decimal result;
            Decimal.TryParse(reader.GetString(field), out result);
            return result;
        }

        public static short GetShort(this DbDataReader reader, String field) {
            short result;
            Int16.TryParse(reader.GetString(field), out result);
            return result;
        }

        public static bool GetBool(this DbDataReader reader, String field) {
            bool result;
            var val = reader.GetObject(field);
            // A bool column is taken as is; any other value goes to Convert.ToBoolean, which also
            // accepts numeric types (non-zero is true).
            if (val is bool) {
                result = (bool) val;
            } else {
                // Convert.ToBoolean throws for text other than true or false, for an empty
                // string from a missing field and for DBNull; those cases return false.
                try {
                    result = Convert.ToBoolean(val);
                } catch {
                    result = false;
                }
            }
            return result;
        }

        public static DateTime? GetNullableDateTime(this DbDataReader reader, String field) {
            DateTime result;
            // A DBNull value, a missing field or unparseable text returns null, which lets callers
            // tell "no date" apart from a real date.
            if (DateTime.TryParse(reader.GetString(field), out result)) {
                return result;
            }
            return null;
        }

        public static DateTime GetDateTime(this DbDataReader reader, String field) {
            DateTime result;
            // On failure result stays at DateTime.MinValue, which callers get back as an ordinary
            // date.
            DateTime.TryParse(reader.GetString(field), out result);
            return result;
        }

        public static sbyte GetSByte(this DbDataReader reader, String field) {
            sbyte result;
            SByte.TryParse(reader.GetString(field), out result);
            return result;
        }

        /// <summary>
        /// Case insensitive search for a field in the DbDataReader
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="field"></param>
        /// <returns>true if the field exists otherwise false</returns>
        public static bool FieldExists(this DbDataReader dr, String field) {
            // This is a name scan with invariant-culture case-insensitive comparison, so "ID"
            // matches a column named "Id". Unlike GetObject, nothing is logged when the field is
            // absent.
            for (int i = 0; i < dr.FieldCount; i++) {
                if (dr.GetName(i).Equals(field, StringComparison.InvariantCultureIgnoreCase))
                    return true;
            }
            return false;
        }
    }
}
