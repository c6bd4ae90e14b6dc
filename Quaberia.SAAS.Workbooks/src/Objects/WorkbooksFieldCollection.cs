/*
 * Extends a list of fields so that its items can be found by field name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Quaberia.SAAS.Workbooks.Objects
{
    public class WorkbooksFieldCollection : List<WorkbooksField>
    {
        public bool Contains(string field)
        {
            return this != null && this.Any(f => f.Name == field);
        }

        /// <summary>
        /// Names must match exactly, and the first match wins when names repeat. Reading a missing
        /// name returns null, and assigning to a missing name does nothing rather than adding it.
        /// </summary>
        public WorkbooksField this[string field]
        {
            get
            {
                if (this != null && Contains(field))
                {
                    return this.Where(f => f.Name == field).First();
                }

                return null;
            }

            set
            {
                if (this[field] != null)
                {
                    this[IndexOf(this[field])] = value;
                }
            }
        }
    }
}
