using System;
using System.Data;

namespace Quaberia.Core.Helpers {
    /// <summary>
    /// Reads typed values from a DataRow field the way DbDataReaderExtensions reads them from a
    /// reader: values are parsed from their text form and give 0 or default when they cannot be.
    /// </summary>
    public static class DataRowHelper {
        /// <summary>
        /// A missing field logs an error when logging is possible and returns an empty string.
        /// </summary>
        public static object GetObject(DataRow row, String field) {
            var result = new Object();
            try {
                result = row[field];
            } catch (ArgumentException) {
                if (RunTime.CanLog)
                    RunTime.ActiveWorkflow.Log.Error(String.Format("Field not found: {0}", field));

                result = String.Empty;
            }

            return result;
        }

        /// <summary>
        /// A DBNull value turns into an empty string.
        /// </summary>
        public static string GetString(DataRow row, String field) {
            return GetObject(row, field).ToString();
        }

        public static DateTime? GetNullableDateTime(DataRow row, String field) {
            DateTime result;
            if (DateTime.TryParse(GetString(row, field), out result)) {
                return result;
            }
            return null;
        }

        public static DateTime GetDateTime(DataRow row, String field) {
            DateTime result;
            DateTime.TryParse(GetString(row, field), out result);
            return result;
        }

        public static bool GetBool(DataRow row, String field) {
            var val = GetObject(row, field);
            // Convert.ToBoolean throws for DBNull, an empty string from a missing field and text
            // other than true or false; those cases return false.
            try {
                return val is bool ? (bool) val : Convert.ToBoolean(val);
            } catch {
                return false;
            }
        }

        public static double GetDouble(DataRow row, String field) {
            double result;
            Double.TryParse(GetString(row, field), out result);
            return result;
        }

        public static decimal GetDecimal(DataRow row, String field) {
            decimal result;
            Decimal.TryParse(GetString(row, field), out result);
            return result;
        }

        public static short GetShort(DataRow row, String field) {
            short result;
            Int16.TryParse(GetString(row, field), out result);
            return result;
        }

        public static int GetInt(DataRow row, String field) {
            int result;
            Int32.TryParse(GetString(row, field), out result);
            return result;
        }

        public static long GetLong(DataRow row, String field) {
            long result;
            Int64.TryParse(GetString(row, field), out result);
            return result;
        }

        public static char GetChar(DataRow row, String field) {
            char result;
            Char.TryParse(GetString(row, field), out result);
            return result;
        }

        public static sbyte GetSByte(DataRow row, String field) {
            sbyte result;
            SByte.TryParse(GetString(row, field), out result);
            return result;
        }
    }
}
