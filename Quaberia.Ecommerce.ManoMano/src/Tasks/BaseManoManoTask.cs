using RestSharp;
using System;
using System.ComponentModel;
using System.Data.Entity.Design.PluralizationServices;
using System.Drawing.Design;
using System.Globalization;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.ManoMano.API;
using Quaberia.Ecommerce.ManoMano.API.Model;
using Quaberia.Ecommerce.ManoMano.Objects;

namespace Quaberia.Ecommerce.ManoMano.Tasks
{
    [SystemAttribute("Ecommerce", "Mano Mano")]
    public abstract class BaseManoManoTask<TManoManoModel> : Quaberia.Core.Task, ILicense
        where TManoManoModel : BaseManoManoModel, new()
    {
        #region Public Properties

        [Category("Connection Settings")]
        [DisplayName("Connection")]
        [Description("The connection to use when utilising this connector.")]
        [Editor(typeof(ConnectionTypeEditor<ManoManoConnection>), typeof(UITypeEditor))]
        public ConnectionPointer<ManoManoConnection> ConnectionPointer { get; set; }
        #endregion

        #region Protected Properties

        /// <summary>
        /// Set by RunInternal only after the connection test passes, so it cannot be used before
        /// that.
        /// </summary>
        protected ManoManoClient Client { get; private set; }
        protected ManoManoConnection Connection { get; private set; }
        protected XmlSerializer XmlSerializer { get; private set; }
        /// <summary>
        /// Each read gives a new settings object, so every writer gets its own. CloseOutput makes
        /// disposing the writer close the file stream. With CheckCharacters false, characters not
        /// allowed in XML are written instead of throwing.
        /// </summary>
        protected XmlWriterSettings XmlWriterSettings
        {
            get
            {
                // Create the standard settings used when creating XmlWriter objects.
                return new XmlWriterSettings
                {
                    Indent = true,
                    Encoding = Quaberia.Core.RunTime.DefaultEncoding,
                    CloseOutput = true,
                    CheckCharacters = false
                };
            }
        }
        #endregion
        #region Constructor

        /// <summary>
        /// Initializes a new BaseManoManoTask instance.
        /// </summary>
        public BaseManoManoTask()
        {
            this.ConnectionPointer = new ConnectionPointer<ManoManoConnection>();
        }
        #endregion
        #region Protected Methods

        /// <summary>
        /// Returns the root element name when generating the XML for each record during serialization.
        ///
        /// This is used within the WriteStartList function in the derrived classes to build the XML.
        /// </summary>
        /// <returns>string</returns>
        protected virtual string GetRootElementName()
        {
            // Pluralize the model name to use as the root element name.
            PluralizationService dataAccearessobject = PluralizationService.CreateService(CultureInfo.GetCultureInfo("en-US"));

            // e.g. Order gives Orders and ProductUpdate gives ProductUpdates. Import passes this
            // same name when deserialising its input, so input files must use this root element.
            string outputName = dataAccearessobject.Pluralize(typeof(TManoManoModel).Name);

            return outputName;
        }

        /// <summary>
        /// Creates the XML start list for the serialization.
        /// </summary>
        /// <param name="xmlWriter">
        /// The XmlWriter that will be used to output the data.
        /// </param>
        protected virtual void WriteStartList(System.Xml.XmlWriter xmlWriter)
        {
            // Create the opening root element.
            xmlWriter.WriteStartElement(this.GetRootElementName());

            // Add the XML Standard Schema Instance.
            xmlWriter.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");

            // Add the XML Schema.
            xmlWriter.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
        }

        /// <summary>
        /// This function will interally run the task and handle all exceptions in the correct ways.
        /// </summary>

        /// <param name="progress">The provider for updating the progress indicator.</param>
        /// <param name="log">The log to write messages to.</param>
        /// <param name="input">Any input given to the task.</param>
        /// <returns>QuaberiaObject</returns>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // Stays empty when the connection is missing, fails its test, or the run throws.
            QuaberiaObject quaberiaObject = new QuaberiaObject();

            try
            {
                // The connection is resolved and tested on every run, before any file is opened.
                this.Connection = this.ConnectionPointer.GetConnection(this.Parent.ConnectionService);

                // Validate connection and continue.
                if (this.Connection != null)
                {
                    // Test the connection and continue.
                    string errorMessage;
                    bool success = this.Connection.TestConnection(out errorMessage);

                    if (success == true)
                    {
                        // Setup the client with this instance of the connection.
                        this.Client = new ManoManoClient(this.Connection)
                        {
                            // Save data to file if debug logging is enabled.
                            SaveAPIDataToFile = this.DebugLoggingEnabled
                        };

                        // Setup the XML serializer.
                        this.XmlSerializer = new System.Xml.Serialization.XmlSerializer(typeof(TManoManoModel));

                        // Run the task internally.
                        quaberiaObject = this.RunManoManoInternal();
                    }
                    else
                    {
                        log.Error(errorMessage);
                        this.LastResult = ResultCode.ConnectionFailed;
                    }
                }
                else
                {
                    log.Error($"No connection to {"Mano Mano"} has been selected in the task settings.");
                    this.LastResult = ResultCode.ConnectionFailed;
                }
            }
            catch (ConnectionException ex)
            {
                // Only connection failures send the email report; other exceptions are just
                // logged.
                log.Error(ex);

                // Send emails only when a connection exception is thrown.
                EmailReportHelper.SendConnectionFailureReport(ex, this.Parent, log);

                this.LastResult = ResultCode.ConnectionFailed;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                this.LastResult = ResultCode.Fail;
            }
            finally
            {
                // Final result set, only where none was set above: a connection failure, an error
                // or the derived task's own result is kept.
                if (this.LastResult == ResultCode.Unknown && progress.Cancelled)
                {
                    // Cancel first, then Success when any record was read, otherwise Warning.
                    this.LastResult = ResultCode.Cancelled;
                }
                else if (this.LastResult == ResultCode.Unknown && this.InCount > 0)
                {
                    this.LastResult = ResultCode.Success;
                }
                else if (this.LastResult == ResultCode.Unknown)
                {
                    this.LastResult = ResultCode.NoRecordsProcessed; // Either nothing to sync, or all failed to sync
                }
            }

            // Update progress indicator.
            progress.Complete();

            return quaberiaObject;
        }

        /// <summary>
        ///     This is an abstract function that forces you to define the GetResource function when you derrive from this class.
        ///
        ///     The GetResource function returns the API resource that should be used to call in order to export data
        ///     back from Mano Mano.
        /// </summary>
        /// <returns>string</returns>
        protected abstract string GetResource();

        /// <summary>
        ///     This is an abstract function that forces you to define the function that handles the main action of the task
        ///     when you derrive from this class.
        /// </summary>
        /// <returns>QuaberiaObject</returns>
        protected abstract QuaberiaObject RunManoManoInternal();

        #endregion
    }
}
