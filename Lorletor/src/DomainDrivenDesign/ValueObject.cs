/*
 * Gives value objects equality, hashing and text built from their readable properties marked with
 * ValueItemAttribute. Equals and the == operator route to EqualityCheck, which converts the other
 * object to this runtime type and compares the getter results of each marked property in pairs.
 * GetHashCode feeds the same getter results to a hash helper and caches the outcome. The property
 * and getter lists are found once by reflection and kept in fields that equality, hashing and
 * ToString share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorletor.Extensions;
using Lorletor.FluentReflection;
using System.Reflection;
using Lorletor.Util;

namespace Lorletor.DomainDrivenDesign
{
    public abstract class ValueObject
    {
        /// <summary>
        /// Static object.Equals returns true when both sides are null, false when only one is, and
        /// otherwise calls the virtual Equals on left.
        /// </summary>
        public static bool operator ==(ValueObject left, ValueObject right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(ValueObject left, ValueObject right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Filled on first use by GetValueItemProperties, then reused for this instance.
        /// </summary>
        private IEnumerable<ExtendedPropertyInfo> _properties;

        private IEnumerable<MethodInfo> _getters;

        private int _hashCode;

        private bool _hashCodeHasBeenCalculated;

        public override bool Equals(object other)
        {
            if (ReferenceEquals(other, null)) return false;
            if (ReferenceEquals(other, this)) return true;

            return EqualityCheck(other);
        }

        protected virtual bool EqualityCheck(object other)
        {
            try
            {
                // If casting the other object to this runtime type throws InvalidCastException,
                // the objects count as not equal.
                other = Convert.ChangeType(other, GetType());
            }
            catch (InvalidCastException)
            {
                return false;
            }

            var ech = new EqualityCheckHelper();

            // Each getter is invoked on both objects and the pair goes to the helper, whose Equal
            // gives the overall result.
            foreach (var getMethodInfo in GetValueItemPropertyGetMethods())
            {
                ech.AddEqualityCheck(
                                     getMethodInfo.Invoke(this, null),
                                     getMethodInfo.Invoke(other, null));
            }
            return ech.Equal;
        }

        public override int GetHashCode()
        {
            // The hash is computed once and cached, so value items changed after the first call
            // keep the old hash.
            if (!_hashCodeHasBeenCalculated)
            {
                _hashCode = GetHashCodeComputation();
                _hashCodeHasBeenCalculated = true;
            }

            return _hashCode;
        }

        protected virtual int GetHashCodeComputation()
        {
            IHashCodeHelper hch = new PrimeMultiplyAdditionHashCodeHelper();

            foreach (var getMethodInfo in GetValueItemPropertyGetMethods())
            {
                hch.AddObjectToHashCode(getMethodInfo.Invoke(this, null));
            }
            return hch.HashCode;
        }

        private IEnumerable<MethodInfo> GetValueItemPropertyGetMethods()
        {
            if (_getters == null)
            {
                // Getters come from the cached property list, so both lists describe the same
                // properties.
                _getters = GetValueItemProperties().FindGetMethods();
            }
            return _getters;
        }

        private IEnumerable<ExtendedPropertyInfo> GetValueItemProperties()
        {
            if (_properties == null)
            {
                _properties =
                    this
                        .FindProperties()
                        .WhichCanBeRead()
                        .DecoratedWith<ValueItemAttribute>();
            }
            return _properties;
        }

        public override string ToString()
        {
            var valueList = new List<string>();
            var valueItemProperties = new List<ExtendedPropertyInfo>(GetValueItemProperties());
            var valueItemGetMethods = new List<MethodInfo>(GetValueItemPropertyGetMethods());

            // Names and getters are paired by index, which relies on both lists sharing order and
            // count; items X=1 and Y=2 give "[X: 1, Y: 2]".
            for (int i = 0; i < valueItemProperties.Count; i++)
            {
                valueList.Add(string.Format("{0}: {1}", valueItemProperties[i].Name, valueItemGetMethods[i].Invoke(this, null)));
            }
            return string.Format("[{0}]", valueList.Join(", "));
        }
    }
}
