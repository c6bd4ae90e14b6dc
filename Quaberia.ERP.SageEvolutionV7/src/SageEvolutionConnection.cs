using System;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;

namespace Quaberia.ERP.SageEvolutionV7
{
    /// <summary>
    /// The Sage 200 Evolution company a task works in: the company database named by its folder.
    /// </summary>
    [Serializable]
    [ConnectionTypeName("Sage 200 Evolution Version 7")]
    [HelpLink(Consts.HelpLink.Connection)]
    public class SageEvolutionConnection : Connection
    {
        public string CompanyDatabase { get; set; }

        public override bool TestConnection(out string errorMsg)
        {
            try
            {
                Connect();
                errorMsg = string.Empty;
                return true;
            }
            catch (ConnectionException ex)
            {
                errorMsg = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Opens the company database for the SDK calls that follow.
        /// </summary>
        public void Connect()
        {
            if (string.IsNullOrEmpty(CompanyDatabase))
                throw new ConnectionException(Consts.Error.ConnectionInvalid, this);
            try
            {
                Pastel.Evolution.DatabaseContext.CreateConnection(CompanyDatabase);
            }
            catch (Exception ex)
            {
                throw new ConnectionException($"Failed to connect to the {Consts.SystemName} company '{CompanyDatabase}': {ex.Message}", this);
            }
        }
    }
}
