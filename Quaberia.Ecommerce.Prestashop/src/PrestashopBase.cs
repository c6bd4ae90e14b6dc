/*
 * Runs one Prestashop task: RunInternal connects to the configured site, resets the shared filter,
 * builds the record factory a subclass supplies and then calls the subclass's
 * RunPrestashopInternal. Site, the factory, the filter dictionary and the log and progress handles
 * are fields set at the start of each run and read by the download and upload subclasses. Any
 * exception thrown inside the try is caught, its message logged and LastResult set to Fail; the
 * return value is a new empty QuaberiaObject whatever the outcome.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Log;
using Quaberia.Core.Objects;
using static Quaberia.Ecommerce.Prestashop.Consts;
using Quaberia.Ecommerce.Prestashop.PrestashopApi;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Factories;
using Quaberia.Ecommerce.Prestashop.PrestashopApi.Objects;
using Quaberia.Common.Serialization;

namespace Quaberia.Ecommerce.Prestashop
{
    [Serializable]
    [SystemAttribute("Ecommerce", "Prestashop")]
    public abstract class PrestashopBase<T> : Task, ILicense, IConvertableConnectionTask<Site> where T : BaseObject, new()
    {
        protected Site Site;
        
        protected ILog _log;
        protected IProgress _progress;
        protected RestSharpFactory<T> RecordFactory;
        
        [Category("Prestashop Settings")]
        [DisplayName("Connection")]
        [Description("The connection to Prestashop")]
        [Editor(typeof(ConnectionTypeEditor<Site>), typeof(UITypeEditor))]
        public ConnectionPointer<Site> ConnectionPointer { get; set; }

        protected Dictionary<string, string> Filter = new Dictionary<string, string>();
        
        public PrestashopBase()
        {
            Name = "Base Prestashop Task";
            ConnectionPointer = new ConnectionPointer<Site>();
        }
        
        protected abstract RestSharpFactory<T> InitialiseFactory();

        protected abstract void RunPrestashopInternal();

        /// <summary>
        /// Resolves the site through the parent's connection service and tests it, returning the
        /// test's result and message; a null site gives false with an empty message, and a missing
        /// pointer gives false with a fixed message.
        /// </summary>
        public bool Connect(out string msg)
        {
            msg = string.Empty;

            if (ConnectionPointer != null)
            {
                Site = ConnectionPointer.GetConnection(Parent.ConnectionService);

                return Site != null && Site.TestConnection(out msg);
            }

            msg = "No connection to {0} has been selected in the task settings.";
            
            return false;
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            _log = log;
            _progress = progress;
        
            try
            {
                var connectionMessage = string.Empty;

                if (Connect(out connectionMessage))
                {
                    // The filter dictionary lives on the instance, so it is emptied before each
                    // run; otherwise a second run would add keys such as date_upd again and
                    // Dictionary.Add would throw.
                    Filter.Clear();
                    RecordFactory = InitialiseFactory();
                    // Set after the factory is created, because each run builds a new factory.
                    RecordFactory.SaveAPIDataToFile = base.DebugLoggingEnabled;
                    RunPrestashopInternal();

                    LastResult = ResultCode.Success;
                }
                else
                {
                    LastResult = ResultCode.Fail;
                    log.Error(connectionMessage);
                }
            }
            catch (PrestashopException pEx)
            {
                LastResult = ResultCode.Fail;
                log.Error(pEx.Message);
            }
            catch (Exception ex)
            {
                LastResult = ResultCode.Fail;
                log.Error(ex.Message);
            }

            return new QuaberiaObject();
        }
    }
}
