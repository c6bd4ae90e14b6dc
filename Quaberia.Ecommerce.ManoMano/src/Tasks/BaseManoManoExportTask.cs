using System;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Web;
using System.Xml;
using System.Xml.XPath;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.ManoMano.API;
using Quaberia.Ecommerce.ManoMano.API.Model;
using Quaberia.Ecommerce.ManoMano.API.Model.Offers;

namespace Quaberia.Ecommerce.ManoMano.Tasks
{
    /// <summary>
    /// This task base handles the generic logic involved in exporting data from Mano Mano and is supposed to be
    /// derived from for each model type exposed by the API.
    /// </summary>
    /// <typeparam name="TManoManoModel">The model type that should represent the data, i.e. Order, AuditTrail etc.</typeparam>
    public abstract class BaseManoManoExportTask<TManoManoModel> : BaseManoManoTask<TManoManoModel>
        where TManoManoModel : BaseManoManoModel, new()
    {
        #region Public Properties

        [Category("File Settings")]
        [DisplayName("Input File")]
        [Description("The file containing the records you wish to process.")]
        public QuaberiaObject OutputFile { get; set; }

        #endregion
        #region Constructor

        public BaseManoManoExportTask(string filename)
        {
            // The output name follows the derived task's filename, e.g. "orders" gives
            // manomano_export_orders.xml.
            this.OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "manomano_export_" + filename + ".xml");
        }

        #endregion
        #region Protected Methods
        /// <summary>
        /// Returns the NameValueCollection containing the query string parameters to be used when making the request to Mano Mano.
        /// </summary>
        /// <returns>NameValueCollection</returns>
        protected virtual NameValueCollection GetQueryParameters()
        {
            // Empty by default; derived tasks add their filters to it. It is used only for the
            // first page.
            return new NameValueCollection();
        }

        /// <summary>
        /// This function processes the records being exported from Mano Mano.
        /// </summary>
        /// <param name="record">The object being exported.</param>
        protected virtual void ProcessRecord(ref TManoManoModel record)
        {
        }

