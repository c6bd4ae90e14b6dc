/*
 * A list of import objects that can report whether any item has errors and can hash its items in
 * order.
 */
using System.Collections.Generic;

namespace Quaberia.ERP.Sage50USV2023_0.Objects
{
    public class BaseObjectList<T> : List<T> where T : BaseObject
    {
        /// <summary>
        /// Checks all items and does not stop early; an empty list gives false.
        /// </summary>
        public bool HasErrors()
        {
            bool hasErrors = false;

            foreach(var o in this)
            {
                if (o.HasErrors)
                {
                    hasErrors = true;
                }
            }

            return hasErrors;
        }

        public override int GetHashCode()
        {
            // Seeds with 19 and multiplies by 31 before adding each item, so order matters: one
            // item hashing 5 gives 19*31+5 = 594, and an empty list gives 19.
            int hashCode = 19;
            foreach(var t in this)
            {
                hashCode = (hashCode * 31) + t.GetHashCode();
            }
            return hashCode;
        }
    }
}
