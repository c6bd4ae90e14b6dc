/*
 * Finds the first record in a list that matches a predicate and gives back that record, or the
 * default together with an error text.
 */
using System;
using System.Collections.Generic;

namespace Quaberia.SAAS.Quikflw.Objects
{
    public static class ListExtensions
    {
        /// <summary>
        /// Returns the first match, not a filtered list. For example, with no match it returns null
        /// and "Failed lookup ", and with a null list it returns null and an empty message.
        /// </summary>
        public static T Where<T>(this List<T> collection, Func<T, bool> func, out string errorMessage) where T : QuikflwRecord
        {
            errorMessage = string.Empty;

            if (collection != null)
            {
                foreach (var itm in collection)
                {
                    if (func(itm))
                    {
                        return itm;
                    }
                }

                errorMessage = "Failed lookup ";
            }

            return default(T);
        }
    }
}
