// Stand-in for the Sage 200 SDK (Sage.ObjectStore): the columns of a record, by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Sage.Common.Data;

namespace Sage.ObjectStore
{
	public partial class Field
	{
		private readonly PersistentObject _owner;

		public Field(PersistentObject owner, string name) { _owner = owner; Name = name; }

		public string Name { get; private set; }

		public object Value
		{
			get { return _owner.GetValue(Name); }
			set { _owner.Row[Name] = value; }
		}

		public object DbValue
		{
			get { return Value; }
			set { Value = value; }
		}
	}

	public partial class Fields : IEnumerable<Field>
	{
		private readonly PersistentObject _owner;

		public Fields(PersistentObject owner) { _owner = owner; }

		public Field this[string name] => new Field(_owner, name);

		public IEnumerator<Field> GetEnumerator() => _owner.Row.Keys.ToList().Select(k => (Field)new Builder.Field(_owner, k)).GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}

	public partial class PersistentObject
	{
		public Fields Fields => new Fields(this);
	}
}

namespace Sage.ObjectStore
{
	/// <summary>The key column of a record.</summary>
	public partial class KeyField : Builder.Field
	{
		public KeyField(PersistentObject owner, string name) : base(owner, name) { }

		public new long Value => Owner.KeyValue;
		public new long DbValue => Value;
		public DbKey GetDbKey() => new DbKey(Value);
		public long GetLong() => Value;
		public bool IsNull => Value == 0;

		public static implicit operator DbKey(KeyField key) => key == null ? DbKey.Null : new DbKey(key.Value);
		public override string ToString() => Value.ToString();
	}
}

namespace Sage.ObjectStore.Builder
{
	public partial class Field : Sage.ObjectStore.Field
	{
		public Field(PersistentObject owner, string name) : base(owner, name) { }
		public string ActualColumnName => Name;
		public string FriendlyName => Name;
	}
}
