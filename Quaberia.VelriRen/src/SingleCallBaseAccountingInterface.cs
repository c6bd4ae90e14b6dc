/*
 * Base for tasks that make one call to the VelriRen accounting interface and save the reply to a
 * file. After BaseVelriRenTask has set Connection, RunInternalVelriRenBase opens OutputFile and
 * passes four things to AccountingHelper.ExecuteMethod: the connection, the subclass's Method
 * name, its parameter list and the stream. It sets Success or Fail from the call's result.
 */
using System;
using System.ComponentModel;
using Quaberia.VelriRen.Helpers;
using Quaberia.Core;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.VelriRen
{
    [Serializable]
    public abstract class SingleCallBaseAccountingInterface : BaseVelriRenTask
    {
        #region Properties
        [Category("Velriren Settings"),
         DisplayName("Output File"),
         Description("The file to save the exported records to.")]
        public QuaberiaObject OutputFile { get; set; }
        #endregion Properties

        public SingleCallBaseAccountingInterface(string typeName)
        {
            this.Name = "Download Base";

            // typeName only shapes the default file name; for example, orders gives
            // velriren_accounting_interface_orders.xml.
            this.OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"velriren_accounting_interface_{typeName}.xml");
        }

        protected abstract string Method();
        protected abstract string GetParamList();
        protected override QuaberiaObject RunInternalVelriRenBase(IProgress progress, ILog log, QuaberiaObject input)
        {

            using (var outputStream = this.OutputFile.OpenWrite("Output File", false, null, true))
            {
                string errorMessage;
                var result = AccountingHelper.ExecuteMethod(this.Connection, this.Method(), this.GetParamList(), outputStream, out errorMessage, false);

                if (result)
                {
                    this.LastResult = ResultCode.Success;
                }
                else
                {
                    log.Error($"An error occurred while attempting to call the VelriRen Accounting Interface API : {errorMessage}");
                    this.LastResult = ResultCode.Fail;
                }


            }

            // The output file is returned even when the call failed.
            return this.OutputFile.ToTaskReturnFile();
        }
    }
}
