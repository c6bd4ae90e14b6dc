/*
 * Copies custom fields between an object that carries a CustomFields collection and a service
 * object, matching public property names without regard to case. Going out, each custom field
 * whose name matches a property on the service object sets that property. Coming in, each service
 * property with no same-named property on the local object becomes a new custom field. The private
 * mapper expands lists, arrays and types outside System namespaces into nested custom fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Quaberia.Ecommerce.CloudCommercePro.Objects;
using Quaberia.Ecommerce.CloudCommercePro.Interfaces;

namespace Quaberia.Ecommerce.CloudCommercePro.Helpers
{
    /// <summary>
    /// T must expose CustomFields through IHasCustomFieldCollection; the service side is handled
    /// only as object through reflection.
    /// </summary>
    public static class SerializeHelper<T> where T: IHasCustomFieldCollection
    {
        #region Public Methods

        public static void MapCustomFieldsToCloudCommercePro(T quaberia, object ccp)
        {
            // A null or empty collection leaves the service object unchanged.
            if(quaberia.CustomFields != null && quaberia.CustomFields.Count > 0)
            {
                PropertyInfo[] ccpProperties = ccp.GetType().GetProperties();

                foreach(CustomField cf in quaberia.CustomFields)
                {
                    // Both names are lowercased, so a field "price" matches a property "Price".
                    string propertyName = cf.Name.ToLower();

                    foreach(PropertyInfo ccpProp in ccpProperties)
                    {
                        if(ccpProp.Name.ToLower() == propertyName)
                        {
                            // Only leaf fields are written; a field with nested children is
                            // matched but skipped. SetValue throws if the value does not fit the
                            // property type.
                            if(cf.CustomFields == null || cf.CustomFields.Count == 0)
                            {
                                ccpProp.SetValue(ccp, cf.Value);
                            }

                            // Stops at the first matching property; fields that match no property
                            // are ignored.
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// quaberia.CustomFields must be non-null whenever an unmatched service property has a
        /// non-null value.
        /// </summary>
        public static void MapCustomFieldsFromCloudCommercePro(object ccp, T quaberia)
        {
            PropertyInfo[] ccpProperties = ccp.GetType().GetProperties();
            PropertyInfo[] quaberiaProperties = quaberia.GetType().GetProperties();

            foreach(PropertyInfo ccpProperty in ccpProperties)
            {
                string propertyName = ccpProperty.Name.ToLower();
                bool found = false;

                // A linear scan over the local properties, using the same lowercase comparison as
                // the outgoing direction.
                for(int i = 0; i < quaberiaProperties.Length; i++)
                {
                    if(quaberiaProperties[i].Name.ToLower() == propertyName)
                    {
                        found = true;
                        break;
                    }
                }

                if(!found)
                {
                    CustomField customField = new CustomField();
                    // The stored name is lowercased, so a property "ShippingMethod" becomes the
                    // field "shippingmethod".
                    customField.Name = propertyName;

                    object value = ccpProperty.GetValue(ccp);

                    if(value == null)
                    {
                        customField.Value = "Could not retrieve custom field value";
                    }
                    else
                    {
                        // Only non-null values are expanded and added to the collection.
                        quaberia.CustomFields.Add(MapCustomFieldFromCloudCommercePro(customField, value));
                    }                    
                }
            }
        }

        #endregion

        #region Private Methods
        
        /// <summary>
        /// Recursively fills customField from value and returns the same instance; children go into
        /// its CustomFields and leaf values into its Value.
        /// </summary>
        private static CustomField MapCustomFieldFromCloudCommercePro(CustomField customField, object value)
        {
            try
            {
                Type t = value.GetType();

                // Only List<T> is matched here; other generic collections fall through to the
                // namespace test. A list of two APIAddress objects gives two children named
                // "APIAddress".
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                {
                    foreach (object valueItem in (IList)value)
                    {
                        CustomField customFieldItem = new CustomField();
                        customFieldItem.Name = valueItem.GetType().Name;
                        customField.CustomFields.Add(MapCustomFieldFromCloudCommercePro(customFieldItem, valueItem));
                    }
                }
                else if (t.IsArray)
                {
                    foreach (object valueItem in (Array)value)
                    {
                        CustomField customFieldItem = new CustomField();
                        customFieldItem.Name = valueItem.GetType().Name;
                        customField.CustomFields.Add(MapCustomFieldFromCloudCommercePro(customFieldItem, valueItem));
                    }
                }
                else if (!t.Namespace.StartsWith("System"))
                {
                    PropertyInfo[] properties = t.GetProperties();

                    // When the field name differs from the type name, as for a property Billing of
                    // type APIAddress, an extra child named after the type is inserted: Billing,
                    // then APIAddress, then its properties. List and array items are already named
                    // after their type, so they take the else branch and avoid a duplicate level.
                    if (!customField.Name.Equals(t.Name))
                    {
                        CustomField customFieldItem = new CustomField();
                        customFieldItem.Name = t.Name;

                        foreach (PropertyInfo p in properties)
                        {
                            CustomField customFieldItemProp = new CustomField();
                            customFieldItemProp.Name = p.Name;
                            // A null property value makes GetType throw in the recursive call;
                            // that call catches it, so the child's Value becomes the exception
                            // message.
                            object pValue = p.GetValue(value);
                            customFieldItem.CustomFields.Add(MapCustomFieldFromCloudCommercePro(customFieldItemProp, pValue));
                        }

                        customField.CustomFields.Add(customFieldItem);
                    }
                    else
                    {
                        foreach (PropertyInfo p in properties)
                        {
                            CustomField customFieldItem = new CustomField();
                            customFieldItem.Name = p.Name;
                            object pValue = p.GetValue(value);
                            customField.CustomFields.Add(MapCustomFieldFromCloudCommercePro(customFieldItem, pValue));
                        }
                    }
                }
                else
                {
                    customField.Value = value.ToString();
                }
            }
            catch(Exception ex)
            {
                // The error message is stored as the value rather than thrown, so the caller still
                // gets the partly built tree.
                customField.Value = ex.Message;
            }

            return customField;
        }

        #endregion
    }
}
