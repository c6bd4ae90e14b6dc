/*
 * Exports JobAdder timesheets for a rolling date window to an XML file. The window runs from
 * ExportSettings.DateFrom to an end date, which is either the parsed DateTo or yesterday; an end
 * date of today is pulled back to yesterday. Placements with timesheets in that period are listed
 * page by page. For each one, the full placement, its timesheets for the period, its company and
 * its candidate are fetched, and the placement data is embedded in each timesheet. Timesheets that
 * still have entries inside the window are serialized under a Timesheets root, and after a
 * successful run DateFrom moves to the day after the window.
 */
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.SAAS.JobAdder.Api;
using Quaberia.SAAS.JobAdder.Client;
using Quaberia.SAAS.JobAdder.Objects;
using Quaberia.SAAS.JobAdder.ApiClient;

namespace Quaberia.SAAS.JobAdder.Tasks
{
    [Task("Export Timesheets", "Workflow")]
    [HelpLinkAttribute("jobadder/export-timesheets.html")]
    public class ExportTimesheets : JobAdderBase
    {
        /// <summary>
        /// Sets a date range to return timesheet records from. Records will be returned without an upper date
        /// limit using this option as it is rolling and so new timesheets will continually be downloaded where
        /// new entries are found.
        /// </summary>
        [Category("Export Settings"),
        DisplayName("Records to Export"),
        TypeConverter(typeof(ExpandableObjectConverter))]
        public ExportSettings ExportSettings { get; set; }

        /// <summary>
        /// The file to save exported records to.
        /// </summary>
        [Category("File Settings"), DisplayName("Output File"),
        Description("The file to save the exported records to.")]
        public QuaberiaObject OutputFile { get; set; }


        /// <summary>
        /// Whether to search for only approved placements only.
        /// </summary>
        [Category("Export Settings"), DisplayName("Approved"),
        Description("Search for approved placements.")]
        public bool ApprovedPlacements { get; set; }

        private string RootName = "Timesheets";

        // Page limit size.
        private int Limit = 100;

        // Offset of the page returned.
        private int Offset;

        public ExportTimesheets()
        {
            Name = "Export Timesheets";
            // Approved defaults to true, so unless the setting is changed the request carries
            // approved=True.
            ApprovedPlacements = true;
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "jobadder_export_timesheets.xml");

            // Export Settings
            var exportSettings = new ExportSettings();
            DateTime _dateFrom = DateTime.Now;
            _dateFrom = _dateFrom.AddDays(-1); // on initial run we want to get YESTERDAY's records
            // The time of day is dropped. DateTo stays empty, so the end of the window is worked
            // out at run time.
            exportSettings.DateFrom = _dateFrom.Date;
            exportSettings.DateTo = null;
            ExportSettings = exportSettings;
        }

        protected override QuaberiaObject RunJobAdderInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            var xmlSettings = new XmlWriterSettings
            {
                Indent = true,
                Encoding = RunTime.DefaultEncoding,
                CloseOutput = true,
                CheckCharacters = false
            };

