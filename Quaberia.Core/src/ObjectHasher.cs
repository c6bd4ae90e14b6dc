/*
 * Produces an int hash of an object graph by flattening it to a string and hashing that string.
 * Collections add their elements in enumeration order, and value types and strings add their
 * ToString text. Other objects add the strings of their public instance properties, recursively.
 * Each object gets a Guid through a weak table, and a per-hash list of those Guids stops one
 * object's properties being walked twice within a hash.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;

namespace Quaberia.Core
{
	public class ObjectHasher
	{
		public ObjectHasher()
		{
			_ids = new ConditionalWeakTable<object, RefId>();
			_canBeHashedCache = new Dictionary<string, bool>();
			_processedObjects = new List<Guid>();
		}

		~ObjectHasher()
		{
			_processedObjects.Clear();
			_processedObjects = null;

			_canBeHashedCache.Clear();
			_canBeHashedCache = null;
		}

		public int GetHashCode(object value)
		{
			// Each hash starts afresh, so an object hashed before is hashed again in full.
			_processedObjects.Clear();
			return GetHashCodeString(value).GetHashCode();
		}

		protected string GetHashCodeString(object value)
		{
			StringBuilder sb = new StringBuilder();

			if (value != null)
			{
				Type valueType = value.GetType();

				// Checked before CanBeHashed, so a collection adds only its contents. An empty
				// collection adds nothing.
				if (value is ICollection)
				{
					IEnumerator enumerator = ((ICollection)value).GetEnumerator();
					while (enumerator.MoveNext())
						sb.Append(GetHashCodeString(enumerator.Current));
				}
				else if (CanBeHashed(valueType)) // value type
				{
					// For example, property values 1 and 23 add "1" and then "23", giving "123".
					sb.Append(value.ToString());
				}
				else if (!AlreadyHashed(value)) //not value type and not already hashed
				{
					foreach (PropertyInfo property in valueType.GetProperties(BindingFlags.FlattenHierarchy | BindingFlags.Instance | BindingFlags.Public))
					{
						try
						{
							object propertyValue = property.GetValue(value, null);
							sb.Append(GetHashCodeString(propertyValue));
						}
						catch { }
					}
				}
			}
			return sb.ToString();
		}

		protected bool CanBeHashed(Type valueType)
		{
			bool canBeHashed = false;

			string valueTypeFullName = valueType.FullName;

			if (_canBeHashedCache.ContainsKey(valueTypeFullName))
			{
				canBeHashed = _canBeHashedCache[valueTypeFullName];
			}
			else
			{
				// Cached by full type name, so the reflection check runs once per type for each
				// hasher.
				canBeHashed = valueType.IsValueType || valueType == typeof(string);
				_canBeHashedCache.Add(valueTypeFullName, canBeHashed);
			}
			return canBeHashed;
		}

		#region Private
		private Dictionary<string, bool> _canBeHashedCache;

		private List<Guid> _processedObjects;

		private readonly ConditionalWeakTable<object, RefId> _ids = new ConditionalWeakTable<object, RefId>();

		private Guid GetRefId(object obj)
		{
			if (obj == null) return Guid.Empty;
			// GetOrCreateValue holds one RefId per live object without keeping the object alive,
			// so one instance keeps the same Guid.
			return _ids.GetOrCreateValue(obj).Id;
		}

		private bool AlreadyHashed(object obj)
		{
			Guid objId = GetRefId(obj);

			// A linear scan of a list, so each lookup costs time proportional to the number of
			// objects hashed so far in this hash.
			if (_processedObjects.Contains(objId))
			{
				return true;
			}
			else
			{
				_processedObjects.Add(objId);
				return false;
			}
		}

		private class RefId
		{
			public Guid Id { get; } = Guid.NewGuid();
		}

		#endregion
	}
}
