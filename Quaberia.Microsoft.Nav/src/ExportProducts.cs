/*
 * Reads item records from the NAV Items web service page and writes them to an XML products file.
 * RunInternal calls Connect, builds a SOAP client for the page URL with the base class's binding
 * and credentials, and collects filters. Unless ExportAll is set, one filter keeps items modified
 * on or after the date of LastRan, and another optional filter is added when FilterValue is not
 * empty. The matching items are read in one ReadMultiple call and serialized to OutputFile.
 * LastResult records success or failure, and the client is closed in a finally block when it was
 * created.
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
    [TaskAttribute("Export Products", "Workflow")]
    public class ExportProducts : NavBase
    {
        #region Parameters

        //General

        [Category("File Settings")]
        [DisplayName("Output File")]
        [Description("Where you want to export the data to.")]
        public QuaberiaObject OutputFile { get; set; }

        /// <summary>
        /// False adds the Last_Date_Modified filter built from LastRan; true reads items regardless
        /// of modification date.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Export All")]
        [Description("Set to true to always export all records, false for modified record.")]
        public bool ExportAll { get; set; }

        /// <summary>
        /// Only applied when FilterValue converts to a non-empty string.
        /// </summary>
        [Category("Filter Settings")]
        [DisplayName("Filter Field")]
        [Description("The field you want to filter on.")]
        public Items_Fields FilterField { get; set; }

        [Category("Filter Settings")]
        [DisplayName("Filter Value")]
        [Description("The value to filter on.")]
        public QuaberiaObject FilterValue { get; set; }
        #endregion

        #region Constructors

        /// <summary>
        /// Resource is the page name handed to Company.GetPageUrl to build the endpoint.
        /// </summary>
        public ExportProducts()
        {
            Name = "Export Products";
            Resource = "Items";
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "nav_products_export.xml");
            ExportAll = false;
            FilterValue = new QuaberiaObject(QuaberiaObjectType.StaticValue);
        }

        #endregion

        /// <summary>
        /// Progress moves 0, 50 after the read and 100 after the write, then Complete is called
        /// whichever branch ran.
        /// </summary>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            //Start at 0
            progress.Update(0);

            //Create the output object
            QuaberiaObject returnObject = new QuaberiaObject(QuaberiaObjectType.FileValue);

            //Create an items client
            Items_PortClient client = null;

            //Authenticate
            if (Connect())
            {
                // A failure in client creation, the read or the serialization is logged and sets
                // LastResult to Fail; the exception is not rethrown.
                try
                {
                    //Instantiate the client
                    client = new Items_PortClient(GetBinding(), new System.ServiceModel.EndpointAddress(Company.GetPageUrl(Resource)));

                    //Set the creds
                    SetCredentials(client.ClientCredentials);

                    //Read the multiple
                    List<Items_Filter> filters = new List<Items_Filter>();
                    //Add the required
                    if (!ExportAll)
                    {
                        // Criteria is the date of LastRan prefixed by the greater-or-equal operator,
                        // e.g. ">=03/15/24"; items changed on that same day are read again.
                        filters.Add(
                            new Items_Filter
                                {
                                    Field = Items_Fields.Last_Date_Modified,
                                    Criteria = LastRan.ToString(">=MM/dd/yy", System.Globalization.CultureInfo.InvariantCulture)
                                });
                    }

                    //Optinally a filter
                    string fv = FilterValue;
                    // With a value such as 1000 and FilterField No, No = 1000 is sent alongside
                    // any date filter. A null or empty value adds nothing.
                    if (!string.IsNullOrEmpty(fv))
                    {
                        filters.Add(
                            new Items_Filter
                            {
                                Field = FilterField,
                                Criteria = fv
                            });
                    }

                    // A null bookmark and a set size of 0 request every matching item in one call.
                    // An empty filter array returns all items.
                    List<Items> items = new List<Items>(client.ReadMultiple(filters.ToArray(), null, 0));

                    progress.Update(50);

                    //Serialize
                    SerializeHelper.Serialize(OutputFile, items);

                    //Complete
                    progress.Update(100);

                    //Clear memory
                    items = null;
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
                // LastResult is left unchanged when the connection fails.
                log.Error(Consts.NO_CONNECTION);
            }

            progress.Complete();
            // The returned object carries only its type.
            return returnObject;
        }
    }
}
