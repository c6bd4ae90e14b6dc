/*
 * Pushes stock levels to Magento, one Inventory record at a time, through the upload base class.
 * Each record is first matched to a product by SKU, and only a found SKU is updated. A missing SKU
 * or any exception is logged and added to the record's Errors, and the record's result stays
 * false. Reprocessing is allowed here, unlike in the order update task.
 */
using System;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Magento.Helpers;
using Quaberia.Ecommerce.Magento.Objects;

namespace Quaberia.Ecommerce.Magento
{
    [Serializable]
    [Task( "Import Inventory", "Workflow" )]
    [HelpLink( "magento/import-inventory-updates.html" )]
    public class UploadInventory : UploadBase<Inventory>
    {
        public UploadInventory()
            : base( "inventory" )
        {
            Name = "Import Inventory";

            // Set the defaults
            PreventReprocessing = false;
        }

        protected override bool UploadRecord(Inventory inventory)
        {
            var success = false;
            try
            {
                // if the product does not exist, there's no way to update the inventory...
                int productId;
                var skuExists = ProductHelper.ProductExists( inventory.sku, Site, out productId );
                // The id from the lookup is stored on the record even when the SKU was not found.
                inventory.product_id = productId.ToString();

                if ( skuExists )
                {
                    // Magento is addressed by SKU here, and product_id travels only inside the
                    // inventory object.
                    Inventory.Update( Site.Url, Site.KeepAlive, Site.HttpAuthUser, Site.HttpAuthPassword, Site.SessionId, inventory.sku, inventory );
                    success = true;
                    Parent.Log.Debug( string.Format( "Updated inventory for SKU {0} to {1}", inventory.sku, inventory.qty ), LogLevelEnum.Task );
                }
                // failing that, fall over nicely
                else
                {
                    string message = string.Format( "Product with SKU {0} does not exist", inventory.sku );
                    Parent.Log.Error( message );
                    inventory.Errors.Add( new Objects.Error( "Product not found", message ) );
                }
            }
            catch ( Exception ex )
            {
                string message = string.Format( "Unable to set inventory for SKU {0}", inventory.sku );
                // The original exception is kept as the inner exception so the log holds its
                // details, while the record's error carries only its message.
                Parent.Log.Error( new Exception( message, ex ) );
                inventory.Errors.Add( new Objects.Error( "Upload error", message + " - " + ex.Message ) );
            }

            return success;
        }
    }
}
