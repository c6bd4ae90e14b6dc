/*
 * Runs Query after filling in values from the optional parameter input file, and writes the
 * resulting rows to OutputFile as XML, with Root and Row passed for naming. Column values become
 * XML attributes unless ExportAsElements is set. A parameter file can also be written from the
 * same rows through ParameterOutputFile and ParameterField. The output file is returned so later
 * tasks can read it.
 */
using System;
using System.Data;
using System.ComponentModel;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.Database.SQLite
{
	[Serializable]
	[TaskAttribute(Consts.Task.SQLiteSelect, "Workflow")]
	[HelpLink(Consts.HelpLink.SQLiteSelect)]
	public class SQLiteSelect : BaseSQLiteTask
	{
		[Category("Output Settings")]
		[DisplayName("Root")]
		[Description("")]
		public QuaberiaObject Root { get; set; }

		[Category("Output Settings")]
		[DisplayName("Row")]
		[Description("")]
		public QuaberiaObject Row { get; set; }

		[Category("Output Settings")]
		[DisplayName("Output File")]
		[Description("File created containing the output of the query.")]
		public QuaberiaObject OutputFile { get; set; }

		[Category("Query Settings")]
		[DisplayName("Parameter Input File")]
		[Description("File containing the parameters that will be replaced in the query.")]
		public Quaberia.Core.Objects.QuaberiaObject ParameterInput { get; set; }

		[Category("Query Settings")]
		[DisplayName("Parameter Output File")]
		[Description("File that will contain the parameters created from the query.")]
		public Quaberia.Core.Objects.QuaberiaObject ParameterOutputFile { get; set; }

		[Category("Query Settings")]
		[DisplayName("Parameter Field")]
		[Description("Parater to use when building the output file.")]
		public Quaberia.Core.Objects.QuaberiaObject ParameterField { get; set; }

		[Category("Output Settings")]
		[DisplayName("Export as Elements")]
		[Description("Export data as XML Elements rather than XML Attributes")]
		public bool ExportAsElements { get; set; }

		public SQLiteSelect()
			: base()
		{
			Name = Consts.Task.SQLiteSelect;
			Root = new QuaberiaObject(QuaberiaObjectType.StaticValue, "Rows");
			Row = new QuaberiaObject(QuaberiaObjectType.StaticValue, "Row");
			OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "sqlite_select_output.xml");
			ParameterInput = new QuaberiaObject(QuaberiaObjectType.FileValue);
			ParameterOutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
			ParameterField = new QuaberiaObject(QuaberiaObjectType.StaticValue);
			ExportAsElements = false;
		}

		protected override QuaberiaObject RunSQLiteInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			progress.Update(0);

			// The file is opened before the query runs and is disposed when the block exits,
			// including when the query throws.
			using (var stream = OutputFile.OpenWrite("Output File", false, null, true))
			{
				progress.Update(1);

				log.Info("Starting query");

				var eqn = DatabaseHelper.ProcessParameterFile(Query, ParameterInput);

				var dt = DatabaseHelper.GetDataTable(SQLiteConnection.DbConnection, eqn, Root, Row, Timeout);

				// InCount is the number of rows returned, and OutCount is set to match once the
				// file has been written.
				InCount = dt.Rows.Count;

				// For example, a row with Id 1 and Name Ann is written as one element carrying
				// Id="1" and Name="Ann" attributes here. When ExportAsElements is true, Id and
				// Name become child elements instead.
				if (!ExportAsElements)
				{
					// Override the mapping default of element having export as XML elements
					foreach (var col in dt.Columns)
					{
						((DataColumn)col).ColumnMapping = MappingType.Attribute;
					}
				}

				// The parameter file is built from the same table before the table is serialized.
				DatabaseHelper.CreateParameterFile(dt, ParameterOutputFile, ParameterField);

				// Adding dt to a DataSet named by Root makes WriteXml use Root as the document
				// element. A DataTable can belong to only one DataSet, so dt must not already be
				// in one.
				DataSet set = new DataSet(Root);
				set.Tables.Add(dt);
				dt.WriteXml(stream);
			}

			LastResult = ResultCode.Success;

			OutCount = InCount;

			progress.Complete();

			// The written file becomes the task's return value, for the next task to use.
			return OutputFile.ToTaskReturnFile();
		}
	}
}
