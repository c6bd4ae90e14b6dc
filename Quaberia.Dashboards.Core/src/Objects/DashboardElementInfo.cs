/*
 * Describes a dashboard element type for listing, with a module group and display name read from
 * its class attributes.
 */
using System;
using Quaberia.Dashboards.Core.Attributes;

namespace Quaberia.Dashboards.Core.Objects
{
    public class DashboardElementInfo
    {
        public string ModuleName { get; set; }

        public string TypeName { get; set; }

        public Type Type { get; set; }

        public DashboardElementInfo()
        {
        }

        public DashboardElementInfo(Type elementType)
        {
            Type = elementType;

            // Defaults used when the type carries no attribute: the module "Other" and the class
            // name.
            ModuleName = "Other";
            TypeName = elementType.Name;

            try
            {
                // inherit is false, so attributes on a base class are ignored. Any reflection
                // error is swallowed and the default is kept.
                var moduleAttribute = elementType.GetCustomAttributes(typeof(DashboardElementModuleAttribute), inherit: false);
                if (moduleAttribute != null && moduleAttribute.Length > 0)
                {
                    // If the attribute holds a null module, ModuleName becomes null rather than
                    // the default.
                    ModuleName = (moduleAttribute[0] as DashboardElementModuleAttribute).Module;
                }
            }
            catch
            {
            }

            try
            {
                var nameAttribute = elementType.GetCustomAttributes(typeof(DashboardElementNameAttribute), inherit: false);
                if (nameAttribute != null && nameAttribute.Length > 0)
                {
                    TypeName = (nameAttribute[0] as DashboardElementNameAttribute).Name;
                }
            }
            catch
            {
            }
        }
    }
}
