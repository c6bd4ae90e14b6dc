/*
 * Runs a Brightpearl task. It resolves the selected connection through the parent's connection
 * service and validates it, then builds an API client, calls Initialize and hands control to the
 * derived RunBrightpearlInternal. The client exists only for that run: the finally block calls
 * Deinitialize and then clears it, whether the run succeeded, failed validation or threw. Derived
 * tasks also use the XML root writer and the progress scaling helper.
 */
using Newtonsoft.Json.Linq;
using System;
using System.ComponentModel;
using System.Xml;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Brightpearl.Client;
using Quaberia.SAAS.Brightpearl.Objects;

namespace Quaberia.SAAS.Brightpearl
{
    [SystemAttribute("Accounting", "Brightpearl")]
    public abstract class BaseBrightpearlTask : Task, ILicense
    {
        [Category("Connection Settings")]
        [DisplayName("Brightpearl Connection")]
        [Description("The connection to Brightpearl.")]
        [Editor(typeof(ConnectionTypeEditor<BrightPearlConnection>), typeof(System.Drawing.Design.UITypeEditor))]
        public ConnectionPointer<BrightPearlConnection> ConnectionPointer { get; set; }

        protected abstract QuaberiaObject RunBrightpearlInternal(IProgress progress, ILog log, QuaberiaObject input);

        /// <summary>
        /// Set only after the connection validates. It is still set while Deinitialize runs and is
        /// null outside a run, so derived code should use it only from RunBrightpearlInternal,
        /// Initialize or Deinitialize.
        /// </summary>
        protected BrightpearlApiClient ApiClient { get; private set; }

        public BaseBrightpearlTask()
        {
            // An empty pointer means GetConnection returns null until a connection is chosen,
            // which leads to the "no connection selected" branch.
            ConnectionPointer = new ConnectionPointer<BrightPearlConnection>();
        }

        /// <summary>
        /// Connection failures end as ConnectionFailed and send a failure report, while any other exception
        /// ends as Fail; in both cases the returned object is whatever was assigned before the
        /// throw.
        /// </summary>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            var returnFile = new QuaberiaObject();

            try
            {
                var connection = ConnectionPointer.GetConnection(Parent.ConnectionService);

                if (connection != null)
                {
                    // Validate connection
                    returnFile = connection.IsValid();
                    // The validation result is kept as the return value, so on an invalid
                    // connection that result is what the caller gets back.
                    if (!returnFile)
                    {
                        log.Error("The connection to Brightpearl is invalid. Please check that all the required information has been provided.");
                        LastResult = ResultCode.Fail;
                    }
                    else
                    {
                        ApiClient = new BrightpearlApiClient(connection, log);
                        // Called after ApiClient is assigned, so overrides can already make API
                        // calls.
                        Initialize();

                        returnFile = RunBrightpearlInternal(progress, log, input);
                    }
                }
                else
                {
                    log.Error("No connection to Brightpearl has been selected in the task settings.");
                    LastResult = ResultCode.Fail;
                }
            }
            catch (ConnectionException cex)
            {
                log.Error(cex);
                EmailReportHelper.SendConnectionFailureReport(cex, Parent, log);

                LastResult = ResultCode.ConnectionFailed;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                LastResult = ResultCode.Fail;
            }
            finally
            {
                // This also runs when Initialize never did (missing or invalid connection, or a
                // throw before it), so overrides must cope with an uninitialised state.
                Deinitialize();
                ApiClient = null;
            }

            progress.Complete();
            return returnFile;
        }

        protected virtual void Initialize()
        {
            // Meant to be overridden by derived classes but not all subclasses require this
        }

        protected virtual void Deinitialize()
        {
            // Meant to be overridden by derived classes but not all subclasses require this
        }

        protected void WriteStartArray(XmlWriter xmlWriter, Type type)
        {
            // For a type named Order the root element is ArrayOfOrder. No end element is written
            // here.
            xmlWriter.WriteStartElement(string.Format("ArrayOf{0}", type.Name));

            // If we don't manually specify these attributes it will not deserialize properly
            xmlWriter.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
            xmlWriter.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
        }

        protected int GetRelativeProgress(double current, int total, int rangeMin, int rangeMax)
        {
            int range = rangeMax - rangeMin;
            // current is a double, so the division is not integer division, and the result is
            // truncated. Example: current 5, total 10, range 20 to 100 gives 20 + (int)(0.5 * 80)
            // = 60.
            return rangeMin + (int)(current / total * range);
        }
    }
}
