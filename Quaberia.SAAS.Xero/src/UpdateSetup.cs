/*
 * Follows the same flow as the create task, but passes the Setup to Xero's setup update call;
 * reading, error handling and output all happen in BaseSetup.
 */
using System;
using Quaberia.Core.Attributes;
using Xero.Api.Core.Model.Setup;

namespace Quaberia.SAAS.Xero
{
    [Serializable]
    [Task("Update Setup", "Workflow")]
    [HelpLink("xero/update-chart-of-accounts.html")]
    public class UpdateSetup : BaseSetup
    {
        #region Constructors

        public UpdateSetup() : base()
        {
            Name = "Update Setup";
        }

        #endregion Constructors

        #region SetupCall

        protected override ImportSummary SetupCall(Setup setup)
        {
            return XeroApi.Setup.Update(setup);
        }

        #endregion SetupCall
    }
}