        /// <summary>
        /// Writes every record from every page into one XML file under a single root element. Pages
        /// are requested until there is no next link, a page is empty or the run is cancelled.
        /// </summary>
        protected override QuaberiaObject RunManoManoInternal()
        {
            // Update the progress indcator.
            this.Parent.Progress.Update(0);

            // Open the write connection for the export.
            using (Stream exportStream = this.OutputFile.OpenWrite((string)this.OutputFile))
            using (XmlWriter exportXmlWriter = XmlWriter.Create(exportStream, this.XmlWriterSettings))
            {
                // Write the start of the XML document.
                this.WriteStartList(exportXmlWriter);

                // Setup a basic counter.
                int counter = 1;
                // Starts empty; the first pass is allowed by counter == 1 alone.
                List<TManoManoModel> processedRecords = new List<TManoManoModel>();

                // Prepare a string to store the next link after each request.
                string next = "";

                // Records whether the API has returned a link to a further page.
                bool hasNextPage = false;

                // Loop until the cancel button has been pressed, no records are returned or there is no further page.
                while ((counter == 1 || (hasNextPage && processedRecords != null && processedRecords.Any() && !this.Parent.Progress.Cancelled)))
                {
                    // Reset on every pass, so a page with no data or no next link ends the loop,
                    // even though processedRecords still holds the previous page.
                    hasNextPage = false;

                    // Setup the request.
                    ManoManoRestRequest request = new ManoManoRestRequest();

                    // If we have a link to the next page set the resource to determined by the link.
                    if (!string.IsNullOrEmpty(next))
                    {
                        // A next link replaces both the resource and the query. Filters from
                        // GetQueryParameters only reach the first request and must be carried by
                        // the link after that.
                        request.Resource = this.GetResourceFromNextLink(next);
                    }

                    // ELSE default to 'normal' resource.
                    else
                    {
                        request.Resource = this.GetResource();
                    }

                    NameValueCollection queryParameters = new NameValueCollection();

                    // If we have a link to the next page set the query parameters determined by the link.
                    if (!string.IsNullOrEmpty(next))
                    {
                        queryParameters = this.GetQueryParametersFromNextLink(next);
                    }

                    // ELSE default to 'normal' resource.
                    else
                    {
                        queryParameters = this.GetQueryParameters();
                    }

                    // Add the query parameters to the query string of the request.
                    request.AddQueryParameters(queryParameters);

                    // Get data.
                    var response = this.Client.Execute<TManoManoModel>(request);

                    // If we have a valid response, with data, loop through the records and process them.
                    if (response != null && response.Data != null && response.Data.Records != null)
                    {
                        // Set the countable to the collection of processed records.
                        processedRecords = response.Data.Records;

                        // If the total number of items isn't provided add the count of the returned records to the In Count.
                        if (response.Data.Pagination == null || !response.Data.Pagination.Items.HasValue)
                        {
                            // Without a total, InCount grows page by page, e.g. pages of 50 and 20
                            // give 70.
                            this.InCount += processedRecords.Count;
                        }

                        // ELSE use the total number of items in order to allow for progress indicator
                        // to work correctly and get accurate In Count / Out Count info.
                        else
                        {
                            // A provided total is assigned, not added, so it stays the same as
                            // later pages report it again.
                            this.InCount = response.Data.Pagination.Items.Value;
                        }

                        // Parse the Next link from the API response.
                        if (response.Data.Pagination != null && response.Data.Pagination.Links != null &&
                            !string.IsNullOrEmpty(response.Data.Pagination.Links.Next))
                        {
                            // next is only replaced, never cleared; hasNextPage alone decides
                            // whether another request is made.
                            next = response.Data.Pagination.Links.Next;
                            hasNextPage = true;
                        }

                        // Loop through the result set and serialize
                        // each data object to XML format.
                        for (int i = 0; i < processedRecords.Count; i++)
                        {
                            // Progress runs from 0 to just under 100 per page: with 4 records the
                            // updates are 0, 25, 50 and 75. Count is at least 1 here, so there is
                            // no division by zero.
                            TManoManoModel recordToProcess = processedRecords[i];

                            // A failing record is logged and counted but does not stop the page or
                            // the run; it is left out of the file.
                            try
                            {
                                // Give the user/developer the chance to alter the data if needed.
                                this.ProcessRecord(ref recordToProcess);

                                // Serialize the record and write to the export file.
                                XmlSerializer.Serialize(exportXmlWriter, recordToProcess);

                                // As the record has been written to the file we count this record as exported.
                                this.OutCount++;
                            }

                            // If we hit an error increment the error count.
                            catch (Exception ex)
                            {
                                this.Parent.Log.Error(ex);
                                this.ErrorCount++;
                            }
                            finally
                            {
                                // Update the progress indicator.
                                this.Parent.Progress.Update((int)(((float)i / processedRecords.Count) * 100));
                            }
                        }
                    }

                    // Iterate the counter used for the initial if statement.
                    counter++;
                }

                // Close the file off.
                exportXmlWriter.WriteEndElement();
            }

            // Set the task result.
            this.LastResult = this.Parent.Progress.Cancelled ? ResultCode.Cancelled :
                this.OutCount > 0 ? ResultCode.Success :
                    // There were no records to export.
                    ResultCode.NoRecordsProcessed;

            // Return a the file to be processed further in the workflow.
            return this.OutputFile.ToTaskReturnFile();
        }

        /// <summary>
        /// This function returns the API resource that should be used to call in order to export data
        /// back from Mano Mano.
        /// </summary>
        /// <returns>string</returns>
        protected virtual string GetResourceFromNextLink(string nextLink)
        {
            // Parse the nextLink string to remove any query string parameters and return only the resource.
            if (nextLink.Contains("?"))
            {
                // Keeps only the path before the first '?', e.g. "a/b?page=2" gives "a/b". A link
                // without '?' is used as it is.
                return nextLink.Substring(0, nextLink.IndexOf("?"));
            }
            else
            {
                return nextLink;
            }
        }

        /// <summary>
        /// This function returns the NameValueCollection containing the required parameters on the next link.
        /// </summary>
        /// <returns>string</returns>
        protected virtual NameValueCollection GetQueryParametersFromNextLink(string nextLink)
        {
            // Parse the nextLink string to return only the query string parameters.
            if (nextLink.Contains("?"))
            {
                // ParseQueryString drops the leading '?' and URL-decodes the values. A link
                // without '?' gives an empty collection.
                return HttpUtility.ParseQueryString(nextLink.Substring(nextLink.IndexOf("?")));
            }
            else
            {
                return new NameValueCollection();
            }
        }
        #endregion
    }
}
