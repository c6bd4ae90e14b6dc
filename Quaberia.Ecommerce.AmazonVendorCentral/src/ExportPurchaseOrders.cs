/*
 * Exports Amazon Vendor Central purchase orders. It presets an auto mapping from EDI purchase
 * orders to Quaberia XML sales orders and runs the shared export over remote files matching
 * "*850.*". On return it hands back the output directory.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.IO;
using EdiFabric.Framework.InterchangeEnvelopes.Edifact;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Helpers;
using Quaberia.Core.Progress;
using Quaberia.Ecommerce.AmazonVendorCentral.Objects;
using Quaberia.Internet.Sftp;
using Quaberia.Tasks.Objects;
using Quaberia.Tasks.UI;

namespace Quaberia.Ecommerce.AmazonVendorCentral
{
    [TaskAttribute("Export Purchase Orders", "Workflow")]
    [HelpLink("amazon-vendor-central/export-purchase-orders.html")]
    public class ExportPurchaseOrders : ExportBase
    {
        public ExportPurchaseOrders()
            : base("Purchase Orders")
        {
            Name = "Export Purchase Orders";

            // Default mapping for this task; InputEditingEnabled is false, and the input and
            // output formats and types are fixed to purchase orders and sales orders.
            AutoMapping = new AutoMapperConfig
            {
                InputEditingEnabled = false,
                InputFormat = "Amazon Vendor Central (EDI)",
                InputType = "Purchase Orders",
                OutputFormat = "Quaberia XML",
                OutputType = "Sales Orders"
            };
        }

        protected override QuaberiaObject RunAmazonVendorCentralInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            QuaberiaObject output = new QuaberiaObject(QuaberiaObjectType.UriValue);

            try
            {
                // ExportAndTransformFiles handles its own errors, so this catch only sees
                // exceptions that escape it.
                ExportAndTransformFiles("*850.*", input);
                // The output directory object is returned even when individual files failed.
                output = OutputDirectory;
            }
            catch (Exception e)
            {
                Parent.Log.Error(e);
                LastResult = ResultCode.Fail;
                ErrorCount = 1;
            }

            progress.Complete();
            return output;
        }
    }
}
