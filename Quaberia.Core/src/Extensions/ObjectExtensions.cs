/*
 * Converts arbitrary objects to typed values. A value that already has the exact target type is
 * unboxed directly; anything else goes through GetString and a current-culture TryParse, and
 * failures give the type's default. Clone makes a deep copy by a BinaryFormatter round trip in
 * memory.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Quaberia.Core.Objects;

namespace Quaberia.Core.Extensions {
    public static class ObjectExtensions {
        /// <summary>
        /// Extension methods can run on a null receiver, and null maps to an empty string, so every
        /// getter here returns a default for null instead of throwing.
        /// </summary>
        public static String GetString(this Object obj) {
            var result = String.Empty;
            if (obj is String) {
                result = (String) obj;
            } else if (obj != null) {
                result = obj.ToString();
            }
            return result;
        }

        public static int GetInt(this Object obj) {
            int result;
            if (obj is int) {
                result = (Int32) obj;
            } else {
                // The type check is exact, so a boxed long 5L takes the text route: "5" gives 5. A
                // double 2.5 gives "2.5", which fails integer parsing and returns 0.
                Int32.TryParse(obj.GetString(), out result);
            }
            return result;
        }

        public static long GetLong(this Object obj) {
            long result;
            if (obj is long) {
                result = (Int64) obj;
            } else {
                Int64.TryParse(obj.GetString(), out result);
            }
            return result;
        }

        public static double GetDouble(this Object obj) {
            double result;
            if (obj is double) {
                result = (double) obj;
            } else {
                Double.TryParse(obj.GetString(), out result);
            }
            return result;
        }

        public static decimal GetDecimal(this Object obj) {
            decimal result;
            if (obj is decimal) {
                result = (decimal) obj;
            } else {
                Decimal.TryParse(obj.GetString(), out result);
            }
            return result;
        }

        public static short GetShort(this Object obj) {
            Int16 result;
            if (obj is short) {
                result = (Int16) obj;
            } else {
                Int16.TryParse(obj.GetString(), out result);
            }
            return result;
        }

        public static bool GetBool(this Object obj) {
            bool result;
            if (obj is bool) {
                result = (bool) obj;
            } else {
                // Boolean.TryParse accepts only "true" or "false" (any case), so values such as 1
                // or "yes" give false.
                Boolean.TryParse(obj.GetString(), out result);
            }
            return result;
        }

        public static DateTime GetDateTime(this Object obj) {
            DateTime result;
            if (obj is DateTime) {
                result = (DateTime) obj;
            } else {
                // Unparseable input leaves DateTime.MinValue.
                DateTime.TryParse(obj.GetString(), out result);
            }
            return result;
        }

        public static sbyte GetSByte(this Object obj) {
            sbyte result;
            if (obj is sbyte) {
                result = (sbyte) obj;
            } else {
                SByte.TryParse(obj.GetString(), out result);
            }
            return result;
        }

        //Create a deep copy of an object (must be tagged as Serializable!)
        public static T Clone<T>(this T source) {
            var type = typeof (T);
            // The check uses the static type T, and it runs before the null test. A null of a
            // non-serializable type still throws, and every object in the graph must also be
            // serializable or Serialize throws.
            if (!type.IsSerializable) {
                throw new ArgumentException("The type must be serializable.", "source"); 
            }

            if (ReferenceEquals(source, null)) {
                return default(T);
            }

            var formatter = new BinaryFormatter();
            using (var stream = new MemoryStream()) {
                formatter.Serialize(stream, source);
                // The stream must be rewound after writing. Otherwise Deserialize would start
                // reading at the end of the data.
                stream.Seek(0, SeekOrigin.Begin);
                return (T) formatter.Deserialize(stream);
            }
        }
    }
}
