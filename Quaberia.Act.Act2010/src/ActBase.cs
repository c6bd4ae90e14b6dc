/*
 * Base for every ACT! task: on each run it resolves the configured connection, logs on to ACT!,
 * builds an API manager over that session and then hands control to the derived class's
 * RunActInternal. RunInternal owns the session. The manager and framework fields are set just
 * before RunActInternal and are freed and cleared in a finally block, so derived code may use them
 * only during that call. Failures inside the session and failures while connecting are both caught
 * here, logged and turned into a Fail result rather than rethrown.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;
using Act.Framework;
using Quaberia.Act.Act2010.QuaberiaApi;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.Act.Act2010
{
    [Serializable]
    [SystemAttribute("CRM", Consts.SystemName, Consts.VersionName)]
    public abstract class ActBase : Core.Task, ILicense
    {
        #region Fields
        /// <summary>
        /// Created per run in RunInternal and reset to null afterwards. Derived classes read it
        /// from InstantiateApi and UpdateModifiedDates, which run inside that window.
        /// </summary>
        protected QuaberiaActApiManager _quaberiaActApiManager = null;

        [XmlIgnore]
        protected XmlSerializer _xmlSerializer;

        /// <summary>
        /// Starts as an empty connection and is replaced by the resolved connection each time
        /// Connect runs.
        /// </summary>
        protected ActConnection _actConnection;
        protected ActFramework _actFramework;
        protected ILog _log;
        #endregion



        #region Protected Methods
        protected abstract QuaberiaObject RunActInternal(IProgress progress, ILog log, QuaberiaObject input);
        #endregion

        #region Public Properties
        [Category("Connection Settings")]
        [DisplayName("Sage ACT! 2010 Connection")]
        [Description("The details to use to connect to ACT!")]
        [Editor(typeof(ConnectionTypeEditor<ActConnection>), typeof(UITypeEditor))]
        public ConnectionPointer<ActConnection> ConnectionPointer { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// The general defaults for all ACT! tasks.
        /// </summary>
        public ActBase()
        {
            _actConnection = new ActConnection();

            ConnectionPointer = new ConnectionPointer<ActConnection>();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Resolves the connection from ConnectionPointer through the parent's connection service.
        /// Returns true whenever a connection is found, even when IsValid fails, because that case
        /// is only logged. Returns false when none resolves, and the run then does nothing.
        /// </summary>
        private bool Connect()
        {
            bool returnValue = false;

            _actConnection = ConnectionPointer.GetConnection(Parent.ConnectionService);
            if (_actConnection != null)
            {
                if (!_actConnection.IsValid())
                {
                    RunTime.ActiveWorkflow.Log.Error("The connection to ACT! is not valid. Please ensure you have provided all of the required information.");
                }

                returnValue = true;
            }
            else if (RunTime.CanLog)
            {
                RunTime.ActiveWorkflow.Log.Error("No connection to ACT! has been specified.");
            }

            return returnValue;
        }
        #endregion

        #region Overridden - Run
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            QuaberiaObject returnValue = new QuaberiaObject();

            _log = log;

            try
            {
                if (Connect())
                {
                    // A fresh framework is created per run. LogOn uses the resolved credentials
                    // and may throw, which the outer catch reports as a connection error.
                    _actFramework = new ActFramework();
                    _actFramework.LogOn(_actConnection.Username, _actConnection.Password, _actConnection.Host, _actConnection.Company);

                    try
                    {
                        _quaberiaActApiManager = new QuaberiaActApiManager(_actFramework, RunTime.ActiveWorkflow.Log, RunTime.Truth, RunTime.ActiveWorkflow.Id);
                        returnValue = RunActInternal(progress, log, input);
                    }
                    catch (Exception ex)
                    {
                        LastResult = Core.Objects.ResultCode.Fail;

                        if (RunTime.CanLog)
                        {
                            RunTime.ActiveWorkflow.Log.Error(ex);
                        }
                    }
                    finally
                    {
                        // Release order is API resources first, then log off while the session is
                        // still logged on, then drop both references.
                        _quaberiaActApiManager.FreeApiResources();
                        _quaberiaActApiManager = null;

                        if (_actFramework != null && _actFramework.IsLoggedOn)
                        {
                            _actFramework.LogOff();
                        }

                        _actFramework = null;
                    }
                }
            }
            catch (Exception ex)
            {
                LastResult = Core.Objects.ResultCode.Fail;

                if (RunTime.CanLog)
                {
                    RunTime.ActiveWorkflow.Log.Error(new System.Exception($"An error occurred while attempting to connect to ACT! : { ex.Message }", ex));
                }
            }

            return returnValue;
        }
        #endregion
    }
}
