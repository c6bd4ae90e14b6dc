/*
 * Imports ASNs with their items into Mintsoft's ASN resource, reusing the generic
 * import-with-items base. Before a record is sent, an ASN that names a supplier by code or name
 * but has no supplier ID gets the ID looked up. The lookup uses a supplier list fetched in
 * Initialise and kept for later runs of this instance.
 */
using System.Collections.Generic;
using System.Linq;
using Quaberia.SAAS.Mintsoft.API.Model;
using Quaberia.SAAS.Mintsoft.API.Model.Product;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using ASN = Quaberia.SAAS.Mintsoft.Model.ASN;

namespace Quaberia.SAAS.Mintsoft.Tasks
{
    [Task("Import ASNs", "Workflow")]
    [HelpLink("/mintsoft/import-asns")]
    public class
        ImportASNs :
            BaseMintsoftImportModelWithItemsTask<ASN,
                API.Model.ASN.ASNItem, API.Model.ASN.ASNResponse>
    {
        public ImportASNs()
        {
            Name = "Import ASNs";
        }


        /// <summary>
        /// This is loaded from the API only while it is empty, so a run that fetched no suppliers
        /// tries again on the next run.
        /// </summary>
        private List<ProductSupplier> ProductSupplierCache { get; set; }

        protected override string Resource
        {
            get { return "/api/ASN"; }
        }

        protected override string GetFriendlyIdentifier(ASN record)
        {
            if (!string.IsNullOrEmpty(record.PurchaseOrderReference))
            {
                return record.PurchaseOrderReference;
            }

            // Falls back to the base class's identifier when the purchase order reference is
            // empty.
            return base.GetFriendlyIdentifier(record);
        }

        protected override void Initialise()
        {
            base.Initialise();

            if (ProductSupplierCache == null)
            {
                ProductSupplierCache = new List<ProductSupplier>();
            }

            if (!ProductSupplierCache.Any())
            {
                ProductSupplierCache =
                    GenerateCacheWithPagination<ProductSupplier>(
                        "/api/Product/Suppliers");
            }
        }

        protected override void PrepareRecord(ASN record)
        {
            base.PrepareRecord(record);

            // The lookup is skipped when an ID is already given or no supplier object is supplied.
            // It is also skipped when the chosen match field is empty or the match mode is neither
            // Code nor Name.
            if (!record.ProductSupplierID.HasValue && record.ProductSupplier != null)
            {
                if ((record.MatchProductSupplierOn == API.Enums.MatchProductSupplierOn.Code && !string.IsNullOrEmpty(record.ProductSupplier.Code))
                    || (record.MatchProductSupplierOn == API.Enums.MatchProductSupplierOn.Name && !string.IsNullOrEmpty(record.ProductSupplier.Name)))
                {
                    API.Enums.MatchProductSupplierOn matchOn = record.MatchProductSupplierOn;

                    if (matchOn == API.Enums.MatchProductSupplierOn.Name)
                    {
                        // Matching uses exact, case-sensitive string equality, and the first
                        // supplier in the cached order wins when several share the value.
                        if (ProductSupplierCache.Any(
                                ps =>
                                    ps.Name ==
                                    record.ProductSupplier.Name))
                        {
                            record.ProductSupplierID = ProductSupplierCache
                                .Where(ps =>
                                    ps.Name == record.ProductSupplier.Name).First().ID;
                        }
                    }
                    else
                    {
                        if (ProductSupplierCache.Any(
                                ps =>
                                    ps.Code ==
                                    record.ProductSupplier.Code))
                        {
                            record.ProductSupplierID = ProductSupplierCache
                                .Where(ps =>
                                    ps.Code == record.ProductSupplier.Code).First().ID;
                        }
                    }

                    // This is logged even when no supplier matched, in which case the record is
                    // left with an empty supplier ID.
                    Log.Debug($"The ProductSupplierID has been set to {record.ProductSupplierID}.");
                }
            }
        }
    }
}
