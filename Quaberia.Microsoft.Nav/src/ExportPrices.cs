/*
 * Reads sales price records from the NAV SalesPrices web service page and writes them to an XML
 * output file. RunInternal calls Connect, builds a SOAP client for the page URL with the base
 * class's binding and credentials, and adds a filter only when a filter value is given. It reads
 * the matching records in one ReadMultiple call and serializes them to OutputFile. Unlike the
 * customer and item exports, there is no date filter, so every run reads all prices that pass the
 * optional filter.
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
    [TaskAttribute("Export Prices", "Workflow")]
    public class ExportPrices : NavBase
    {
        #region Parameters

        //General

        [Category("File Settings")]
        [DisplayName("Output File")]
        [Description("Where you want to export the data to.")]
        public QuaberiaObject OutputFile { get; set; }

        /// <summary>
        /// Only used when FilterValue converts to a non-empty string.
        /// </summary>
        [Category("Filter Settings")]
        [DisplayName("Filter Field")]
        [Description("The field you want to filter on.")]
        public SalesPrices_Fields FilterField { get; set; }

        [Category("Filter Settings")]
        [DisplayName("Filter Value")]
        [Description("The value to filter on.")]
        public QuaberiaObject FilterValue { get; set; }
        #endregion

        #region Constructors

        /// <summary>
        /// Resource names the web service page passed to Company.GetPageUrl.
        /// </summary>
        public ExportPrices()
        {
            Name = "Export Prices";
            Resource = "SalesPrices";
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "nav_prices_export.xml");
            FilterValue = new QuaberiaObject(QuaberiaObjectType.StaticValue);
        }

        #endregion

        /// <summary>
        /// Progress goes to 0, to 50 after the read and to 100 after writing, and Complete is
        /// called after success, failure or no connection.
        /// </summary>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            //Start at 0
            progress.Update(0);

            //Create the output object
            QuaberiaObject returnObject = new QuaberiaObject(QuaberiaObjectType.FileValue);

            //Create a sales prices client
            SalesPrices_PortClient client = null;

            //Authenticate
            if (Connect())
            {
                // Exceptions from client creation, the read or serialization are logged and set
                // LastResult to Fail without being rethrown.
                try
                {
                    //Instantiate the client
                    client = new SalesPrices_PortClient(GetBinding(), new System.ServiceModel.EndpointAddress(Company.GetPageUrl(Resource)));

                    //Set the creds
                    SetCredentials(client.ClientCredentials);

                    //Read the multiple
                    List<SalesPrices_Filter> filters = new List<SalesPrices_Filter>();
                    
                    //Optinally a filter
                    string fv = FilterValue;
                    // A null or empty value leaves the filter array empty, which makes the read
                    // return every sales price.
                    if (!string.IsNullOrEmpty(fv))
                    {
                        filters.Add(
                            new SalesPrices_Filter
                            {
                                Field = FilterField,
                                Criteria = fv
                            });
                    }

                    // A null bookmark and a set size of 0 ask the service for all matching records
                    // in a single call.
                    List<SalesPrices> prices = new List<SalesPrices>(client.ReadMultiple(filters.ToArray(), null, 0));

                    progress.Update(50);

                    //Serialize
                    SerializeHelper.Serialize(OutputFile, prices);

                    //Complete
                    progress.Update(100);

                    //Clear memory
                    prices = null;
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
                // LastResult is not assigned here and keeps its previous value.
                log.Error(Consts.NO_CONNECTION);
            }

            progress.Complete();
            // Only the type of the returned object is set.
            return returnObject;
        }
    }
}
