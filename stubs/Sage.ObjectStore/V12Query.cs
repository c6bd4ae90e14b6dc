// Stand-in for the Sage 200 SDK (Sage.ObjectStore): the query column and metadata members
// Quaberia.WeltaFen.Sage200V12 uses when it exports records and reads custom fields.
using System;

namespace Sage.ObjectStore
{
	/// <summary>How a query column is aggregated.</summary>
	public enum AggregateFunction { None, Count, Sum, Min, Max, Average }

	public partial class Column
	{
		public Column(string name, AggregateFunction function, bool distinct)
		{
			Name = name;
			Function = function;
			Distinct = distinct;
		}

		public string Name { get; private set; }
		public AggregateFunction Function { get; private set; }
		public bool Distinct { get; private set; }

		/// <summary>A query's columns are kept by name.</summary>
		public static implicit operator string(Column column) => column?.Name;
	}

	/// <summary>Marks a business object property with the column (or child table) it is read from.</summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = true)]
	public partial class MetaDataFieldAttribute : Attribute
	{
		public string ColumnName { get; set; }
		public string FieldPropertyName { get; set; }
	}

	public partial class Field
	{
		/// <summary>The column's name in its table.</summary>
		public string ActualColumnName => Name;
		public string FriendlyName => Name;
	}

	/// <summary>An object described by the columns of its table.</summary>
	public abstract partial class MetaDataObject : IMetaDataObject
	{
		public abstract Fields Fields { get; }
	}
}
