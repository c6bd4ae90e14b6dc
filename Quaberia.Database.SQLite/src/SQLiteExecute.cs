/*
 * Runs a statement built from Query and the optional parameter input file on the connection opened
 * by the base task, and counts it as one item in and one out.
 */
using System;
using System.ComponentModel;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.Database.SQLite
{
	[Serializable]
	[TaskAttribute(Consts.Task.SQLiteExecute, "Workflow")]
	[HelpLink(Consts.HelpLink.SQLiteExecute)]
	public class SQLiteExecute : BaseSQLiteTask
	{
		[Category("Settings")]
		[DisplayName("Parameter Input File")]
		[Description("")]
		public Quaberia.Core.Objects.QuaberiaObject ParameterInput { get; set; }

		public SQLiteExecute()
			: base()
		{
			Name = Consts.Task.SQLiteExecute;
			ParameterInput = new QuaberiaObject(QuaberiaObjectType.FileValue);
		}

		protected override QuaberiaObject RunSQLiteInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			progress.Update(0);

			QuaberiaObject output = new QuaberiaObject();

			// The statement actually executed is eqn, while the output below carries Query itself.
			string eqn = DatabaseHelper.ProcessParameterFile(Query, ParameterInput);

			DatabaseHelper.ExecuteScalar(SQLiteConnection.DbConnection, eqn, Timeout);

			output.Type = QuaberiaObjectType.StaticValue;
			output.Value = Query;

			LastResult = ResultCode.Success;

			// One statement counts as one input and one output, whatever number of rows it
			// affects.
			InCount = OutCount = 1;

			progress.Complete();

			return output;
		}
	}
}
