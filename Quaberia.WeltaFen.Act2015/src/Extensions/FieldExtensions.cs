using Act.Framework;
using Act.Framework.ComponentModel;
using Act.Framework.Companies;
using Act.Framework.Entities;
using Act.Framework.Groups;
using Act.Framework.MutableEntities;
using Act.Framework.Opportunities;
using System;
using WeltaFen.Act2016.Singletons;
using Quaberia.Core.Extensions;

namespace WeltaFen.Act2015.Extensions
{
    /// <summary>
    /// Fields can be named by column name (isReal) or by display name, which is resolved through
    /// the shared field cache.
    /// </summary>
    internal static class FieldExtensions
    {
        /// <summary>
        /// Sets the field value
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="name"></param>
        /// <param name="value"></param>
        /// <param name="isReal"></param>
        internal static void SetField(this MutableEntity entity, ActFramework actFramework, string name, object value, bool isReal = true, bool throwException = false)
        {
            // A null value is ignored, so these methods can never clear a field.
            if (value != null)
            {
                string typeName = string.Empty;
                // With a real column name typeName stays empty, so the value is written as given
                // without parsing.
                if (!isReal)
                {
                    RecordType recordType = entity.GetRecordType();
                    Initialize(recordType, actFramework);
                    // If no display name matches, the name becomes empty and the write below fails
                    // inside the try.
                    name = LookupFieldName(recordType, name, out typeName);
                }

                try
                {
                    switch (typeName)
                    {
                        case "DateTime":
                            entity.Fields[name, true] = DateTime.Parse(value.ToString());
                            break;
                        case "Decimal":
                            entity.Fields[name, true] = decimal.Parse(value.ToString());
                            break;
                        case "Boolean":
                            entity.Fields[name, true] = bool.Parse(value.ToString());
                            break;
                        case "Int32":
                            entity.Fields[name, true] = int.Parse(value.ToString());
                            break;
                        default:
                            entity.Fields[name, true] = value;
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // By default a failed write is dropped silently; only throwException reports
                    // it.
                    if (throwException)
                    {
                        throw new Exception(string.Format("Failed to set the field {0} with value {1} : {2}", name, value, ex.Message), ex);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the field value
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="actFramework"></param>
        /// <param name="name"></param>
        /// <param name="isReal"></param>
        /// <param name="throwException"></param>
        /// <returns></returns>
        internal static object GetField(this MutableEntity entity, ActFramework actFramework, string name, bool isReal = true, bool throwException = false)
        {
            object ovalue = null;
            // A display name is turned into a column name here; the type it finds is not used when
            // reading.
            if (!isReal)
            {
                string typeName = string.Empty;
                RecordType recordType = entity.GetRecordType();
                Initialize(recordType, actFramework);
                name = LookupFieldName(recordType, name, out typeName);
            }

            try
            {
                ovalue = entity.Fields[name, true];
            }
            catch (Exception ex)
            {
                // With throwException false a failed read returns null, which the typed getters
                // below then convert.
                if (throwException)
                {
                    throw new Exception(string.Format("Failed to get the value of field {0} : {1}", name, ex.Message), ex);
                }
            }

            return ovalue;
        }

        /// <summary>
        /// Gets the field value
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="actFramework"></param>
        /// <param name="name"></param>
        /// <param name="isReal"></param>
        /// <returns></returns>
        internal static string GetString(this MutableEntity entity, ActFramework actFramework, string name, bool isReal = true)
        {
            // These typed getters never pass throwException, so an unknown field shows up as a
            // converted null.
            return GetField(entity, actFramework, name, isReal).GetString();
        }

        /// <summary>
        /// Gets the field value
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="actFramework"></param>
        /// <param name="name"></param>
        /// <param name="isReal"></param>
        /// <returns></returns>
        internal static int GetInt(this MutableEntity entity, ActFramework actFramework, string name, bool isReal = true)
        {
            return GetField(entity, actFramework, name, isReal).GetInt();
        }

        /// <summary>
        /// Gets the field value
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="actFramework"></param>
        /// <param name="name"></param>
        /// <param name="isReal"></param>
        /// <returns></returns>
        internal static long GetLong(this MutableEntity entity, ActFramework actFramework, string name, bool isReal = true)
        {
            return GetField(entity, actFramework, name, isReal).GetLong();
        }

        /// <summary>
        /// Gets the field value
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="actFramework"></param>
        /// <param name="name"></param>
        /// <param name="isReal"></param>
        /// <returns></returns>
        internal static double GetDouble(this MutableEntity entity, ActFramework actFramework, string name, bool isReal = true)
        {
            return GetField(entity, actFramework, name, isReal).GetDouble();
        }

        /// <summary>
        /// Gets the field value
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="actFramework"></param>
        /// <param name="name"></param>
        /// <param name="isReal"></param>
        /// <returns></returns>
        internal static decimal GetDecimal(this MutableEntity entity, ActFramework actFramework, string name, bool isReal = true)
        {
            return GetField(entity, actFramework, name, isReal).GetDecimal();
        }

        /// <summary>
        /// Gets the field value
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="actFramework"></param>
        /// <param name="name"></param>
        /// <param name="isReal"></param>
        /// <returns></returns>
        internal static short GetShort(this MutableEntity entity, ActFramework actFramework, string name, bool isReal = true)
        {
            return GetField(entity, actFramework, name, isReal).GetShort();
        }

        /// <summary>
        /// Gets the field value
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="actFramework"></param>
        /// <param name="name"></param>
        /// <param name="isReal"></param>
        /// <returns></returns>
        internal static bool GetBool(this MutableEntity entity, ActFramework actFramework, string name, bool isReal = true)
        {
            return GetField(entity, actFramework, name, isReal).GetBool();
        }

        /// <summary>
        /// Gets the field value
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="actFramework"></param>
        /// <param name="name"></param>
        /// <param name="isReal"></param>
        /// <returns></returns>
        internal static DateTime GetDateTime(this MutableEntity entity, ActFramework actFramework, string name, bool isReal = true)
        {
            return GetField(entity, actFramework, name, isReal).GetDateTime();
        }

        /// <summary>
        /// Gets the field value
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="actFramework"></param>
        /// <param name="name"></param>
        /// <param name="isReal"></param>
        /// <returns></returns>
        internal static sbyte GetSByte(this MutableEntity entity, ActFramework actFramework, string name, bool isReal = true)
        {
            return GetField(entity, actFramework, name, isReal).GetSByte();
        }

        /// <summary>
        /// Gets the record type of the given entity
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        private static RecordType GetRecordType(this Entity entity)
        {
            // Set it up as a contact by default
            RecordType recordType = RecordType.Contact;

            // Determine which type of entity we are dealing with from the passed parameter
            if (entity is Company)
            {
                recordType = RecordType.Company;
            }
            else if (entity is Group)
            {
                recordType = RecordType.Group;
            }
            else if (entity is Opportunity)
            {
                recordType = RecordType.Opportunity;
            }
            return recordType;
        }

        /// <summary>
        /// Lookups the field name that relates to the actual column in the database
        /// </summary>
        /// <param name="recordType"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        private static string LookupFieldName(RecordType recordType, string name, out string typeName)
        {
            // Find the field name
            string fieldName = string.Empty;
            typeName = string.Empty;
            DBFieldDescriptor dBFieldDescriptor = LookupFieldDescriptor(recordType, name);

            // An unknown display name gives an empty field name and empty type name, not null.
            if (dBFieldDescriptor != null)
            {
                fieldName = dBFieldDescriptor.Name;
                typeName = dBFieldDescriptor.PropertyType.Name;
            }
            return fieldName;
        }

        /// <summary>
        /// Gets the field descriptor from the record type and display name provided
        /// </summary>
        /// <param name="recordType"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        private static DBFieldDescriptor LookupFieldDescriptor(Act.Framework.RecordType recordType, string name, bool isReal = false)
        {
            DBFieldDescriptor dBFieldDescriptor = null;

            // Find the field in the list of available field descriptors
            foreach (DBFieldDescriptor fieldDescriptor in FieldSingleton.Instance.FieldDescriptors[recordType])
            {
                // Look for the correct field by its name or its display name
                if (isReal ? fieldDescriptor.Name == name : fieldDescriptor.DisplayName == name)
                {
                    dBFieldDescriptor = fieldDescriptor;
                    break;
                }
            }
            return dBFieldDescriptor;
        }

        /// <summary>
        /// Initializes the cache for the record type
        /// </summary>
        /// <param name="recordType"></param>
        /// <param name="framework"></param>
        private static void Initialize(RecordType recordType, ActFramework framework)
        {
            // The cache is registered before every lookup so descriptors for this record type
            // exist before the search runs.
            FieldSingleton.Instance.RegisterType(recordType, framework);
        }
    }
}
