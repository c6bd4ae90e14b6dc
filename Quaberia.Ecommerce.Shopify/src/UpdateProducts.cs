/*
 * Keeps the retired Update Products task loadable and configurable with input, success and fail
 * file settings. Running it only logs that the task is no longer supported and sets the result to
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
    public class UpdateProducts : BaseShopifyTask
    {
        [Category("Shopify Settings")]
        [DisplayName("Input File")]
        [Description("The XML file containing the product updates")]
        public QuaberiaObject InputFile { get; set; }

        [Category("Shopify Settings")]
        [DisplayName("Success File")]
        [Description("The XML file to output successful updates to")]
        public QuaberiaObject SuccessFile { get; set; }
        
        [Category("Shopify Settings")]
        [DisplayName("Fail File")]
        [Description("The XML file to output failed updates to")]
        public QuaberiaObject FailFile { get; set; }

        /// <summary>
        /// Each file setting starts as an empty file-valued object rather than null.
        /// </summary>
        public UpdateProducts()
        {
            Name = "Update Products";
            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
        }
        
        protected override QuaberiaObject RunShopifyInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // Reached only after a successful connection; a missing or failing connection fails
            // earlier in the base class with its own message. Unlike the customer tasks, the
            // message names no replacement task.
            log.Error("The Update Products task is no longer supported");
            LastResult = ResultCode.Fail;
            // Returns an empty object, matching the base class failure paths.
            return new QuaberiaObject();
        }
    }
}
