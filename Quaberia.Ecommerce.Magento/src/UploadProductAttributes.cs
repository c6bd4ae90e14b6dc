/*
 * Imports product attributes into a Magento site as a workflow upload task. TaskValidation checks
 * that the configured attribute set can be found on the site by ID or by name. UploadRecord
 * handles each record: when a lookup by ID or code finds the attribute it is updated, otherwise it
 * is created. Options are left out of that call and then added one at a time for labels the site
 * does not already have. The option values the site then holds are copied back onto the record.
 * Two private helpers do the attribute and attribute-set lookups over the site session.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Linq;
using System.Xml.XPath;
using Quaberia.Core.Attributes;
using Quaberia.Ecommerce.Magento.XmlRpc;
using Quaberia.Core.Extensions;
using Quaberia.Core.Objects;
using Quaberia.Core.Editors;
using Quaberia.Ecommerce.Magento.OptionProviders;
using Quaberia.Ecommerce.Magento.Objects;

namespace Quaberia.Ecommerce.Magento
{
    [Serializable]
    [Task("Import Product Attributes", "Workflow")]    
    [HelpLink("Import Product Attributes")]
    public class UploadProductAttributes : UploadBase<ProductAttribute>
    {
        /// <summary>
        /// Cast to a string in TaskValidation and matched as a set ID, then as a set name; the
        /// constructor sets it to the static value 4.
        /// </summary>
        [Category("Import Settings"), 
        DisplayName("Attribute Set"),
        Description("ID or name of the attribute set to import to. Leave blank to export all attribute sets"), 
        Editor(typeof(DynamicOptionTypeEditor<ProductAttributeSetOptionProvider, Site>), typeof(UITypeEditor))]
        public QuaberiaObject AttributeSet { get; set; }
        
        public UploadProductAttributes()
            : base("product_attributes")
        {
            this.Name = "Import Product Attributes";
            this.AttributeSet = new QuaberiaObject(QuaberiaObjectType.StaticValue, "4");
            this.PreventReprocessing = false;
        }

        /// <summary>
        /// Returns false when neither lookup finds a set, with a message naming the configured
        /// value; on success the message is empty. The uploaded records are not inspected and the
        /// found id is not used.
        /// </summary>
        protected override bool TaskValidation(List<ProductAttribute> uploadRecordList, out string message)
        {
            bool valid = true;
            message = string.Empty;

            // valiate the attribute set exists
            var attributeSet = new ProductAttributeSet();
            // Both fields get the same value; ProductAttributeSetExists checks set_id first, so the
            // value is compared as an ID first and, if no ID matches, then as a name.
            attributeSet.set_id = (string)AttributeSet;
            attributeSet.name = (string)AttributeSet;

            int id;

            // Each call fetches the full list of attribute sets again, so a name lookup costs a
            // second list request.
            if (!ProductAttributeSetExists(attributeSet, out id) && !ProductAttributeSetExists(new ProductAttributeSet() { name = (string)AttributeSet }, out id))
            {
                valid = false;
                message = string.Format("The attribute set '{0}' provided on the task could not be found on the provided Magento site.", AttributeSet);
            }

            return valid;
        }

        /// <summary>
        /// Returns true when the update call reports success or the create call returns without
        /// throwing. A failed option add is recorded on that option and logged as a warning but
        /// does not change the result. Exceptions from the update or create are rethrown with the
        /// attribute id or code and the original message in the text.
        /// </summary>
        protected override bool UploadRecord(ProductAttribute record)
        {
            bool result = false;
            ProductAttribute productAttributeInfo;

            // When the lookup fails, productAttributeInfo is null, so later every option on the
            // record counts as new.
            if (ProductAttributeExists(record, out productAttributeInfo))
            {
                // update
                try
                {
                    // Taking the site's attribute_id means a record matched only by attribute_code
                    // is updated under the right id, and the option calls below use it too.
                    record.attribute_id = productAttributeInfo.attribute_id;
                    ProductAttributeOption[] options = record.options;
                    // Only null fields are filled from the site copy; an empty but non-null value
                    // on the record is sent as it is.
                    if (record.additional_fields == null)
                    {
                        record.additional_fields = productAttributeInfo.additional_fields;
                    }
                    if (record.apply_to == null)
                    {
                        record.apply_to = productAttributeInfo.apply_to;
                    }
                    if (record.frontend_label == null)
                    {
                        record.frontend_label = productAttributeInfo.frontend_label;
                    }
                    record.options = null;
                    result = ProductAttribute.Update(Site.Url, Site.KeepAlive, Site.HttpAuthUser, Site.HttpAuthPassword, Site.SessionId, productAttributeInfo.attribute_id, record);
                    // Ensure we keep all the options in memory during the ProductAttribute update/create so we can properly check
                    // for existing options and then re-send the options as a list since the options field can't be set as StructFields.
                    record.options = options;
                }
                catch (Exception ce)
                {
                    throw new Exception(string.Format("An error occurred while attempting to update the product attribute with id '{0}' and code '{1}' : {2}", record.attribute_id, record.attribute_code, ce.Message));
                }
            }
            else
            {
                // create
                try
                {
                    // Keep all the options so we can create them after the ProductAttribute is created (since options must be set as a list instead of StructFields, like the rest of the object).
                    ProductAttributeOption[] options = record.options;
                    record.options = null;
                    // The id returned by Create is kept on the record so the option calls below
                    // target the new attribute.
                    record.attribute_id = ProductAttribute.Create(Site.Url, Site.KeepAlive, Site.HttpAuthUser, Site.HttpAuthPassword, Site.SessionId, record);
                    result = true;
                    // Ensure we keep all the options in memory during the ProductAttribute update/create so we can properly check
                    // for existing options and then re-send the options as a list since the options field can't be set as StructFields.
                    record.options = options;
                }
                catch (Exception iat)
                {
                    throw new Exception(string.Format("An error occurred while attempting to create the product attribute with code '{0}' : {1}", record.attribute_code, iat.Message));
                }
            }

            // Holds the labels the attribute had on the site before this update; for a newly
            // created attribute it stays empty.
            List<ProductAttributeOption> activeOptionsList = new List<ProductAttributeOption>();
            if (productAttributeInfo != null && productAttributeInfo.options != null)
            {
                activeOptionsList.AddRange(productAttributeInfo.options);
            }

            bool addOptionResult = false;
            string message = string.Empty;
            List<string> optionsAdded = new List<string>();
            foreach (ProductAttributeOption option in record.options ?? new ProductAttributeOption[0])
            {
                // Check for any new options
                if (!activeOptionsList.Any(t => t.label == option.label)) {
                    addOptionResult = false;
                    message = string.Empty;
                    try
                    {
                        // Each new option is sent with is_default 0, order 0 and a single label
                        // built from option.label; any value already on the record's option is not
                        // sent.
                        ProductAttributeOptionAdd optionToAdd = new ProductAttributeOptionAdd() { is_default = 0, order = 0, label = new ProductAttributeOptionLabel[] { new ProductAttributeOptionLabel(option.label) } };
                        addOptionResult = ProductAttribute.AddOption(Site.Url, Site.KeepAlive, Site.HttpAuthUser, Site.HttpAuthPassword, Site.SessionId, record.attribute_id, optionToAdd);
                    }
                    catch (Exception aoe)
                    {
                        // message and addOptionResult are reset for each option, so an earlier
                        // error text or success value does not carry into the next option.
                        message = string.Format("An error occurred while attempting to add the option value {0} : {1}", option.label, aoe.Message);
                    }
                    // A false return without an exception gets a generic message; either way the
                    // error is attached to the option, a warning is logged and the loop moves on
                    // to the next option.
                    if (!addOptionResult)
                    {
                        if (string.IsNullOrEmpty(message))
                        {
                            message = string.Format("Failed to add the option value {0}", option.label);
                        }
                        option.Errors.Add(new Error("Upload Error", message));
                        this.Parent.Log.Warning(message);
                    }
                    else
                    {
                        // Only labels that were added without error are collected for the value
                        // lookup below.
                        optionsAdded.Add(option.label);
                    }
                }
            }

                // Set the option IDs for any newly created options
                if (ProductAttributeExists(record, out productAttributeInfo))
                {
                    // The attribute is fetched again after the options are added; if that lookup
                    // fails, no values are copied. For each added label, the first record option
                    // with that label receives the value of the first site option with the same
                    // label.
                    foreach (var option in optionsAdded)
                    {
                        ProductAttributeOption optionInfo = null;
                        // Takes only the first matching record option, so when a label appears
                        // twice on the record only the first copy gets a value.
                        using (var enumerator = record.options.Where(t => t.label == option).GetEnumerator())
                        {
                            if (enumerator.MoveNext())
                            {
                                optionInfo = enumerator.Current;
                            }
                        }

                        if (optionInfo != null)
                        {
                            foreach (var attributeOption in productAttributeInfo.options.Where(t => t.label == option))
                            {
                                // The break keeps the first site option with a matching label.
                                optionInfo.value = attributeOption.value; break;
                            }
                        }
                    }
                }

            return result;
        }

        /// <summary>
        /// Looks the attribute up by attribute_id when it is set, otherwise by attribute_code. Any
        /// exception from the lookup, whatever its cause, is read as not found and leaves
        /// productAttributeInfo null.
        /// </summary>
        private bool ProductAttributeExists(ProductAttribute productAttribute, out ProductAttribute productAttributeInfo)
        {
            bool exists = false;
            productAttributeInfo = null;
            try
            {
                string attributeId = !string.IsNullOrEmpty(productAttribute.attribute_id) ? productAttribute.attribute_id : productAttribute.attribute_code;
                productAttributeInfo = ProductAttribute.Info(Site.Url, Site.KeepAlive, Site.HttpAuthUser, Site.HttpAuthPassword, Site.SessionId, attributeId);
                exists = true;
            }
            catch { }
            return exists;
        }

        /// <summary>
        /// Lists every attribute set on each call. When a set_id is given, only ids are compared
        /// and the first match ends the loop. Without one, names are compared and the loop keeps
        /// going, so the last set with that name supplies the id. If neither field is set, nothing
        /// matches.
        /// </summary>
        private bool ProductAttributeSetExists(ProductAttributeSet productAttributeSet, out int id)
        {
            bool exists = false;
            string recordId = string.Empty;
            foreach (ProductAttributeSet set in ProductAttributeSet.List(Site.Url, Site.KeepAlive, Site.HttpAuthUser, Site.HttpAuthPassword, Site.SessionId))
            {
                if (!string.IsNullOrEmpty(productAttributeSet.set_id)) {
                    if (productAttributeSet.set_id == set.set_id)
                    {
                        exists = true;
                        recordId = set.set_id;
                        break;
                    }
                } else {
                    if (!string.IsNullOrEmpty(productAttributeSet.name) && productAttributeSet.name == set.name)
                    {
                        exists = true;
                        recordId = set.set_id;
                    }
                }
            }
            int idValue = 0;
            if (exists)
            {
                // A set_id that does not parse as an integer still returns true, with id left at
                // 0.
                int.TryParse(recordId, out idValue);
            }
            id = idValue;
            return exists;
        }
    }
}
