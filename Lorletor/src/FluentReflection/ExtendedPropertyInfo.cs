using System;
using System.Collections.Generic;
using System.Reflection;

namespace Lorletor.FluentReflection
{
    // A property together with the instance it was found on.
    public class ExtendedPropertyInfo
    {
        private readonly PropertyInfo _property;

        public ExtendedPropertyInfo(PropertyInfo property, object instance)
        {
            _property = property;
            Instance = instance;
        }

        public object Instance { get; private set; }

        public string Name { get { return _property.Name; } }

        public Type PropertyType { get { return _property.PropertyType; } }

        public bool CanRead { get { return _property.CanRead; } }

        public bool CanWrite { get { return _property.CanWrite; } }

        public ParameterInfo[] GetIndexParameters()
        {
            return _property.GetIndexParameters();
        }

        public MethodInfo GetGetMethod()
        {
            return _property.GetGetMethod();
        }

        public MethodInfo GetSetMethod()
        {
            return _property.GetSetMethod();
        }

        public IEnumerable<Attribute> GetCustomAttributes(Type attributeType)
        {
            return _property.GetCustomAttributes(attributeType);
        }
    }
}
