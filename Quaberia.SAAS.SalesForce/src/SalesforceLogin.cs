/*
 * Keeps a Salesforce login step loadable in saved workflows while doing no work when run. Running
 * it only logs an info message, reports success and returns an empty object.
 */
using System;
using System.Xml.Serialization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.SAAS.SalesForce.Objects;
using System.ComponentModel;

namespace Quaberia.SAAS.SalesForce
{
    [Serializable()]
    [HelpLink("salesforce-integration/salesforce-login")]
    public class SalesforceLogin : Task, ILicense
    {
        /// <summary>
        /// The Salesforce environment to connect to (live or sandbox)
        /// </summary>
        /// <value>The environment.</value>
        [Category("Salesforce Settings")]
        [DisplayName("Environment")]
        [Description("The Salesforce environment to connect to")]
        public EnvironmentEnum Environment { get; set; }

        /// <summary>
        /// Default contructor
        /// </summary>
        public SalesforceLogin()
            : base()
        {
            Name = "Salesforce Login";
            // New instances target the live environment; nothing in this class reads the value.
            Environment = EnvironmentEnum.Live;
        }

        /// <summary>
        /// No connection is made and Environment is ignored, so the step reports success and the
        /// workflow carries on.
        /// </summary>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            log.Info("This task is deprecated and should be removed from the workflow.");
            LastResult = ResultCode.Success;
            progress.Complete();
            return new QuaberiaObject();
        }
    }
}
