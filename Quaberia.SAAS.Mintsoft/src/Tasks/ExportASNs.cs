/*
 * Exports ASNs from the Mintsoft ASN list endpoint. Each request always asks for the ASN items,
 * and it adds status, client and warehouse filters only for the settings that hold a value. The
 * rest of the export is left to the generic export base. When a record needs a name, its purchase
 * order reference is used.
 */
using RestSharp;
using System.ComponentModel;
using System.Drawing.Design;
using Quaberia.SAAS.Mintsoft.API.Model;
using Quaberia.SAAS.Mintsoft.DynamicOptionProviders;
using Quaberia.Core.Attributes;
using Quaberia.Core.Editors;
using Quaberia.Core.Objects;
using Model = Quaberia.SAAS.Mintsoft.Model;

namespace Quaberia.SAAS.Mintsoft.Tasks
{
    [Task("Export ASNs", "Workflow")]
    [HelpLink("/mintsoft/export-asns")]
    public class
        ExportASNs : BaseMintsoftExportTask<Model.ASN>
    {
        public ExportASNs()
        {
            Name = "Export ASNs";
        }

        [Category("Mintsoft Settings")]
        [DisplayName("Status")]
        [Description(
            "Optionally filter the result data by status.")]
        [Editor(typeof(DynamicOptionTypeEditor<ASNStatusDynamicOptionProvider, MintsoftConnection>), typeof(UITypeEditor))]
        public QuaberiaObject ASNStatusID { get; set; } =
            new QuaberiaObject(QuaberiaObjectType.StaticValue);

        [Category("Mintsoft Settings")]
        [DisplayName("Client")]
        [Description(
            "Optionally filter the result data by client.")]
        [Editor(typeof(DynamicOptionTypeEditor<ClientDynamicOptionProvider, MintsoftConnection>), typeof(UITypeEditor))]
        public QuaberiaObject ClientID { get; set; } =
            new QuaberiaObject(QuaberiaObjectType.StaticValue);

        [Category("Mintsoft Settings")]
        [DisplayName("Warehouse")]
        [Description(
            "Optionally filter the result data by warehouse.")]
        [Editor(typeof(DynamicOptionTypeEditor<WarehouseDynamicOptionProvider, MintsoftConnection>), typeof(UITypeEditor))]
        public QuaberiaObject WarehouseID { get; set; } =
            new QuaberiaObject(QuaberiaObjectType.StaticValue);

        protected override string Resource => "/api/ASN/List";

        protected override void AssignCustomQueryParameters(RestRequest request)
        {
            // This is sent on every request, so each ASN comes back with its item lines, and no
            // setting turns it off.
            request.AddQueryParameter("IncludeASNItems", "true");

            // An unset filter adds no parameter at all, so leaving all three empty lists ASNs of
            // every status, client and warehouse.
            if (ASNStatusID.HasValue)
            {
                request.AddQueryParameter("ASNStatusId", (string)ASNStatusID);
            }

            if (ClientID.HasValue)
            {
                request.AddQueryParameter("ClientId", (string)ClientID);
            }

            if (WarehouseID.HasValue)
            {
                request.AddQueryParameter("WarehouseId", (string)WarehouseID);
            }
        }

        protected override string GetFriendlyIdentifier(Model.ASN record)
        {
            // An empty or null reference is not final here: GetIdentifier in the base task then
            // falls back to the record ID.
            return record.PurchaseOrderReference;
        }
    }
}
