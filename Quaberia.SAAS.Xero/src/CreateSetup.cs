/*
 * Task that sends the Setup read from the input file to Xero's setup create call and lets
 * BaseSetup write the returned summary.
 */
using System;
using Quaberia.Core.Attributes;
using Xero.Api.Core.Model.Setup;

namespace Quaberia.SAAS.Xero
{
    [Serializable]
    [Task("Create Setup", "Workflow")]
    [HelpLink("xero/create-chart-of-accounts.html")]
    public class CreateSetup : BaseSetup
    {
        #region Constructors

        public CreateSetup() : base()
        {
            Name = "Create Setup";
        }

        #endregion Constructors

        #region SetupCall

        protected override ImportSummary SetupCall(Setup setup)
        {
            return XeroApi.Setup.Create(setup);
        }

        #endregion SetupCall
    }
}
