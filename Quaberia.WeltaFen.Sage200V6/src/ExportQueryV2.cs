using System;
using System.ComponentModel;
using System.Data;
using System.Drawing.Design;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using WeltaFen.Sage200V6.Helpers;

namespace WeltaFen.Sage200V6
{
    /// <summary>
    /// Task that runs a query on the Sage 200 company's database and writes the resulting rows as
    /// XML: a Root element holding a Row element per record, its columns as attributes.
    /// </summary>
    [Serializable]
    [Task("Export Query", "Workflow")]
    [AllowedLicensedComponent("Quaberia.Dashboards.Sage200V6.dll")]
    public class ExportQueryV2 : Task, ILicense
    {
        [Category("Connection Settings"), DisplayName("Connection"), Description("The Sage 200 company to connect to.")]
        [Editor(typeof(ConnectionTypeEditor<Sage200Company>), typeof(UITypeEditor))]
        public ConnectionPointer<Sage200Company> ConnectionPointer { get; set; }

        [Category("Query Settings"), DisplayName("Query"), Description("The query to run.")]
        public QuaberiaObject Query { get; set; }

        [Category("Output Settings"), DisplayName("Root"), Description("The name of the root element.")]
        public QuaberiaObject Root { get; set; }

        [Category("Output Settings"), DisplayName("Row"), Description("The name of the element of each record.")]
        public QuaberiaObject Row { get; set; }

        [Category("File Settings"), DisplayName("Output File"), Description("File to export to.")]
        public QuaberiaObject OutputFile { get; set; }

        public ExportQueryV2()
        {
            Name = "Export Query";
            ConnectionPointer = new ConnectionPointer<Sage200Company>();
            Query = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            Root = new QuaberiaObject(QuaberiaObjectType.StaticValue, "Rows");
            Row = new QuaberiaObject(QuaberiaObjectType.StaticValue, "Row");
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "sage_200_export_query.xml");
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            try
            {
                var company = ConnectionPointer.GetConnection(Parent.ConnectionService);
                if (company == null)
                {
                    log.Error("No Sage 200 connection has been selected.");
                    LastResult = ResultCode.Fail;
                }
                else
                {
                    company = PersistentConnectionService.Instance.GetOpenConnection(company.Id) as Sage200Company ?? company;
                    if (!company.Connect(PersistentConnectionService.Instance, log))
                    {
                        LastResult = ResultCode.Fail;
                    }
                    else
                    {
                        log.Debug((string)Query, LogLevelEnum.Task);
                        var table = DatabaseHelper.GetDataTable(company.DbConnection, (string)Query, (string)Root, (string)Row);
                        foreach (DataColumn column in table.Columns)
                        {
                            column.ColumnMapping = MappingType.Attribute;
                        }
                        using (var outputStream = OutputFile.OpenWrite("Output File"))
                        {
                            var exportData = new DataSet((string)Root);
                            exportData.Tables.Add(table);
                            exportData.WriteXml(outputStream);
                        }
                        log.Debug(string.Format("Exported '{0}' records.", table.Rows.Count), LogLevelEnum.Task);
                        OutCount = table.Rows.Count;
                        LastResult = ResultCode.Success;
                    }
                }
            }
            catch (Exception error)
            {
                log.Error(error);
                LastResult = ResultCode.Fail;
            }
            progress.Complete();
            return OutputFile.ToTaskReturnFile();
        }
    }
}
