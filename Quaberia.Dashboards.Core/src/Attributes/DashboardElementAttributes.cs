/*
 * Three class-level attributes tag a dashboard element class with the editor type used to
 * configure it, the module it is grouped under and the name shown for it. Each stores one
 * constructor value and exposes it as a property that can also be reassigned.
 */
using System;

namespace Quaberia.Dashboards.Core.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public class DashboardElementEditorAttribute : Attribute
    {
        private Type _editorType;

        public DashboardElementEditorAttribute(Type editorType)
        {
            _editorType = editorType;
        }

        public Type EditorType
        {
            get { return _editorType; }
            set { _editorType = value; }
        }
    }

    /// <summary>
    /// DashboardElementInfo reads this and the name attribute with inherit set to false, so a
    /// subclass does not pick them up from its base class.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class DashboardElementModuleAttribute : Attribute
    {
        private string _module;

        public DashboardElementModuleAttribute(string module)
        {
            _module = module;
        }

        public string Module
        {
            get { return _module; }
            set { _module = value; }
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class DashboardElementNameAttribute : Attribute
    {
        private string _name;

        public DashboardElementNameAttribute(string Name)
        {
            _name = Name;
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
    }
}
