using System;
using Quaberia.Core.Connections;
using Xero.Api.Core;

namespace Quaberia.SAAS.Xero.Objects
{
    /// <summary>
    /// A connection to one Xero organisation that the tasks call the API through.
    /// </summary>
    [Serializable]
    public abstract class BaseXeroConnection : Connection
    {
        /// <summary>Whether the connection holds what a call needs, without calling Xero.</summary>
        public abstract bool IsValid();

        public abstract XeroCoreApi Connect();
    }
}
