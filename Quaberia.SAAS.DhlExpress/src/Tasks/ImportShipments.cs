/*
 * Imports shipment records through the base import loop, creating one shipment with the API for
 * each record.
 */
using System;
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.SAAS.DhlExpress.Model.CreateShipmentRequest;

namespace Quaberia.SAAS.DhlExpress.Tasks
{
    [Serializable]
    [Task("Import Shipments", "Workflow")]
    [HelpLink("https://docs.quaberia.com/workflow/dhl-express/import-shipments.html")]
    public class ImportShipments : BaseImportTask<Shipment>
    {
        #region Properties

        /// <summary>
        /// Passed unchanged to CreateShipment for every record in the run; it is off by default.
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Strict Validation")]
        [Description("Set to true to enable strict DCT validation of address details, and validation of product and service combinations")]
        public bool StrictValidation { get; set; }

        #endregion

        #region Constructors

        public ImportShipments() : base("shipments")
        {
            Name = "Import Shipments";
            StrictValidation = false;
        }

        #endregion

        #region BaseImportTask Members

        /// <summary>
        /// The API result is stored on the record before the record is written out. Unless it is a
        /// connection error, a thrown error reaches the base loop and fails only this record.
        /// </summary>
        protected override bool ProcessRecord(Shipment record)
        {
            record.Response = Client.Shipment.CreateShipment(record, StrictValidation);
            return true;
        }
        
        #endregion
    }
}
