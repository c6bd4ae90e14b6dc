// Stand-in for the Sage 200 SDK (Sage.Common): the record key of the accounts program's store.
using System;

namespace Sage.Common.Data
{
	/// <summary>A record's key: a number unique in its table; Null is no record.</summary>
	public partial class DbKey : IComparable
	{
		public static readonly DbKey Null = new DbKey(0);

		public DbKey(long value) { Value = value; }

		public long Value { get; private set; }

		public bool IsNull => Value == 0;

		public static implicit operator long(DbKey key) => key == null ? 0 : key.Value;
		public static implicit operator DbKey(long value) => new DbKey(value);
		public static implicit operator DbKey(int value) => new DbKey(value);

		public static bool operator ==(DbKey a, DbKey b) => ((object)a == null ? 0 : a.Value) == ((object)b == null ? 0 : b.Value);
		public static bool operator !=(DbKey a, DbKey b) => !(a == b);

		public override bool Equals(object obj) => obj is DbKey k ? k.Value == Value : (obj is long l ? l == Value : (obj is int i && i == Value));
		public override int GetHashCode() => Value.GetHashCode();
		public override string ToString() => Value.ToString();
		public int CompareTo(object obj) => Value.CompareTo(obj is DbKey k ? k.Value : Convert.ToInt64(obj));
	}
}
