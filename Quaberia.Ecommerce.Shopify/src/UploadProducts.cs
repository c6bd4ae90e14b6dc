/*
 * Keeps input, success and fail file settings as properties. Running it only logs an error, marks
 * the result as Fail and returns an empty object. None of the three files is ever read or written.
 */
using System;
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.Ecommerce.Shopify
{
    [Serializable]
    public class UploadProducts : BaseShopifyTask
    {
        [Category("Shopify Settings"), DisplayName("Input File")]
        [Description("The XML file containing the products to upload")]
        public QuaberiaObject InputFile { get; set; }

        [Category("Shopify Settings"), DisplayName("Success File")]
        [Description("The XML file to output successful uploads to")]
        public QuaberiaObject SuccessFile { get; set; }

        [Category("Shopify Settings"), DisplayName("Fail File")]
        [Description("The XML file to output failed uploads to")]
        public QuaberiaObject FailFile { get; set; }

        public UploadProducts()
        {
            Name = "Upload Products";
            // All three settings start as empty file-valued objects, so the properties are never
            // null when shown or saved.
            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
        }

        protected override QuaberiaObject RunShopifyInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            log.Error("The Upload Products task is no longer supported");
            // Setting Fail makes the run's result report failure, not just the log entry above.
            LastResult = ResultCode.Fail;
            return new QuaberiaObject();
        }
    }
}
