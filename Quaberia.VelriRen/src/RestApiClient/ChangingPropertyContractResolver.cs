/*
 * A Newtonsoft.Json contract resolver that leaves chosen JSON properties out of a contract, keyed
 * by the type that declares them. Callers register type and name pairs through RemoveProperty.
 * CreateProperty checks that map each time the base resolver builds a property. The copy
 * constructor fills new HashSets from another resolver's map, so later changes to one resolver do
 * not change the other.
 */
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Quaberia.VelriRen.RestApiClient
{
	public class ChangingPropertyContractResolver : DefaultContractResolver
	{
		/// <summary>
		/// This maps a declaring type to its removed JSON names. The match uses the exact
		/// DeclaringType, so a property inherited from a base class must be registered under the
		/// base class.
		/// </summary>
		private readonly Dictionary<Type, HashSet<string>> _removeProperties;
		public Dictionary<Type, HashSet<string>> RemoveProperties
		{
			get
			{
				return _removeProperties;
			}
		}

		public ChangingPropertyContractResolver()
		{
			_removeProperties = new Dictionary<Type, HashSet<string>>();
		}

		public ChangingPropertyContractResolver(ChangingPropertyContractResolver changingPropertyContractResolver) : this()
		{
			if (changingPropertyContractResolver != null)
			{
				foreach (KeyValuePair<Type, HashSet<string>> kvp in changingPropertyContractResolver.RemoveProperties)
				{
					this.RemoveProperty(kvp.Key, kvp.Value.ToArray());
				}
			}
		}

		/// <summary>
		/// Repeated calls add to the same set, and the set ignores duplicate names. Names are
		/// compared case-sensitively against JSON property names.
		/// </summary>
		public void RemoveProperty(Type type, params string[] jsonPropertyNames)
		{
			if (!_removeProperties.ContainsKey(type))
			{
				_removeProperties[type] = new HashSet<string>();
			}

			foreach (string prop in jsonPropertyNames)
			{
				_removeProperties[type].Add(prop);
			}
		}

		protected override Newtonsoft.Json.Serialization.JsonProperty CreateProperty(MemberInfo member, Newtonsoft.Json.MemberSerialization memberSerialization)
		{
			Newtonsoft.Json.Serialization.JsonProperty property = base.CreateProperty(member, memberSerialization);

			// PropertyName is the JSON name after attributes and naming rules are applied, not
			// always the CLR member name. A match returns null in place of the property.
			if (this.IsRemoved(property.DeclaringType, property.PropertyName))
			{
				property = null;
			}

			return property;
		}

		private bool IsRemoved(Type type, string jsonPropertyName)
		{
			if (!_removeProperties.ContainsKey(type))
			{
				return false;
			}

			return _removeProperties[type].Contains(jsonPropertyName);
		}
	}
}