            using (var outStream = OutputFile.OpenWrite("Output File", false, null, true))
            {
                using (var xmlWriter = XmlWriter.Create(outStream, xmlSettings))
                {
                    xmlWriter.WriteStartElement(RootName);
                    xmlWriter.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
                    xmlWriter.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");

                    // Instantiate the XmlSerialize and Jasonification tools.
                    var timesheetXmlSerializer = new XmlSerializer(typeof(Timesheet));
                    var jsonSerializer = new JobAdderJsonSerializer();



                    // Get Placement Timesheets Client
                    var placementApi = new PlacementsApi(Connection,Timeout) { SaveAPIDataToFile = DebugLoggingEnabled };

                    // Calculate fromDate
                    var fromDate = ExportSettings.DateFrom;
                    // The cast reads DateTo as text so that it can be parsed below. The value is
                    // only used when DateTo has a value.
                    var dateTo = (string)ExportSettings.DateTo;
                    // Only feeds the "next due" date in the info message below. Without a DateTo
                    // it stays 1.
                    var daysDiff = 1;
                    // The end of the window defaults to today's date at midnight. The check a few
                    // lines down turns that into yesterday.
                    DateTime workingDateRequestTimesheetsTo = DateTime.Now.Date;
                    bool proceed = true;
                    // Timesheet/placement searching is done on the period field, as timesheets may be added to placements early or late.
                    this.Offset = 0;
                    
                        
                    if (ExportSettings.DateTo != null && ExportSettings.DateTo.HasValue)
                    {
                        // A DateTo that does not parse stops the run before any request is made.
                        // The file still receives an empty Timesheets root, and DateFrom is left
                        // unchanged.
                        if (!DateTime.TryParse(dateTo, out workingDateRequestTimesheetsTo))
                        {
                            log.Error($"The 'Timesheets To' task setting is not valid. If specifying a value, this must be a valid DateTime format (https://docs.microsoft.com/en-us/dotnet/standard/base-types/custom-date-and-time-format-strings).");
                            proceed = false;
                        }
                        // Whole days between now and the parsed end date. An end date three days
                        // back gives 3, whatever the hour of the run today.
                        daysDiff = (DateTime.Now - workingDateRequestTimesheetsTo.Date).Days;
                    }

                    // An end date of today, whether defaulted or given, becomes yesterday. This
                    // keeps the current day out of the window.
                    if (workingDateRequestTimesheetsTo.Date == DateTime.Now.Date)
                    {
                        workingDateRequestTimesheetsTo = workingDateRequestTimesheetsTo.AddDays(-1);
                    }



                    // Example with the defaults on day D: the window ends at D-1. With DateFrom at
                    // D-1 the run goes ahead and then sets DateFrom to D. A second run on day D
                    // finds D later than D-1, so it logs that it is due on D+1 (D plus a daysDiff
                    // of 1) and requests nothing.
                    if (proceed && fromDate.Date > workingDateRequestTimesheetsTo.Date) 
                    {
                        _log.Info("Quaberia isn't due to retrieve any more records until it is ran on the " 
                        + fromDate.AddDays(daysDiff).Date.ToString("dd-MM-yyyy") + " or if the 'Timesheets From' value is reset to a date in the past.");
                        proceed = false;
                    }

                    if (proceed)
                    {
                        // Set up page query
                        var queryParamsPeriod = new List<Parameter>
                        {
                            new QueryParameter("period", ">" + fromDate.ToString("yyyy-MM-dd"), true),
                            new QueryParameter("period", "<" + workingDateRequestTimesheetsTo.ToString("yyyy-MM-dd"), true)
                        };

                        // Two query sets are built. queryParamsPeriod filters one placement's
                        // timesheets by period. These parameters filter the placement listing by
                        // approval and timesheet.period and also carry the paging values. Each
                        // bound is sent as its own parameter under the same name.
                        var queryParameters = new List<Parameter>
                        {
                            new QueryParameter("approved", ApprovedPlacements.ToString(), true),
                            new QueryParameter("timesheet.period", ">" + fromDate.ToString("yyyy-MM-dd"), true),
                            new QueryParameter("timesheet.period", "<" + workingDateRequestTimesheetsTo.ToString("yyyy-MM-dd"), true),
                            new QueryParameter("limit", Limit.ToString(), true),
                            new QueryParameter("offset", Offset.ToString(), true)
                        };


                        // Declared outside the loop so the while condition can read the Links of
                        // the last page.
                        ApiResponse<Placement> placements = null;
                        do
                        {
                            log.Debug($"Requesting Timesheet Period - {fromDate.ToString("yyyy-MM-dd")} to {workingDateRequestTimesheetsTo.ToString("yyyy-MM-dd")} (Page offset: {Offset}, Page limit: {Limit}).");


                            //Get Placements
                            placements = placementApi.GetPlacements(Timeout, Retries, queryParameters);
                            //Remove the offset query parm to construct new parameter with latest Offset value.
                            queryParameters.RemoveAll(p => p.Name.Equals("offset"));
                            // Offset is advanced right after each request, before that page is
                            // processed. With Limit at 100, the requests use offsets 0, 100, 200
                            // and so on. The old offset parameter is removed first, so only one is
                            // sent.
                            queryParameters.Add(new QueryParameter("offset", (Offset += Limit).ToString(), true));

                            // A failed page request ends paging. Timesheets already written stay
                            // in the file.
                            if (placements == null) { break; }

                            // Run thought the Placements Timesheets
                            foreach (var placementds in placements?.Items)
                            {


                                // Get Fresh Placement Data
                                var placement = placementApi.GetPlacementById(placementds.PlacementId, Timeout, Retries);

                                // The listing supplies only placement IDs, and the fresh placement
                                // supplies the company and candidate IDs. A placement that cannot
                                // be fetched is logged and skipped, and paging continues.
                                if (placement != null)
                                {
                                    // Get Timesheets for Placement Id
                                    var placementsTimesheets = placementApi.GetTimesheetByPlacementId($"{placementds.PlacementId}", Timeout, Retries, queryParamsPeriod);
                                    // Company and candidate are fetched in full and later replace
                                    // the references inside the placement, so the XML carries
                                    // their complete records.
                                    var company = placementApi.GetCompanyById(placement.Company.CompanyId, Timeout, Retries);

                                    var candidate = placementApi.GetCandidateById(placement.Candidate.CandidateId, Timeout, Retries);

                                    // Skip if no timesheets.
                                    if (placementsTimesheets?.Items.Count > 0)
                                    {
                                        // Entries dated after the window end are dropped, and the
                                        // end is a midnight value. With the end at D-1, an entry
                                        // dated D is removed. A timesheet is written only if some
                                        // entry is left after this filtering.
                                        foreach (var timesheetRecord in placementsTimesheets.Items)
                                        {
                                            // filter timesheets down to just get to the latest value
                                            timesheetRecord.Entries.RemoveAll(x => x.Date > workingDateRequestTimesheetsTo);
                                            // Embed Placement Data
                                            timesheetRecord.Placement = placement;
                                            // Every timesheet of this placement points at the same
                                            // placement object, which receives the same company
                                            // and candidate each time.
                                            timesheetRecord.Placement.Company = company;
                                            timesheetRecord.Placement.Candidate = candidate;

                                            // Only write workflow when there are some contents to serialize.
                                            if (timesheetRecord.Entries.Count > 0)
                                            {
                                            timesheetXmlSerializer.Serialize(xmlWriter, timesheetRecord);
                                            // Here InCount counts the timesheets written. The
                                            // placement export, by contrast, takes the API's
                                            // total.
                                            InCount = InCount + 1;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    log.Error($"Placement Detail request to Job Adder failed for placement with ID : {placementds.PlacementId}");
                                }
                            }


                            if (placements == null) { break; }
                        }
                        while (true && placements.Links?.Next != null);

                    }
                    // Closes the root element on every path, including when proceed was false and
                    // nothing was requested.
                    xmlWriter.WriteEndDocument();
                    
                    if (InCount > 0)
                    {
                        LastResult = ResultCode.Success;
                    }
                    else
                    {
                        LastResult = ResultCode.NoRecordsProcessed;
                    }
                    
                    // Update the settings
                    if (proceed && LastResult.Success())
                    {
                        // The next window starts on the day after this one ended, so a window
                        // ending at D-1 sets DateFrom to D. This happens only when proceed held
                        // and LastResult reports success.
                        ExportSettings.DateFrom = workingDateRequestTimesheetsTo.AddDays(1).Date;
                        if (ExportSettings.DateTo != null && !ExportSettings.DateTo.UseRazorEngine)
                        {
                            // A DateTo without UseRazorEngine set is emptied after use. One with
                            // UseRazorEngine set is kept for the next run.
                            ExportSettings.DateTo = string.Empty;
                        }
                    }
                    
                }
            }
            progress.Complete();
            return OutputFile.ToTaskReturnFile();
        }

    }
}
