using System;
using System.ComponentModel;
using System.Data.Common;
using System.Data.Odbc;
using System.Xml.Serialization;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using SageDataObject120;

namespace Quaberia.Sage.Sage50.Objects
{
    /// <summary>
    /// A Sage 50 (UK) company: its data folder and login. Open connects the data objects
    /// (SDO) work space to the company and opens the Sage ODBC connection to the same data;
    /// both stay open for the rest of the workflow run.
    /// </summary>
    [Serializable]
    [ConnectionTypeName("Sage 50 UK")]
    public class Sage50Company : SinglePersistentConnection
    {
        [Category("Company"), DisplayName("Data Path"), Description("The company's data folder (ACCDATA).")]
        public string DataPath { get; set; }

        [Category("Company"), DisplayName("Username"), Description("The Sage 50 user to log in as.")]
        public string Username { get; set; }

        [Category("Company"), DisplayName("Password"), Description("The password of the Sage 50 user.")]
        public string Password { get; set; }

        [Category("Company"), DisplayName("Major Version"), Description("The major version of Sage 50, e.g. 29.")]
        public int MajorVersion { get; set; }

        [Category("Company"), DisplayName("Minor Version"), Description("The minor version of Sage 50.")]
        public int MinorVersion { get; set; }

        [XmlIgnore, Browsable(false)]
        public SDOEngine Engine { get; private set; }

        [XmlIgnore, Browsable(false)]
        public WorkSpace Workspace { get; private set; }

        [XmlIgnore, Browsable(false)]
        public DbConnection DbConnection { get; private set; }

        /// <summary>
        /// The Sage ODBC data source of this version, e.g. SageLine50v29, on the company's data folder.
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public string ConnectionString
        {
            get { return string.Format("DSN=SageLine50v{0};UID={1};PWD={2};DIR={3}", MajorVersion, Username, Password, DataPath); }
        }

        public override string Details => DataPath;

        public Sage50Company()
        {
            Title = "New Sage 50 UK connection";
            Username = "manager";
            Password = string.Empty;
            MajorVersion = 29;
        }

        public override bool IsOpen
        {
            get { return Workspace != null; }
        }

        protected override bool Open(out string message)
        {
            message = string.Empty;
            Engine = new SDOEngine();
            var workspace = (WorkSpace)Engine.Workspaces.Add("Quaberia");
            if (!workspace.Connect(DataPath, Username, Password, "Quaberia"))
            {
                message = Engine.LastError.Text;
                return false;
            }
            Workspace = workspace;
            DbConnection = new OdbcConnection(ConnectionString);
            DbConnection.Open();
            return true;
        }

        public override void Close()
        {
            DbConnection?.Close();
            DbConnection = null;
            Workspace?.Disconnect();
            Workspace = null;
            Engine = null;
        }
    }
}
