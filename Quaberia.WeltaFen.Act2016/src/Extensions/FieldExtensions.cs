/*
 * Reads and writes fields on ACT! entities by name, optionally translating a display name into the
 * real field name and type first. With isReal false, SetField and GetField work out the record
 * type from the entity's runtime class, register that type with the shared FieldSingleton for the
 * given framework, and search its field descriptors by display name. SetField then parses the
 * value to match the descriptor's CLR type. The typed getters all go through GetField with
 * exceptions suppressed and convert its result with conversion extensions from Quaberia.Core.
 */
using System;
using System.ComponentModel;
using Act.Framework;
using Act.Framework.ComponentModel;
using Act.Framework.Entities;
using Act.Framework.MutableEntities;
using Act.Framework.Opportunities;
using WeltaFen.Act2016.Singletons;
using Quaberia.Core.Extensions;

namespace WeltaFen.Act2016.Extensions
{
    static class FieldExtensions
    {
        /// <summary>
        /// A null value is ignored, so this can never clear a field. When isReal is true the name
        /// is used as given and typeName stays empty, so the value is written unchanged through the
        /// default branch. Any failure, including a parse failure, is swallowed unless
        /// throwException is set, in which case it is rethrown wrapped with the field name and
        /// value.
        /// </summary>
        internal static void SetField(this MutableEntity entity, ActFramework actFramework, string name, object value, bool isReal = true, bool throwException = false)
        {
            if (value != null)
            {
                var typeName = string.Empty;

                if (!isReal)
                {
                    var recordType = entity.GetRecordType();
                    FieldExtensions.Initialize(recordType, actFramework);
                    // Swaps the display name for the descriptor's real name; if no descriptor has
                    // that display name, both name and typeName come back empty.
                    name = LookupFieldName(recordType, name, out typeName);
                }

                try
                {
                    // Matches the short CLR name of the descriptor's property type. For example, a
                    // Decimal descriptor turns the string "12.50" into 12.50m through
                    // value.ToString() and decimal.Parse, which follow the current culture.
                    // Unlisted types such as String get the value unchanged.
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
                    if (throwException)
                        throw new Exception(string.Format("Failed to set the field {0} with value {1} : {2}", name, value, ex.Message), ex);
                }
            }
        }

        /// <summary>
        /// Returns null when the read fails and throwException is false. With isReal false the
        /// looked-up type is discarded and only the translated name is used.
        /// </summary>
        internal static object GetField(this MutableEntity entity, ActFramework actFramework, string name, bool isReal = true, bool throwException = false)
        {
            object result = null;

            if (!isReal)
            {
                var typeName = string.Empty;

                var recordType = entity.GetRecordType();
                FieldExtensions.Initialize(recordType, actFramework);
                name = LookupFieldName(recordType, name, out typeName);
            }
            try
            {
                result = entity.Fields[name, true];
            }
            catch (Exception ex)
            {
                if (throwException)
                    throw new Exception(string.Format("Failed to get the value of field {0} : {1}", name, ex.Message), ex);
            }

            return result;
        }

        internal static string GetString(this MutableEntity entity, ActFramework actFramework, string name, bool isReal = true)
        {
            // No throwException is passed, so a failed read hands null to the conversion extension
            // instead of throwing here; the other typed getters follow the same pattern.
            return GetField(entity, actFramework, name, isReal).GetString();
        }

        internal static int GetInt(this MutableEntity entity, ActFramework actFramework, string name, bool isReal = true)
        {
            return GetField(entity, actFramework, name, isReal).GetInt();
        }

        internal static long GetLong(this MutableEntity entity, ActFramework actFramework, string name, bool isReal = true)
        {
            return GetField(entity, actFramework, name, isReal).GetLong();
        }

        internal static double GetDouble(this MutableEntity entity, ActFramework actFramework, string name, bool isReal = true)
        {
            return GetField(entity, actFramework, name, isReal).GetDouble();
        }

        internal static decimal GetDecimal(this MutableEntity entity, ActFramework actFramework, string name, bool isReal = true)
        {
            return GetField(entity, actFramework, name, isReal).GetDecimal();
        }

        internal static short GetShort(this MutableEntity entity, ActFramework actFramework, string name, bool isReal = true)
        {
            return GetField(entity, actFramework, name, isReal).GetShort();
        }

        internal static bool GetBool(this MutableEntity entity, ActFramework actFramework, string name, bool isReal = true)
        {
            return GetField(entity, actFramework, name, isReal).GetBool();
        }

        internal static DateTime GetDateTime(this MutableEntity entity, ActFramework actFramework, string name, bool isReal = true)
        {
            return GetField(entity, actFramework, name, isReal).GetDateTime();
        }

        internal static sbyte GetSByte(this MutableEntity entity, ActFramework actFramework, string name, bool isReal = true)
        {
            return GetField(entity, actFramework, name, isReal).GetSByte();
        }

        static RecordType GetRecordType(this Entity entity)
        {
            // Any entity that is not a Company, Group or Opportunity is treated as a Contact, and
            // the result decides whose descriptors the display-name lookup searches.
            var result = RecordType.Contact;

            if (entity is Act.Framework.Companies.Company)
            {
                result = RecordType.Company;
            }
            else if (entity is Act.Framework.Groups.Group)
            {
                result = RecordType.Group;
            }
            else if (entity is Opportunity)
            {
                result = RecordType.Opportunity;
            }

            return result;
        }

        static string LookupFieldName(RecordType recordType, string name, out string typeName)
        {
            var result = string.Empty;
            typeName = string.Empty;

            var descriptor = FieldExtensions.LookupFieldDescriptor(recordType, name);

            if (descriptor != null)
            {
                result = descriptor.Name;
                typeName = descriptor.PropertyType.Name;
            }
            return result;
        }

        /// <summary>
        /// Returns the first descriptor for the record type whose display name (or real name when
        /// isReal is true) equals name exactly, or null if none does. Both callers leave isReal
        /// false, and both run Initialize first so the record type is registered.
        /// </summary>
        static DBFieldDescriptor LookupFieldDescriptor(RecordType recordType, string name, bool isReal = false)
        {
            DBFieldDescriptor result = null;

            foreach (var field in FieldSingleton.Instance.FieldDescriptors[recordType])
            {
                if (isReal ? field.Name == name : field.DisplayName == name)
                {
                    result = field;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Registers the record type with the shared FieldSingleton using the caller's framework.
        /// SetField and GetField call it before every display-name lookup.
        /// </summary>
        static void Initialize(RecordType recordType, ActFramework framework)
        {
            FieldSingleton.Instance.RegisterType(recordType, framework);
        }
    }
}
