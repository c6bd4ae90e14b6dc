/*
 * Reads customer records from the NAV Customers web service page and writes them to an XML output
 * file. RunInternal calls Connect, builds a SOAP client for the page URL of Resource with the base
 * class's binding and credentials, and assembles up to two filters. The first filter keeps records
 * modified since the last run unless ExportAll is set; the second is an optional field and value.
 * It reads the matching records in one ReadMultiple call and serializes the list to OutputFile.
 * The outcome goes into LastResult, and the client is closed in a finally block once it exists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Microsoft.Nav.ServiceReferenceRef;

namespace Quaberia.Microsoft.Nav
{
    [Serializable]
    [TaskAttribute("Export Customers", "Workflow")]
    public class ExportCustomers : NavBase
    {
        #region Parameters

        //General

        [Category("File Settings")]
        [DisplayName("Output File")]
        [Description("Where you want to export the data to.")]
        public QuaberiaObject OutputFile { get; set; }

        /// <summary>
        /// When false, a Last_Date_Modified filter built from LastRan is added; when true, no date
        /// filter is sent.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Export All")]
        [Description("Set to true to always export all records, false for modified record.")]
        public bool ExportAll { get; set; }

        /// <summary>
        /// Only used when FilterValue converts to a non-empty string.
        /// </summary>
        [Category("Filter Settings")]
        [DisplayName("Filter Field")]
        [Description("The field you want to filter on.")]
        public Customers_Fields FilterField { get; set; }

        [Category("Filter Settings")]
        [DisplayName("Filter Value")]
        [Description("The value to filter on.")]
        public QuaberiaObject FilterValue { get; set; }
        #endregion

        #region Constructors

        /// <summary>
        /// Resource names the web service page whose URL Company.GetPageUrl resolves.
        /// </summary>
        public ExportCustomers()
        {
            Name = "Export Customers";
            Resource = "Customers";
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "nav_customers_export.xml");
            ExportAll = false;
            FilterValue = new QuaberiaObject(QuaberiaObjectType.StaticValue);
        }

        #endregion

        /// <summary>
        /// Progress goes to 0, to 50 after the read and to 100 after the file is written, and
        /// Complete is reached after success, failure or no connection.
        /// </summary>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            //Start at 0
            progress.Update(0);

            //Create the output object
            QuaberiaObject returnObject = new QuaberiaObject(QuaberiaObjectType.FileValue);

            //Create a customers client
            Customers_PortClient client = null;

            //Authenticate
            if (Connect())
            {
                // Any exception from creating the client, reading or serializing is logged and
                // marks the run as failed. It is not rethrown.
                try
                {
                    //Instantiate the client
                    client = new Customers_PortClient(GetBinding(), new System.ServiceModel.EndpointAddress(Company.GetPageUrl(Resource)));

                    //Set the creds
                    SetCredentials(client.ClientCredentials);

                    //Read the multiple
                    List<Customers_Filter> filters = new List<Customers_Filter>();
                    //Add the required
                    if (!ExportAll)
                    {
                        // Criteria is the date of LastRan prefixed by the greater-than-or-equal operator,
                        // e.g. ">=03/15/24"; time of day is dropped, so records changed at any time on
                        // the same day are read again.
                        filters.Add(
                            new Customers_Filter
                            {
                                Field = Customers_Fields.Last_Date_Modified,
                                Criteria = LastRan.ToString(">=MM/dd/yy", System.Globalization.CultureInfo.InvariantCulture)
                            });
                    }
                    //Optinally a filter
                    string fv = FilterValue;
                    // A null or empty value adds no filter. For example, FilterField No with value
                    // C1000 adds No = C1000, sent in the same array as any date filter.
                    if (!string.IsNullOrEmpty(fv))
                    {
                        filters.Add(
                            new Customers_Filter
                            {
                                Field = FilterField,
                                Criteria = fv
                            });
                    }

                    // With no bookmark and a set size of 0, the service returns every matching
                    // record in one call. With ExportAll true and no filter value, the array is
                    // empty and all customers are read.
                    List<Customers> customers = new List<Customers>(client.ReadMultiple(filters.ToArray(), null, 0));

                    progress.Update(50);

                    //Serialize
                    SerializeHelper.Serialize(OutputFile, customers);

                    //Complete
                    progress.Update(100);

                    //Clear memory
                    customers = null;
                    filters = null;

                    //Set success
                    LastResult = Quaberia.Core.Objects.ResultCode.Success;
                }
                catch (Exception ex)
                {
                    log.Error(ex);
                    LastResult = Quaberia.Core.Objects.ResultCode.Fail;
                }
                finally
                {
                    //Cleanup
                    if (client != null)
                        client.Close();
                }
            }
            else
            {
                // LastResult is not assigned on this path, so it keeps its earlier value.
                log.Error(Consts.NO_CONNECTION);
            }

            progress.Complete();
            // The returned object only has its type set here.
            return returnObject;
        }
    }
}
