/*
 * A base class that gives each derived record, such as ContactCompany, an ExternalId string. It
 * holds no other state.
 */
#region using

using System.Xml.Serialization;

using Newtonsoft.Json;

using Quaberia.Core.Objects;
using Quaberia.CRM.MagneticHQ.Objects.Helpers;

#endregion

namespace Quaberia.CRM.MagneticHQ.Objects {

    public class BaseMagneticHQObject {

        #region Public Properties

        public string ExternalId { get; set; }

        #endregion
    }

}
