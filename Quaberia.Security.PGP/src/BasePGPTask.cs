/*
 * Shared base for the PGP encrypt and decrypt tasks: it holds the connection pointer chosen by the
 * user and, through Connect, turns it into the PGPKeys whose key files and passphrase the derived
 * tasks then read.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Exceptions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.Security.PGP
{
    [Serializable]
    [SystemAttribute("Security", "PGP")]
    public abstract class BasePGPTask : Task, ILicense
    {
        internal PGPKeys Keys { get; private set; }

        #region Properties

        [Category(Consts.PGPSettings)]
        [DisplayName("Connection")]
        [Description("The PGP Asymmetric keys to use to encrypt or decrypt files.")]
        [Editor(typeof(ConnectionTypeEditor<PGPKeys>), typeof(UITypeEditor))]
        public ConnectionPointer<PGPKeys> ConnectionPointer { get; set; }

        #endregion

        #region Constructor

        public BasePGPTask()
        {
            this.ConnectionPointer = new ConnectionPointer<PGPKeys>();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Must be called before Keys is read. It resolves the pointer through the parent's
        /// connection service and returns false when no connection comes back.
        /// </summary>
        internal bool Connect()
        {
            this.Keys = this.ConnectionPointer.GetConnection(this.Parent.ConnectionService);
            return this.Keys != null;
        }

        #endregion
    }
}
