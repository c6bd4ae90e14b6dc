namespace Quaberia.SAAS.Brightpearl.Client
{
	using System.Collections.Generic;

	/// <summary>
	/// Search response
	/// </summary>
	public class SearchResponse
	{
		/// <summary>
		/// Gets or sets the results.
		/// </summary>
		/// <value>
		/// The results.
		/// </value>
		public List<List<string>> results { get; set; }

		/// <summary>
		/// Gets or sets the meta data.
		/// </summary>
		/// <value>
		/// The meta data.
		/// </value>
		public MetaData metaData { get; set; }
	}

	/// <summary>
	/// Meta data
	/// </summary>
	public class MetaData
	{
		/// <summary>
		/// Gets or sets the results available.
		/// </summary>
		/// <value>
		/// The results available.
		/// </value>
		public int resultsAvailable { get; set; }

		/// <summary>
		/// Gets or sets the results returned.
		/// </summary>
		/// <value>
		/// The results returned.
		/// </value>
		public int resultsReturned { get; set; }

		/// <summary>
		/// Gets or sets the first result.
		/// </summary>
		/// <value>
		/// The first result.
		/// </value>
		public int firstResult { get; set; }

		/// <summary>
		/// Gets or sets the last result.
		/// </summary>
		/// <value>
		/// The last result.
		/// </value>
		public int lastResult { get; set; }

		/// <summary>
		/// Gets or sets the columns.
		/// </summary>
		/// <value>
		/// The columns.
		/// </value>
		public List<Column> columns { get; set; }
	}

	/// <summary>
	/// Column
	/// </summary>
	public class Column
	{
		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <value>
		/// The name.
		/// </value>
		public string name { get; set; }
		/// <summary>
		/// Gets or sets the sortable.
		/// </summary>
		/// <value>
		/// The sortable.
		/// </value>
		public string sortable { get; set; }
		/// <summary>
		/// Gets or sets the filterable.
		/// </summary>
		/// <value>
		/// The filterable.
		/// </value>
		public string filterable { get; set; }
		/// <summary>
		/// Gets or sets the type of the report data.
		/// </summary>
		/// <value>
		/// The type of the report data.
		/// </value>
		public string reportDataType { get; set; }
		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="Column"/> is required.
		/// </summary>
		/// <value>
		///   <c>true</c> if required; otherwise, <c>false</c>.
		/// </value>
		public bool required { get; set; }
	}
}
