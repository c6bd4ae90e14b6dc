/*
 * Opens a new dialog from a Pop10 record, calls ShowApplication(-1), then writes the order number
 * from ControlValue into the dialog control chosen by Control. UIBase.RunInternal calls it after
 * checking that the application is running.
 */
using System;
using SDOAPPLib;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.Sage.UI.Sage50
{
    [Serializable]
    public class LaunchPurchaseOrder : UIBase
    {
        public LaunchPurchaseOrder()
        {
            Name = "Launch Purchase Order";
        }

        public override void ShowForm(ILog log)
        {
            var orderNo = (string)ControlValue;

            log.Debug($"Opening purchase order #{orderNo}");

            var data = new Pop10();

            var dialog = data.Show(data.Record);

            data.ShowApplication(-1);

            // This needs the dialog returned by Show; casting Control to int gives the index into
            // the dialog's Controls collection.
            dialog.Controls.Item((int)Control).Text = orderNo;
        }
    }
}
