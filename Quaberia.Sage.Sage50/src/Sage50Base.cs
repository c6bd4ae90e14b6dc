using System;
using System.ComponentModel;
using System.Drawing.Design;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Interfaces;
using Quaberia.Sage.Sage50.Objects;
using SageDataObject120;
using System.Xml.Serialization;

namespace Quaberia.Sage.Sage50
{
    /// <summary>
    /// Base of the Sage 50 (UK) tasks: the company connection they work on. Connect opens it once
    /// per workflow run and every later task of the run reuses the open company.
    /// </summary>
    [Serializable]
    [System("Accounting", "Sage 50 UK")]
    public abstract class Sage50Base : Task, ILicense
    {
        [Category("Connection Settings"), DisplayName("Connection"), Description("The Sage 50 company to connect to.")]
        [Editor(typeof(ConnectionTypeEditor<Sage50Company>), typeof(UITypeEditor))]
        public ConnectionPointer<Sage50Company> ConnectionPointer { get; set; }

        [XmlIgnore, Browsable(false)]
        public Sage50Company Company { get; private set; }

        /// <summary>
        /// The last error of the company's data objects.
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public ISDOError SdoError
        {
            get { return Company?.Engine?.LastError; }
        }

        protected Sage50Base()
        {
            ConnectionPointer = new ConnectionPointer<Sage50Company>();
        }

        /// <summary>
        /// Opens the task's company, or takes the one already open in this run.
        /// </summary>
        protected bool Connect()
        {
            var company = ConnectionPointer.GetConnection(Parent.ConnectionService);
            if (company == null)
            {
                _log.Error("No Sage 50 connection has been selected.");
                return false;
            }
            Company = PersistentConnectionService.Instance.GetOpenConnection(company.Id) as Sage50Company ?? company;
            return Company.Connect(PersistentConnectionService.Instance, _log);
        }
    }
}
