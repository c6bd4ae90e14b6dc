/*
 * A serializable holder for a single error Message string, with no logic.
 */
#region using

using System;

#endregion

namespace Quaberia.CRM.MagneticHQ.Objects {

    /// <summary>
    /// Error class.
    /// </summary>
    [Serializable]
    public class Error {

        #region Public Properties

        public String Message { get; set; }

        #endregion

    }

}
