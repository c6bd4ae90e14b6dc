// Stands in for the Sage 50 (UK) report engine (Sage.Reporting.Engine.dll, namespace
// Sage.Reporting.Engine.Integration). A report file here is XML naming the table, the columns and the
// criteria of a report:
//   <Report Title="Customers" Table="SALES_LEDGER" Columns="ACCOUNT_REF,NAME,BALANCE">
//     <Criterion Name="AccountRef" Column="ACCOUNT_REF" />
//   </Report>
// Run reads the rows through the company's ODBC data source (the DSN, UID, PWD and DIR attributes, as
// the real engine does), keeps those matching the criteria and writes them as PDF, CSV, HTML, TXT or XML.
// A Sage 200 report names no data source: it reads the company active in the Sage 200 session (the
// Sage.ObjectStore stand-in's current store) through the SQL Server ODBC driver, as the accounts program does.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace Sage.Reporting.Engine.Integration
{
    public enum ExportType
    {
        XML = 0,
        PDF60 = 1,
        HTML = 2,
        XLS = 4,
        TXT = 5,
        CSV = 7,
        XLSX = 14,
        PrintPdf5 = 20,
        File = 21
    }

    /// <summary>The output types of a Sage 200 report, numbered as the ExportType they are written as.</summary>
    public enum ReportExportTypeEnum
    {
        XML = 0,
        PDF = 1,
        HTML = 2,
        TXT = 5,
        CSV = 7
    }

    [Flags]
    public enum ExportFlags
    {
        None = 0,
        Header = 1,
        Print = 2,
        BackgroundMode = 4
    }

    public static class ServiceIdentifiers
    {
        public static readonly Guid Export = new Guid("5b0d1f4e-3c1a-4f57-9d55-6a1f3e2b7c01");
    }

    public interface IReportingEngineHost
    {
        IReportingEngineSite Site { get; set; }
        object GetService(Guid identifier);
    }

    public interface IReportingEngineSite
    {
        object GetService(Guid identifier);
    }

    public interface IReportingEngine
    {
        IReportingEngineSite CreateInstance(IReportingEngineHost host);
    }

    public class ReportingEngine : IReportingEngine
    {
        public IReportingEngineSite CreateInstance(IReportingEngineHost host)
        {
            var site = new Site();
            host.Site = site;
            return site;
        }

        private class Site : IReportingEngineSite
        {
            public object GetService(Guid identifier)
            {
                return identifier == ServiceIdentifiers.Export ? new ExportService() : null;
            }
        }
    }

    public class CriteriaCollection
    {
        internal Dictionary<string, string[]> Values { get; } = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);

        public void Add(string name, string value)
        {
            Values[name] = new[] { value };
        }

        public void Add(string name, string[] values)
        {
            Values[name] = values;
        }
    }

    public interface IExportService
    {
        CriteriaCollection Criteria { get; }
        void SetAttribute(string name, string value);
        void Load(string file);
        void Run(ExportType type, string file, ExportFlags flags);
        void Run(ReportExportTypeEnum type, string file, ExportFlags flags);
    }

    internal class ExportService : IExportService
    {
        private readonly Dictionary<string, string> _attributes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private XElement _report;

        public CriteriaCollection Criteria { get; } = new CriteriaCollection();

        public void SetAttribute(string name, string value)
        {
            _attributes[name] = value;
        }

        public void Load(string file)
        {
            _report = XElement.Load(file);
        }

        public void Run(ReportExportTypeEnum type, string file, ExportFlags flags)
        {
            Run((ExportType)type, file, flags);
        }

        public void Run(ExportType type, string file, ExportFlags flags)
        {
            if (_report == null)
            {
                throw new InvalidOperationException("No report has been loaded.");
            }
            if ((flags & ExportFlags.Print) != 0 || type == ExportType.PrintPdf5)
            {
                throw new NotSupportedException("There is no printer to print the report to.");
            }
            DataTable table = Query();
            var columns = table.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToList();
            var rows = table.Rows.Cast<DataRow>().Select(r => columns.Select(c => Convert.ToString(r[c]).Trim()).ToList()).ToList();
            bool header = (flags & ExportFlags.Header) != 0;
            switch (type)
            {
                case ExportType.PDF60:
                    WritePdf(file, columns, rows);
                    break;
                case ExportType.CSV:
                case ExportType.TXT:
                    string separator = type == ExportType.CSV ? "," : "\t";
                    var lines = (header ? new[] { columns } : new List<string>[0]).Concat(rows).Select(r => string.Join(separator, r.Select(v => type == ExportType.CSV && v.Contains(",") ? "\"" + v.Replace("\"", "\"\"") + "\"" : v)));
                    File.WriteAllLines(file, lines);
                    break;
                case ExportType.HTML:
                    var html = new StringBuilder("<html><body><table>");
                    if (header) html.Append("<tr>" + string.Concat(columns.Select(c => "<th>" + System.Net.WebUtility.HtmlEncode(c) + "</th>")) + "</tr>");
                    foreach (var row in rows) html.Append("<tr>" + string.Concat(row.Select(v => "<td>" + System.Net.WebUtility.HtmlEncode(v) + "</td>")) + "</tr>");
                    File.WriteAllText(file, html.Append("</table></body></html>").ToString());
                    break;
                case ExportType.XML:
                    new XElement("Report", new XAttribute("Title", (string)_report.Attribute("Title") ?? string.Empty),
                        rows.Select(r => new XElement("Row", columns.Select((c, i) => new XElement(c, r[i]))))).Save(file);
                    break;
                default:
                    throw new NotSupportedException("The export type " + type + " is not supported.");
            }
        }

        /// <summary>The report's rows from the company's data, filtered by the criteria given for it.</summary>
        private DataTable Query()
        {
            string columns = (string)_report.Attribute("Columns") ?? "*";
            var where = new List<string>();
            var parameters = new List<string>();
            foreach (var criterion in _report.Elements("Criterion"))
            {
                string[] values;
                if (Criteria.Values.TryGetValue((string)criterion.Attribute("Name"), out values) && values.Length > 0)
                {
                    where.Add(string.Format("{0} IN ({1})", (string)criterion.Attribute("Column"), string.Join(",", values.Select(v => "?"))));
                    parameters.AddRange(values);
                }
            }
            string sql = string.Format("SELECT {0} FROM {1}{2}", columns, (string)_report.Attribute("Table"), where.Count > 0 ? " WHERE " + string.Join(" AND ", where) : string.Empty);
            string connectionString = _attributes.ContainsKey("DSN")
                ? string.Format("DSN={0};UID={1};PWD={2};DIR={3}", Attribute("DSN"), Attribute("UID"), Attribute("PWD"), Attribute("DIR"))
                : Sage200ConnectionString();
            using (var connection = new OdbcConnection(connectionString))
            using (var command = new OdbcCommand(sql, connection))
            {
                foreach (string value in parameters)
                {
                    command.Parameters.AddWithValue("?", value);
                }
                connection.Open();
                var table = new DataTable();
                new OdbcDataAdapter(command).Fill(table);
                return table;
            }
        }

        /// <summary>The SQL Server connection to the company active in the Sage 200 session.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string Sage200ConnectionString()
        {
            return "Driver={SQL Server};Data Source=" + global::Sage.ObjectStore.CompanyStore.Active.Folder;
        }

        private string Attribute(string name)
        {
            string value;
            return _attributes.TryGetValue(name, out value) ? value : string.Empty;
        }

        private void WritePdf(string file, List<string> columns, List<List<string>> rows)
        {
            if (PdfSharp.Fonts.GlobalFontSettings.FontResolver == null)
            {
                PdfSharp.Fonts.GlobalFontSettings.FontResolver = new FontResolver();
            }
            using (var document = new PdfDocument())
            {
                var font = new XFont("Arial", 9);
                PdfPage page = null;
                XGraphics graphics = null;
                double y = 0, width = 0;
                foreach (var line in new[] { columns }.Concat(rows))
                {
                    if (page == null || y > page.Height.Point - 40)
                    {
                        graphics?.Dispose();
                        page = document.AddPage();
                        graphics = XGraphics.FromPdfPage(page);
                        width = (page.Width.Point - 80) / Math.Max(1, columns.Count);
                        y = 40;
                        graphics.DrawString((string)_report.Attribute("Title") ?? string.Empty, new XFont("Arial", 12), XBrushes.Black, 40, y);
                        y += 24;
                    }
                    for (int i = 0; i < line.Count; i++)
                    {
                        graphics.DrawString(line[i], font, XBrushes.Black, 40 + i * width, y);
                    }
                    y += 14;
                }
                graphics?.Dispose();
                document.Save(file);
            }
        }
    }
}
