/*
 * Shared base for Bluepark tasks. RunInternal resolves and tests the selected connection, calls
 * Initialise, builds a BlueparkClient, and hands over to RunBlueparkInternal in the subclass. It
 * maps connection failures, other exceptions and a missing connection to result codes, and always
 * completes progress. It also supplies CurrentRecord, the helpers for XML output and the header
 * parsing that the export and import bases build on.
 */
using RestSharp;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity.Design.PluralizationServices;
using System.Drawing.Design;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Bluepark.API;
using Quaberia.Ecommerce.Bluepark.Model;

namespace Quaberia.Ecommerce.Bluepark.Tasks
{
    /// <summary>
    /// The base class used to represent a task that communicates with the Bluepark API.
    /// </summary>
    [SystemAttribute("Ecommerce", "Bluepark")]
    public abstract class BaseBlueparkTask<TBlueparkModel> : Task, ILicense
    {
        [Category("Connection Settings")]
        [DisplayName("Connection")]
        [Description("The connection to use when utilising this connector.")]
        [Editor(typeof(ConnectionTypeEditor<BlueparkConnection>), typeof(UITypeEditor))]
        public ConnectionPointer<BlueparkConnection> ConnectionPointer { get; set; }

        public BaseBlueparkTask()
        {
            ConnectionPointer = new ConnectionPointer<BlueparkConnection>();
        }

        protected BlueparkClient Client { get; private set; }

        protected BlueparkConnection Connection { get; private set; }

        protected TBlueparkModel CurrentRecord { get; set; }

        /// <summary>
        /// A new serializer is built on each access, so callers should take it once per record.
        /// </summary>
        protected XmlSerializer XmlSerializer => new XmlSerializer(typeof(TBlueparkModel));

        /// <summary>
        /// CloseOutput makes disposing a writer also close the stream it writes to.
        /// </summary>
        protected XmlWriterSettings XmlWriterSettings => new XmlWriterSettings
        {
            Indent = true,
            Encoding = RunTime.DefaultEncoding,
            CloseOutput = true,
            CheckCharacters = false
        };

        protected virtual string GetFriendlyTypeName()
        {
            return typeof(TBlueparkModel).Name.ToLower();
        }

        /// <summary>
        /// Pluralises the model type name in English, so "Product" gives "Products"; the same name
        /// is the input root for imports and the output root for exports.
        /// </summary>
        protected virtual string GetRootElement()
        {
            return PluralizationService.CreateService(CultureInfo.GetCultureInfo("en-US")).Pluralize(typeof(TBlueparkModel).Name);
        }

        protected virtual void Initialise()
        {
        }
        /// <summary>
        /// Writes the root element with xsi and xsd namespace declarations and leaves it open;
        /// callers must end the document to close it.
        /// </summary>
        protected virtual void WriteStartList(XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement(GetRootElement());
            xmlWriter.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
            xmlWriter.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
        }

        protected abstract string Resource { get; }

        protected abstract string GetFriendlyIdentifier();

        protected abstract RestRequest GetRequest();

        /// <summary>
        /// Returns a response header as an integer, or null when the response or header is missing
        /// or the value does not parse.
        /// </summary>
        protected int? GetHeaderValueFromResponse(RestResponse<List<TBlueparkModel>> response, string headerName)
        {
            // The header name must match exactly. More than one header with that name makes Single
            // throw rather than return a value.
            if (response != null && response.Headers != null && response.Headers.Any(h => h.Name == (headerName ?? "")) && int.TryParse($"{response.Headers.Single(h => h.Name == (headerName ?? "")).Value}", out var value))
                return value;

            return null;
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            var result = new QuaberiaObject();

            try
            {
                // A null connection means none is selected; it is handled below without an
                // exception.
                Connection = ConnectionPointer.GetConnection(Parent.ConnectionService);

                if(Connection != null)
                {
                    // A failed test is rethrown as a ConnectionException so it gets the
                    // connection-failure report and result code.
                    if (Connection.TestConnection(out var failMessage))
                    {
                        Initialise();

                        // The client is created only after Initialise and a passing connection
                        // test, so RunBlueparkInternal can rely on Client being set.
                        Client = new BlueparkClient(Connection) { SaveAPIDataToFile = DebugLoggingEnabled };

                        result = RunBlueparkInternal();
                    }
                    else
                    {
                        throw new ConnectionException(failMessage, Connection);
                    }
                }
                else
                {
                    log.Error($"No connection to {"Bluepark"} has been selected in the task settings.");

                    LastResult = ResultCode.Fail;
                }
            }
            catch(ConnectionException ex)
            {
                log.Error(ex);

                // Only connection failures send the email report; other exceptions are just logged
                // with result Fail.
                EmailReportHelper.SendConnectionFailureReport(ex, Parent, log);

                LastResult = ResultCode.ConnectionFailed;
            }
            catch(Exception ex)
            {
                log.Error(ex);

                LastResult = ResultCode.Fail;
            }
            finally
            {
                // Runs on every path, including failures before RunBlueparkInternal starts.
                progress.Complete();
            }

            return result;
        }

        protected abstract QuaberiaObject RunBlueparkInternal();
    }
}
