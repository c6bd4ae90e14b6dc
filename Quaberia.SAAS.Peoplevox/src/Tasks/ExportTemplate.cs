/*
 * Downloads every row of any named Peoplevox template, page by page, and writes the result as an
 * XML file. RunPeoplevoxInternal first sets the service client's timeouts and builds one
 * GetRequest from the template name and the search clauses. It then requests successive pages
 * until the pages requested cover the reported total, joining the CSV text of each page into a
 * single buffer. That buffer goes to CsvToXml, which writes OutputFile using the Root, Row and
 * element settings, and the reported total becomes OutCount.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.Progress;
using Quaberia.SAAS.Peoplevox.Converters;
using Quaberia.SAAS.Peoplevox.Enums;
using Quaberia.SAAS.Peoplevox.Objects;
using Quaberia.SAAS.Peoplevox.PVXService;
using Quaberia.Documents.CSV;
using Quaberia.SAAS.Peoplevox.Helpers;
using System.ComponentModel;
namespace Quaberia.SAAS.Peoplevox.Tasks
{
  [Serializable]
  [HelpLink("peoplevox/export-template.html")]
  [Task("Export Template", "Workflow")]
  public class ExportTemplate : PeoplevoxBase
  {
    /// <summary>
    /// The defaults target the Carriers template, with Carriers and Carrier as the XML root and row
    /// names. They also set 100 rows per page, a one-second call delay and a ten-minute timeout,
    /// and the output file defaults to peoplevox_export_template.xml.
    /// </summary>
    public ExportTemplate()
    {
      Name = "Export Template";
      ExportTimeout = 10;
      ApiCallDelay = 1;
      DownloadAsElements = true;
      ItemsPerPage = 100;
      OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, string
        .Format("peoplevox_export_{0}.xml", "template"));
      Root = (QuaberiaObject)"Carriers";
      Row = (QuaberiaObject)"Carrier";
      SearchClauses = new List<SearchClause>();
      TemplateName = (QuaberiaObject)"Carriers";
    }
    [Category("Export Settings")]
    [DisplayName("Timeout (In Minutes)")]
    [Description("Amount of time (in minutes) to allow Quaberia to run an operation")]
    public int ExportTimeout { get; set; }
    [Category("File Settings")]
    [DisplayName("Output File")]
    [Description("The file to save downloaded records to")]
    public QuaberiaObject OutputFile { get; set; }
    [Category("Peoplevox Settings")]
    [DisplayName("API Call Delay")]
    [Description("The number of seconds to wait between sending requests to the Peoplevox API")]
    public int ApiCallDelay { get; set; }
    [Category("Peoplevox Settings")]
    [DisplayName("Items Per Page")]
    [Description("Specify the amount of items to import/export per page.")]
    public int? ItemsPerPage { get; set; }
    [Category("Peoplevox Settings")]
    [DisplayName("Search Clauses")]
    [Description("Optionally apply search clauses to your export")]
    [TypeConverter(typeof (SearchClauseConverter))]
    public List<SearchClause> SearchClauses { get; set; }
    [Category("Peoplevox Settings")]
    [DisplayName("Template")]
    [Description("Enter the name of the template you wish to export from Peoplevox.")]
    public QuaberiaObject TemplateName { get; set; }
    [Category("Xml Settings")]
    [DisplayName("Export As Elements")]
    [Description("Optionally export the report fields as elements rather than attribtues")]
    public bool DownloadAsElements { get; set; }
    [Category("Xml Settings")]
    [DisplayName("Root")]
    [Description("The name of the root element of your output file.")]
    public QuaberiaObject Root { get; set; }
    [Category("Xml Settings")]
    [DisplayName("Row")]
    [Description("The name of each row element in your output file.")]
    public QuaberiaObject Row { get; set; }
    protected override void RunPeoplevoxInternal()
    {
      string outputFileName = (string)OutputFile;
      if (!ItemsPerPage.HasValue)
        throw new Exception(
          "You have not provided a value for filtering items per page.");
      int itemsPerPage = ItemsPerPage.GetValueOrDefault();
      // The same timeout, in minutes, is applied to the operation and to every binding phase, so a
      // timeout of 10 allows up to ten minutes per call.
      TimeSpan timeSpan = TimeSpan.FromMinutes(ExportTimeout);
      PeoplevoxConnection.Client.InnerChannel.OperationTimeout = timeSpan;
      PeoplevoxConnection.Client.Endpoint.Binding.CloseTimeout = timeSpan;
      PeoplevoxConnection.Client.Endpoint.Binding.OpenTimeout = timeSpan;
      PeoplevoxConnection.Client.Endpoint.Binding.ReceiveTimeout = timeSpan;
      PeoplevoxConnection.Client.Endpoint.Binding.SendTimeout = timeSpan;
      GetRequest getRequest = new GetRequest();
      getRequest.ItemsPerPage = itemsPerPage;
      getRequest.TemplateName = Template();
      // The helper receives the connection and the template name here, unlike the sub-class
      // lookups elsewhere. The resulting clause string is logged only when it is non-empty.
      getRequest.SearchClause = PeoplevoxApiHelper
        .ConvertSearchClausesToExportSettingString(SearchClauses, null,
          new DateTime?(), PeoplevoxConnection, getRequest.TemplateName, false);
      if (!string.IsNullOrEmpty(getRequest.SearchClause))
        Log.Debug(getRequest.SearchClause);
      StringBuilder stringBuilder = new StringBuilder();
      int pageNo = 0;
      int rowCount = 0;
      IntegrationResponse integrationResponse = new IntegrationResponse();
      DateTime? lastCallTime = new DateTime?();
      // Each pass requests the next page. The loop continues while itemsPerPage times the pages
      // fetched is below TotalCount: with 250 rows at 100 per page it asks for pages 1, 2 and 3,
      // then stops because 300 covers 250. On cancellation the loop ends early, and the pages
      // already joined still go through the XML conversion below.
      do {
        if (Progress.Cancelled) {
          LastResult = ResultCode.Cancelled;
          break;
        }
        getRequest.PageNo = ++pageNo;
        // lastCallTime is recorded after each call, so the helper can space the next request
        // against it.
        PeoplevoxApiHelper.HandleApiCallDelay(ApiCallDelay, lastCallTime);
        integrationResponse =
          PeoplevoxConnection.Client.GetData(PeoplevoxConnection.Credentials,
            getRequest);
        lastCallTime = new DateTime?(DateTime.Now);
        // A non-zero ResponseId or a missing Detail aborts the whole export with an exception
        // rather than skipping the page.
        if (integrationResponse.ResponseId == 0 && integrationResponse.Detail != null) {
          InCount = integrationResponse.TotalCount;
          // Detail is split into lines. On every page after the first, the first line is dropped,
          // so the combined text carries that leading line only once, from page one.
          List<string> lines = integrationResponse.Detail.Split('\n').ToList();
          if (pageNo > 1)
            lines.RemoveAt(0);
          else
            --rowCount;
          int index = 0;
          // Appends the page's remaining lines in order, each followed by a line break.
          do {
            stringBuilder.AppendLine(lines[index]);
            ++index;
            ++rowCount;
          }
          while (index < lines.Count);
        } else
          throw new Exception(
            "The response from Peoplevox was not valid, please check your Export Settings and run the task again.");
      } while (itemsPerPage * pageNo < integrationResponse.TotalCount);
      // The joined CSV text itself, not a file path, is passed as InputFile. The conversion runs
      // with its own NullProgress, so it reports no progress to this task.
      new CsvToXml() {
        InputFile = (QuaberiaObject)stringBuilder.ToString(),
        OutputFile = OutputFile,
        Root = Root,
        Row = Row,
        ExportAsElements = DownloadAsElements
      }.Run(new NullProgress(), Log, new QuaberiaObject(), new bool?());
      // OutCount comes from TotalCount in the last response, the server's reported total, not from
      // the number of lines written.
      OutCount = integrationResponse == null ? 0 : integrationResponse.TotalCount;
      Log.Debug(
        string.Format("Downloaded {0} records from Peoplevox to {1}",
          OutCount, outputFileName));
    }
    /// <summary>
    /// Returns the user's TemplateName, which RunPeoplevoxInternal puts on the request as its
    /// template.
    /// </summary>
    protected override string Template()
    {
      return (string)TemplateName;
    }
  }
}
