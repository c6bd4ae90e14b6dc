/*
 * A list of import objects that reports whether any item has import errors and hashes its items in
 * order.
 */
using System.Collections.Generic;

namespace Quaberia.ERP.Sage50US.Objects
{
    public class BaseObjectList<T> : List<T> where T : BaseObject
    {
        /// <summary>
        /// Visits every item even after the first hit; an empty list returns false.
        /// </summary>
        public bool HasErrors()
        {
            bool isImportMessages = false;
            foreach (T item in this)
            {
                if (item.HasErrors)
                {
                    isImportMessages = true;
                }
            }
            return isImportMessages;
        }

        public override int GetHashCode()
        {
            // Order matters here: an empty list gives 19, and one item with hash 5 gives 19*31+5 =
            // 594.
            int hash = 19;
            foreach (T item in this)
            {
                hash = hash * 31 + item.GetHashCode();
            }
            return hash;
        }
    }
}
