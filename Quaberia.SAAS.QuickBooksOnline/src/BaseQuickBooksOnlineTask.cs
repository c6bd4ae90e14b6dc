/*
 * Base for QuickBooks Online tasks. RunInternal resolves the configured connection and connects to
 * get a ServiceContext. It builds a DataService on that context, then calls Initialise and the
 * subclass's RunQuickBooksInternal. Context and DataService are assigned only there, so subclasses
 * can rely on them only from Initialise or RunQuickBooksInternal onward. Any exception is logged
 * and sets LastResult to Fail; token and connection failures also send a failure report.
 * Deinitialise runs in finally, and progress is then completed.
 */
#region Using Directives

using Intuit.Ipp.Core;
using Intuit.Ipp.DataService;

using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml;

using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces ;
using Quaberia.Core.Objects;

#endregion

namespace Quaberia.SAAS.QuickBooksOnline
{
    [System("Accounting", "QuickBooks Online")]
    public abstract class BaseQuickBooksOnlineTask : Core.Task, ILicense
    {
        #region Properties

        [Category("Connection Settings")]
        [DisplayName("QuickBooks Online Connection")]
        [Description("The connection to a QuickBooks Online company.")]
        [Editor(typeof(ConnectionTypeEditor<QuickBooksOnlineConnection>), typeof(UITypeEditor))]
        public ConnectionPointer<QuickBooksOnlineConnection> ConnectionPointer { get; set; }

        /// <summary>
        /// Set on each run by RunInternal; null until the first connection succeeds.
        /// </summary>
        protected ServiceContext Context { get; private set; }

        protected DataService DataService { get; private set; }

        #endregion


        #region Constructors

        public BaseQuickBooksOnlineTask()
        {
            ConnectionPointer = new ConnectionPointer<QuickBooksOnlineConnection>();
        }

        #endregion

        #region Protected Methods

        protected override QuaberiaObject RunInternal(Core.Interfaces.IProgress progress, Core.Interfaces.ILog log, QuaberiaObject input)
        {
            QuaberiaObject taskReturn = new QuaberiaObject();

            QuickBooksOnlineConnection connection = null;

            try
            {
                // Null when no connection has been chosen in the task settings.
                connection = this.ConnectionPointer.GetConnection(Parent.ConnectionService);

                if (connection != null)
                {
                    Context = connection.Connect(Parent.ConnectionService);

                    // A null context fails the task without writing a log message of its own.
                    if (Context != null)
                    {
                        DataService = new DataService(Context);

                        // Runs only after Context and DataService exist, and before any subclass
                        // work.
                        Initialise();

                        taskReturn = RunQuickBooksInternal(progress, log, input);
                    }
                    else
                    {
                        this.LastResult = ResultCode.Fail;
                    }
                }
                else
                {
                    log.Error("No connection to QuickBooks Online has been selected in the task settings.");
                    this.LastResult = Core.Objects.ResultCode.Fail;
                }
            }
            catch (Intuit.Ipp.Exception.InvalidTokenException)
            {
                log.Error("Your auth token for QuickBooks is no longer valid. Please edit the connection and log in to QuickBooks again.");
                EmailReportHelper.SendConnectionFailureReport(connection, "Your auth token for QuickBooks is no longer valid. Please edit the connection and log in to QuickBooks again.", Parent, log);

                LastResult = ResultCode.Fail;
            }
            catch (ConnectionException ex)
            {
                log.Error(ex);
                EmailReportHelper.SendConnectionFailureReport(ex, Parent, log);
                LastResult = ResultCode.Fail;
            }
            catch (Exception ex)
            {
                // Any other exception fails the task without sending a report.
                log.Error(ex);
                LastResult = ResultCode.Fail;
            }
            finally
            {
                // Runs on every path, including when Initialise was never called (no connection or
                // no context), so overrides must cope with that case.
                Deinitialise();
            }
            
            progress.Complete();

            // After any failure this is the empty QuaberiaObject created at the start.
            return taskReturn;
        }

        protected abstract QuaberiaObject RunQuickBooksInternal(Core.Interfaces.IProgress progress, Core.Interfaces.ILog log, QuaberiaObject input);

        protected virtual void Initialise()
        {
        }

        protected virtual void Deinitialise()
        {
        }

        /// <summary>
        /// Writes a root element named ArrayOf plus the type name, with xsi and xsd prefixes. This
        /// is the root XmlSerializer uses for a list of that type. The upload task reads its input
        /// with this same root name. The caller must close the element.
        /// </summary>
        protected void WriteStartList(XmlWriter xmlWriter, Type type)
        {
            xmlWriter.WriteStartElement($"ArrayOf{type.Name}");
            xmlWriter.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
            xmlWriter.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
        }

        #endregion
    }
}
