namespace Quaberia.VelriRen.Objects.Rest
{
    using Newtonsoft.Json;
    using System.Xml.Serialization;

    #region TeamRole
    /// <summary>
    /// Quaberia.VelriRen.Objects.Rest.TeamRole.
    /// Object which represents VelriRen REST /company/teamRoles/ API endpoint.
    /// </summary>
    [RestApiResource("/company/teamRoles")]
    public class TeamRole : BaseVelriRenRestObject
    {
        #region Properties

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string name { get; set; }

        #endregion
    }

    #endregion
}
