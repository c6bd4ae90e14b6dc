/*
 * Adds extension-method forms of DataRowHelper's typed reads, so callers can write
 * row.GetInt("Id") instead of passing the row in; DataRowHelper does all conversion and
 * missing-field handling. IsEmpty is the one method here with its own logic and checks the row's
 * columns directly.
 */
using System;
using System.Data;
using Quaberia.Core.Helpers;

namespace Quaberia.Core.Extensions {
    public static class DataRowExtensions {
        public static string GetString(this DataRow row, String field) {
            return DataRowHelper.GetString(row, field);
        }

        public static DateTime? GetNullableDateTime(this DataRow row, String field) {
            return DataRowHelper.GetNullableDateTime(row, field);
        }

        public static DateTime GetDateTime(this DataRow row, String field) {
            return DataRowHelper.GetDateTime(row, field);
        }

        public static bool GetBool(this DataRow row, String field) {
            return DataRowHelper.GetBool(row, field);
        }

        public static double GetDouble(this DataRow row, String field) {
            return DataRowHelper.GetDouble(row, field);
        }

        public static decimal GetDecimal(this DataRow row, String field) {
            return DataRowHelper.GetDecimal(row, field);
        }

        public static short GetShort(this DataRow row, String field) {
            return DataRowHelper.GetShort(row, field);
        }

        public static int GetInt(this DataRow row, String field) {
            return DataRowHelper.GetInt(row, field);
        }

        public static long GetLong(this DataRow row, String field) {
            return DataRowHelper.GetLong(row, field);
        }

        public static char GetChar(this DataRow row, String field) {
            return DataRowHelper.GetChar(row, field);
        }

        public static sbyte GetSByte(this DataRow row, String field) {
            return DataRowHelper.GetSByte(row, field);
        }

        public static object GetObject(this DataRow row, String field) {
            return DataRowHelper.GetObject(row, field);
        }

        /// <summary>
        /// A row counts as empty only when every column is DBNull, so a table with zero columns
        /// gives true.
        /// </summary>
        public static bool IsEmpty(this DataRow row) {
            var isEmpty = true;
            for (var i = 0; i < row.Table.Columns.Count; i++) {
                // The loop stops at the first non-null column, so a row [null, 5, null] returns
                // false after checking the second column.
                if (!row.IsNull(i)) {
                    isEmpty = false;
                    break;
                }
            }
            return isEmpty;
        }
    }
}
