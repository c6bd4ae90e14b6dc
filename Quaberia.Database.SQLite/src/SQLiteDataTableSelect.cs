/*
 * Runs Query as a select and keeps the rows in the public DataTable field instead of returning
 * them. Subclasses such as the repeater read that field after calling this method.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Xml.Serialization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.Database.SQLite
{
	[Serializable]
	public class SQLiteDataTableSelect : BaseSQLiteTask
	{
		[Browsable(false)]
		[XmlIgnore]
		public System.Data.DataTable DataTable;

		public SQLiteDataTableSelect()
			: base()
		{
			Name = "SQLite Data Table Select";
			Query = new QuaberiaObject(QuaberiaObjectType.StaticValue);
		}

		protected override QuaberiaObject RunSQLiteInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			// A new table is made on every run, so rows from an earlier run never carry over.
			DataTable = new System.Data.DataTable();

			// The cast holds because Open always creates a System.Data.SQLite connection.
			using (System.Data.SQLite.SQLiteDataAdapter adapter = new System.Data.SQLite.SQLiteDataAdapter((string)Query, (System.Data.SQLite.SQLiteConnection)SQLiteConnection.DbConnection))
			{
				adapter.SelectCommand.CommandTimeout = Timeout;
				adapter.Fill(DataTable);
			}

			LastResult = ResultCode.Success;

			return new QuaberiaObject();
		}
	}
}
