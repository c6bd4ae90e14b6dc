/*
 * Runs Query on the base task's open connection and returns the helper's scalar result as a static
 * value. Unlike the execute and select tasks, it does no parameter file substitution.
 */
using System;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.Serializers;

namespace Quaberia.Database.SQLite
{
	[Serializable]
	[TaskAttribute(Consts.Task.SQLitelExecuteScalar, "Workflow")]
	[HelpLink(Consts.HelpLink.SQLitelExecuteScalar)]
	public class SQLitelExecuteScalar : BaseSQLiteTask
	{
		public SQLitelExecuteScalar()
			: base()
		{
			Name = Consts.Task.SQLitelExecuteScalar;
		}

		protected override QuaberiaObject RunSQLiteInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			progress.Update(0);

			QuaberiaObject output = new QuaberiaObject(QuaberiaObjectType.StaticValue);

			output.Value = DatabaseHelper.ExecuteScalar(SQLiteConnection.DbConnection, Query, Timeout);

			LastResult = ResultCode.Success;

			// One query counts as one item in and one item out.
			InCount = OutCount = 1;

			progress.Complete();

			return output;
		}
	}
}
