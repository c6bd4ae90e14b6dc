/*
 * Keeps the retired Upload Customers task loadable and configurable with input, success and fail
 * file settings. Running it only logs an error pointing to Import Customers and sets the result to
 * Fail.
 */
using System;
using System.ComponentModel;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.Ecommerce.Shopify
{
    [Serializable]
    public class UploadCustomers : BaseShopifyTask
    {
        [Category("Shopify Settings")]
        [DisplayName("Input File")]
        [Description("The XML file containing the customers to upload")]
        public QuaberiaObject InputFile { get; set; }

        [Category("Shopify Settings")]
        [DisplayName("Success File")]
        [Description("The XML file to output successful uploads to")]
        public QuaberiaObject SuccessFile { get; set; }
        
        [Category("Shopify Settings")]
        [DisplayName("Fail File")]
        [Description("The XML file to output failed uploads to")]
        public QuaberiaObject FailFile { get; set; }

        /// <summary>
        /// Each file setting starts as an empty file-valued object rather than null.
        /// </summary>
        public UploadCustomers()
        {
            Name = "Upload Customers";
            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
        }
        
        protected override QuaberiaObject RunShopifyInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // This runs only after the base class has connected. If the connection is missing or
            // fails, that failure is reported instead and this message never appears.
            log.Error("The Upload Customers task is no longer supported. Please use Import Customers instead.");
            LastResult = ResultCode.Fail;
            // Returns an empty object, matching what the base class returns on its own failure
            // paths.
            return new QuaberiaObject();
        }
    }
}
