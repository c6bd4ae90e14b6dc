/*
 * Uploads product images. For each record it resolves the product id, either by parsing product_id
 * or by looking up the sku, and then fetches the product's existing images. Each supplied image
 * that matches an existing one is updated; the rest are created. Matching tries the file name
 * first and then the label. Failures are thrown rather than logged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Common;
using Quaberia.Core.Extensions;
using Quaberia.Ecommerce.Magento.Objects;
using Quaberia.Ecommerce.Magento.Helpers;

namespace Quaberia.Ecommerce.Magento
{
    [Serializable]
    [Task(Consts.Tasks.ImportImages,"Workflow")]
    [HelpLink(Consts.HelpLink.ImportImages)]
    public class UploadImages : UploadBase<ProductMedia>
    {
        public UploadImages()
            : base("images")
        {
            // Common --> Change based on component!
            base.Name = Consts.Tasks.ImportImages;
            PreventReprocessing = false;
        }

        protected override bool UploadRecord(ProductMedia record)
        {
            int productId;

            // product_id takes precedence over sku when both are set; a non-numeric product_id
            // throws without trying the sku.
            if (!string.IsNullOrEmpty(record.product_id))
            {
                if (!int.TryParse(record.product_id, out productId))
                    throw new Exception(string.Format("Unable to parse the product_id. '{0}' is not a valid integer value.", record.product_id));
            }
            else
            {
                // Try to find product by sku
                if (!ProductHelper.ProductExists(record.sku, this.Site, out productId))
                    throw new Exception(string.Format("Product with SKU {0} does not exist", record.sku));
            }

            ProductImageList[] existingImages = ProductImageList.List(this.Site.Url, this.Site.KeepAlive, this.Site.HttpAuthUser, this.Site.HttpAuthPassword, this.Site.SessionId, productId);

            // Writes the resolved id back, so a record found by sku carries its numeric id
            // afterwards.
            record.product_id = productId.ToString();
            foreach (ProductImage image in record.data)
            {
                string fileName;
                if(ImageExists(image,existingImages, out fileName))
                {
                    ProductImage.Update(this.Site.Url, this.Site.KeepAlive, this.Site.HttpAuthUser, this.Site.HttpAuthPassword, this.Site.SessionId, productId, fileName, image);
                    // After an update the image keeps the matched file name. For a label match,
                    // that is the existing image's file rather than the name supplied.
                    image.file.name = fileName;
                }
                else
                {
                    // A new image takes the file name that Create returns.
                    image.file.name = ProductImage.Create(this.Site.Url, this.Site.KeepAlive, this.Site.HttpAuthUser, this.Site.HttpAuthPassword, this.Site.SessionId, productId, image);     
                }
            }
            
            return true;
        }

        /// <summary>
        /// Sets fileName and returns true for the first existing image with the same file name, or
        /// failing that the same label. Example: a supplied image with no file name and label
        /// "Front" matches an existing image labelled "Front" and yields that image's file. Labels
        /// are compared with ==, so a null label matches an existing image whose label is also
        /// null.
        /// </summary>
        private bool ImageExists(ProductImage image, ProductImageList[] existingImages, out string fileName)
        {
            fileName = string.Empty;

            // Try to find image by file name
            if(!string.IsNullOrEmpty(image.file.name))
            {
                foreach (ProductImageList existing in existingImages)
                {
                    if (existing.file == image.file.name)
                    {
                        fileName = image.file.name;
                        return true;
                    }
                }
            }

            // Try to find image by label
            
            foreach (ProductImageList existing in existingImages)
            {
                if (existing.label == image.label)
                {
                    fileName = existing.file;
                    return true;
                }
            }

            return false;
        }
    }
}
