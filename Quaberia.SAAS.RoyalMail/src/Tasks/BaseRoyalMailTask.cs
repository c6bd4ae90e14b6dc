using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.SAAS.RoyalMail.Api;
using Quaberia.SAAS.RoyalMail.Objects;

namespace Quaberia.SAAS.RoyalMail.Tasks
{
    [System("Third Party Logistics", "Royal Mail")]
    public abstract class BaseRoyalMailTask : Core.Task, ILicense
    {
        [Category("Connection Settings")]
        [DisplayName("Royal Mail Connection")]
        [Description("The connection details for Royal Mail")]
        [Editor(typeof(ConnectionTypeEditor<RoyalMailConnection>), typeof(UITypeEditor))]
        public ConnectionPointer<RoyalMailConnection> ConnectionPointer { get; set; }

        protected RoyalMailConnection Connection { get; private set; }
        protected RoyalMailApiClient Client { get; private set; }

        public BaseRoyalMailTask()
        {
            ConnectionPointer = new ConnectionPointer<RoyalMailConnection>();
        }


        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            var toReturn = new QuaberiaObject();
            try
            {
                Connection = ConnectionPointer.GetConnection(Parent.ConnectionService);

                if (Connection != null)
                {
                    if (Connection.IsValid())
                    {
                        Client = new RoyalMailApiClient(Connection);
                        toReturn = RunRoyalMailInternal(progress, log, input);
                    }
                    else
                    {
                        log.Error($"The Royal Mail connection is invalid. Please ensure both a Client ID and Client Secret are provided.");
                        LastResult = ResultCode.Fail;
                    }
                }
                else
                {
                    log.Error($"No connection to {"Royal Mail"} has been selected in the task settings.");
                    LastResult = ResultCode.Fail;
                }
            }
            catch (ConnectionException ex)
            {
                log.Error(ex);
                EmailReportHelper.SendConnectionFailureReport(ex, Parent, log);
                LastResult = ResultCode.Fail;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                LastResult = ResultCode.Fail;
            }
            progress.Complete();

            return toReturn;
        }

        protected abstract QuaberiaObject RunRoyalMailInternal(IProgress progress, ILog log, QuaberiaObject input);

        #region Xml parsing

        protected void WriteStartList(XmlWriter xmlWriter, Type type)
        {
            xmlWriter.WriteStartElement(GetListRootElement(type));
            xmlWriter.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
            xmlWriter.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
        }

        protected virtual string GetListRootElement(Type type)
        {
            var name = type.Name;
            var pluraliser = System.Data.Entity.Design.PluralizationServices.PluralizationService.CreateService(new System.Globalization.CultureInfo("en-gb"));
            return pluraliser.Pluralize(name);
        }
        #endregion


    }
}
