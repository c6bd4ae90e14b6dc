using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Interfaces;
using WeltaFen.Sage200V10.Helpers;

namespace WeltaFen.Sage200V10
{
    /// <summary>
    /// Base of the Sage 200 v10 tasks: the company connection they work on. Connect opens it once
    /// per workflow run and every later task of the run reuses the open company.
    /// </summary>
    [Serializable]
    [System("Accounting", "Sage 200", "Version 10 (2015)")]
    public abstract class BaseSage200Task : Task, ILicense
    {
        [Category("Connection Settings"), DisplayName("Connection"), Description("The Sage 200 company to connect to.")]
        [Editor(typeof(ConnectionTypeEditor<Sage200Company>), typeof(UITypeEditor))]
        public ConnectionPointer<Sage200Company> ConnectionPointer { get; set; }

        [XmlIgnore, Browsable(false)]
        public Sage200Company Company { get; private set; }

        protected BaseSage200Task()
        {
            ConnectionPointer = new ConnectionPointer<Sage200Company>();
        }

        /// <summary>
        /// Opens the task's company, or takes the one already open in this run.
        /// </summary>
        protected bool Connect()
        {
            var company = ConnectionPointer.GetConnection(Parent.ConnectionService);
            if (company == null)
            {
                Parent.Log.Error("No Sage 200 connection has been selected.");
                return false;
            }
            Company = PersistentConnectionService.Instance.GetOpenConnection(company.Id) as Sage200Company ?? company;
            return Company.Connect(PersistentConnectionService.Instance, Parent.Log);
        }
    }
}
