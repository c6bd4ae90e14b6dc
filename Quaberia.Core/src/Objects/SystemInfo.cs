/*
 * Names a system with its type and subcategory. All three start as empty strings rather than null.
 */
using System;

namespace Quaberia.Core.Objects
{
    [Serializable()]
    public class SystemInfo
    {
        public String Name { get; set; }
        public String Type { get; set; }
        public String SubCategory { get; set; }

        public SystemInfo()
        {
            Name = String.Empty;
            Type = String.Empty;
            SubCategory = String.Empty;
        }
    }
}
