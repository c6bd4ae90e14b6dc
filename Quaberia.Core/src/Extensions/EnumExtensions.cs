/*
 * Tests, adds and removes flag bits on enum values by unboxing both operands to int. Unboxing only
 * succeeds for int-based enums, so other underlying types make Has and Is return false and make
 * Add and Remove throw ArgumentException.
 */
using System;
using System.Runtime.CompilerServices;

namespace Quaberia.Core.Extensions {
    public static class EnumExtensions {
        public static bool Has<T>(this Enum type, T value) {
            try {
                // The result is true when all bits of value are set. For example, Read|Write (3)
                // with value Write (2) gives 3&2 == 2, so true; a value of 0 is always true.
                return (((int) (object) type & (int) (object) value) == (int) (object) value);
            } catch {
                return false;
            }
        }

        public static bool Is<T>(this Enum type, T value) {
            try {
                return ((int) (object) type == (int) (object) value);
            } catch {
                return false;
            }
        }

        /// <summary>
        /// The result is boxed as int and unboxed to T, which works when T is an int-based enum.
        /// For example, 1 | 4 gives 5 as T.
        /// </summary>
        public static T Add<T>(this Enum type, T value) {
            try {
                return (T) (object) ((int) (object) type | (int) (object) value);
            } catch (Exception ex) {
                throw new ArgumentException(string.Format("Could not append value from enumerated type '{0}'.", typeof(T).Name), ex);
            }
        }

        public static T Remove<T>(this Enum type, T value) {
            try {
                // This clears value's bits: 7 & ~2 gives 5. Removing a bit that is not set leaves
                // the value unchanged.
                return (T) (object) ((int) (object) type & ~(int) (object) value);
            } catch (Exception ex) {
                throw new ArgumentException(string.Format("Could not remove value from enumerated type '{0}'.", typeof(T).Name), ex);
            }
        }        
    }
}
