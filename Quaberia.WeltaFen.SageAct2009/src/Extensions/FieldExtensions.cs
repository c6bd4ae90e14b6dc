/*
 * Reads and writes ACT entity fields by name, using the DBFieldDescriptor lists held by
 * FieldSingleton. Every get or set first maps the entity to a RecordType, with Contact as the
 * fallback. It then registers that record type with the singleton and scans the type's descriptors
 * for a match on either the real Name or the DisplayName. SetField parses the value's string form
 * for DateTime, Decimal, Boolean and Int32 fields. Lookup and conversion failures are swallowed
 * unless throwException is true. The typed getters read through GetField with throwException left
 * false, then convert the returned object with the matching Get extension.
 */
using System.ComponentModel;
using System;
using Act.Framework;
using Act.Framework.Companies;
using Act.Framework.ComponentModel;
using Act.Framework.Entities;
using Act.Framework.Opportunities;
using WeltaFen.Act2016.Singletons;
using Group = Act.Framework.Groups.Group;
using Quaberia.Core.Extensions;

namespace WeltaFen.SageAct2009.Extensions
{
    internal static class FieldExtensions
    {
        /// <param name="isReal">If true then the name parameter will be the real name as defined in ACT. If not then it will be the display name</param>
        internal static void SetField(this Entity entity, ActFramework actFramework, String name, object value, bool isReal = true, bool throwException = false)
        {
            // A null value makes SetField a no-op even when throwException is true: no lookup runs
            // and no error is raised.
            if (value != null)
            {
                RecordType recordType = entity.GetRecordType();
                // Registration with the singleton happens before the lookup, which reads
                // FieldDescriptors for this same record type.
                Initialize(recordType, actFramework);
                var propDescriptor = LookupFieldDescriptor(recordType, name, isReal);
                if (propDescriptor != null)
                {
                    try
                    {
                        // Picks a conversion from the field's CLR type short name. For example,
                        // value "12.50" on a Decimal field goes through ToString and decimal.Parse
                        // to 12.50m, using the current culture. Any other type, String included,
                        // is handed to SetValue unchanged.
                        switch (propDescriptor.PropertyType.Name)
                        {
                            case "DateTime": propDescriptor.SetValue(entity, DateTime.Parse(value.ToString())); break;
                            case "Decimal": propDescriptor.SetValue(entity, decimal.Parse(value.ToString())); break;
                            case "Boolean": propDescriptor.SetValue(entity, bool.Parse(value.ToString())); break;
                            case "Int32": propDescriptor.SetValue(entity, int.Parse(value.ToString())); break;
                            default: propDescriptor.SetValue(entity, value); break;
                        }
                    }
                    catch (System.Exception ex)
                    {
                        if (throwException)
                        {
                            throw new System.Exception(
                                $"Failed to set the field {name} with value {value} : {ex.Message}", ex);
                        }
                    }
                }
                else if (throwException)
                {
                    throw new System.Exception($"Failed to set the field {name} with value {value}");
                }
            }
        }

        /// <param name="isReal">If true then the name parameter will be the real name as defined in ACT. If not then it will be the display name</param>
        internal static object GetField(this Entity entity, ActFramework actFramework, String name, bool isReal = true, bool throwException = false)
        {
            // Stays null when the field is not found, or when the read fails without
            // throwException.
            object value = null;
            RecordType recordType = entity.GetRecordType();
            Initialize(recordType, actFramework);
            var propDescriptor = LookupFieldDescriptor(recordType, name, isReal);

            if (propDescriptor != null)
            {
                try
                {
                    value = propDescriptor.GetValue(entity);
                }
                catch (System.Exception ex)
                {
                    if (throwException)
                    {
                        throw new System.Exception($"Failed to get the value of field {name} : {ex.Message}", ex);
                    }
                }
            }
            else if (throwException)
            {
                throw new System.Exception($"Failed to get the value of field {name}");
            }

            return value;
        }

        

        /// <summary>
        /// Each typed getter below passes only isReal, so an unknown field or a failed read hands
        /// null to the conversion extension instead of throwing.
        /// </summary>
        internal static string GetString(this Entity entity, ActFramework actFramework, String name, bool isReal = true)
        {
            return entity.GetField(actFramework,
                name, isReal).GetString();
        }

        internal static int GetInt(this Entity entity, ActFramework actFramework, String name, bool isReal = true)
        {
            return entity.GetField(actFramework,
                name, isReal).GetInt();
        }

        internal static long GetLong(this Entity entity, ActFramework actFramework, String name, bool isReal = true)
        {
            return entity.GetField(actFramework,
                name, isReal).GetLong();
        }

        internal static double GetDouble(this Entity entity, ActFramework actFramework, String name,
            bool isReal = true)
        {
            return entity.GetField(actFramework,
                name, isReal).GetDouble();
        }

        internal static decimal
            GetDecimal(this Entity entity, ActFramework actFramework, String name, bool isReal = true)
        {
            return entity.GetField(actFramework,
                name, isReal).GetDecimal();
        }

        internal static short GetShort(this Entity entity, ActFramework actFramework, String name, bool isReal = true)
        {
            return entity.GetField(actFramework,
                name, isReal).GetShort();
        }

        internal static bool GetBool(this Entity entity, ActFramework actFramework, String name, bool isReal = true)
        {
            return entity.GetField(actFramework,
                name, isReal).GetBool();
        }

        internal static DateTime
            GetDateTime(this Entity entity, ActFramework actFramework, String name, bool isReal = true)
        {
            return entity.GetField(actFramework,
                name, isReal).GetDateTime();
        }

        internal static sbyte GetSByte(this Entity entity, ActFramework actFramework, String name, bool isReal = true)
        {
            return entity.GetField(actFramework,
                name, isReal).GetSByte();
        }

        

        /// <summary>
        /// An entity that is not a Company, Group or Opportunity is treated as a Contact, whatever
        /// its actual type.
        /// </summary>
        private static RecordType GetRecordType(this Entity entity)
        {
            RecordType recordType = RecordType.Contact;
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
        /// Resolves a display name to the real field name and the CLR type name. Both outputs stay
        /// empty strings when no display name matches.
        /// </summary>
        private static string LookupFieldName(RecordType recordType, string name, out string typeName)
        {
            string realName = string.Empty;
            typeName = string.Empty;
            var propDescriptor = LookupFieldDescriptor(recordType, name, false);

            if (propDescriptor != null)
            {
                realName = propDescriptor.Name;
                typeName = propDescriptor.PropertyType.Name;
            }

            return realName;
        }

        /// <summary>
        /// Linear, case-sensitive scan that returns the first descriptor matching Name (isReal) or
        /// DisplayName, or null. With duplicate display names the earliest descriptor wins. The
        /// default here is display-name matching, unlike SetField and GetField, which default to
        /// real names.
        /// </summary>
        private static DBFieldDescriptor LookupFieldDescriptor(RecordType recordType, string name,
            bool isReal = false)
        {
            DBFieldDescriptor prop = null;

            foreach (DBFieldDescriptor propDescriptor in FieldSingleton.Instance.FieldDescriptors[recordType])
            {
                if (isReal ? propDescriptor.Name == name : propDescriptor.DisplayName == name)
                {
                    prop = propDescriptor;
                    break;
                }
            }

            return prop;
        }

        /// <summary>
        /// Runs on every get and set, so RegisterType is called repeatedly for the same record type
        /// and framework.
        /// </summary>
        private static void Initialize(RecordType recordType, ActFramework framework)
        {
            FieldSingleton.Instance.RegisterType(recordType, framework);
        }
    }
}
