/*
 * Extension methods read and write Sage Data Objects field values by name. Reads go through
 * LookupField and GetObject, which turn a missing field or a failed read into a bare object
 * sentinel and log the failure when CanLog is set. Most typed getters then fall back to 0, false,
 * '\0', an empty string or DateTime.MinValue instead of throwing. Writes go through SetFieldValue,
 * which shapes the value to the field's type. SetField, CloneFields and SetCustomFields wrap it
 * with the name lookup, null skipping and error handling.
 */
using Microsoft.VisualBasic;
using SageDataObject120;
using System;
using System.Globalization;
using System.Text;
using static Quaberia.Core.RunTime;

namespace WeltaFen.Sage50.Helpers
{
    public static class FieldHelper
    {
        /// <summary>
        /// Returns null instead of throwing whenever Fields.Item fails for the given name, so
        /// callers test for null to detect a missing field.
        /// </summary>
        public static Field LookupField(this Fields fields, string field)
        {
            Field retVal = null;

            try
            {
                // Item takes its key by ref as an object, so the name is boxed into a local first.
                object fieldName = field;
                retVal = fields.Item(ref fieldName);
            }
            catch { }

            return retVal;
        }

        public static object GetObject(this Fields fields, string field)
        {
            // A bare object is the failure sentinel: it is kept when the lookup returns null (the
            // .Value access throws and is caught) or the read fails. GetString tests for exactly
            // this type.
            object tValue = new object();

            try
            {
                tValue = fields.LookupField(field).Value;
            }
            catch (Exception exc)
            {
                if(CanLog)
                {
                    ActiveWorkflow.Log.Error(exc);
                }
            }
            return tValue;
        }

        public static string GetString(this Fields fields, string field)
        {
            string retVal = string.Empty;

            var value = fields.GetObject(field);
            // A null value or the sentinel both give an empty string; any other value uses its own
            // ToString.
            retVal = value != null && value.GetType() != typeof(object) ? value.ToString() : string.Empty;
            value = null;

            return retVal;
        }

        public static double GetDouble(this Fields fields, string field)
        {
            double retVal = 0;

            var value = fields.GetObject(field);
            try
            {
                retVal = Convert.ToDouble(value);
            }
            catch { }

            return retVal;
        }

        /// <summary>
        /// Parses the string form, so text that is not a whole number gives 0: "12.5" fails
        /// int.TryParse and yields 0.
        /// </summary>
        public static int GetInt(this Fields fields, string field)
        {
            int retVal;
            int.TryParse(fields.GetString(field), out retVal);
            return retVal;
        }

        public static short GetShort(this Fields fields, string field)
        {
            short retVal;
            short.TryParse(fields.GetString(field), out retVal);
            return retVal;
        }

        public static byte GetByte(this Fields fields, string field)
        {
            byte retVal;
            byte.TryParse(fields.GetString(field), out retVal);
            return retVal;
        }

        /// <summary>
        /// Any non-zero integer gives true and 0 gives false; text such as "True" fails the integer
        /// parse, becomes 0, and so gives false.
        /// </summary>
        public static bool GetBool(this Fields fields, string field)
        {
            bool retVal = false;

            try
            {
                retVal = Convert.ToBoolean(fields.GetInt(field));
            }
            catch { }

            return retVal;
        }

        /// <summary>
        /// Parses with the current culture and returns null when the text is empty or unparsable,
        /// unlike GetDateTime below, which returns DateTime.MinValue in that case.
        /// </summary>
        public static DateTime? GetNullableDateTime(this Fields fields, string field)
        {
            DateTime date;

            if (DateTime.TryParse(fields.GetString(field), out date))
            {
                return date;
            }
            return null;
        }

        public static DateTime GetDateTime(this Fields fields, string field)
        {
            DateTime date;
            DateTime.TryParse(fields.GetString(field), out date);

            return date;
        }

        /// <summary>
        /// char.TryParse succeeds only for text of exactly one character; an empty or longer value
        /// gives '\0'.
        /// </summary>
        public static char GetChar(this Fields fields, string field)
        {
            char retVal;
            char.TryParse(fields.GetString(field), out retVal);
            return retVal;
        }

        public static long GetLong(this Fields fields, string field)
        {
            long retVal;
            long.TryParse(fields.GetString(field), out retVal);
            return retVal;
        }

        public static float GetFloat(this Fields fields, string field)
        {
            float retVal = 0.0f;

            var value = fields.GetObject(field);
            try
            {
                retVal = Convert.ToSingle(value);
            }
            catch { }

            return retVal;
        }

        /// <summary>
        /// Unlike the other getters this one does not catch: the sentinel from a missing field, or
        /// a value that cannot become T, makes Convert.ChangeType throw to the caller.
        /// </summary>
        public static T GetField<T>(this Fields fields, string field)
        {
            return (T)Convert.ChangeType(fields.GetObject(field), typeof(T));
        }

        /// <summary>
        /// Converts a value into the form the field stores: enums and bools as integers, strings
        /// cut to the field length, text dates parsed as en-GB. A null value throws here, which is
        /// why SetField checks for null first.
        /// </summary>
        public static void SetFieldValue(this Field field, object value)
        {
            // The enum and bool checks come before the field-type checks, so a bool written to a
            // text field is stored as 1 or 0 rather than "True". The (int) unbox only works for
            // enums whose underlying type is int.
            if (value.GetType().IsEnum)
            {
                field.Value = (int)value;
            }
            else if (value.GetType() == typeof(bool))
            {
                field.Value = ((bool)value == true) ? 1 : 0;
            }
            else if (field.Type == VarType.vtypeVarChar)
            {
                // field length
                if (value.ToString().Length > field.Length)
                {
                    // Worked example: "ABCDEF" into a field of length 4 is stored as "ABCD".
                    field.Value = value.ToString().Substring(0, (int)field.Length);
                }
                else
                {
                    field.Value = value;
                }
            }
            else if (field.Type == VarType.vtypeDate || field.Type == VarType.vtypeDateBCD)
            {
                // DateTime values are stored as they are; other dates pass through their string form
                // and are read day-first, so "03/04/2021" becomes 3 April; a value whose text does not parse throws.
                field.Value = value is DateTime ? (DateTime)value : DateTime.Parse(value.ToString(), CultureInfo.CreateSpecificCulture("en-GB").DateTimeFormat);
            }
            else
            {
                field.Value = value;
            }
        }

        /// <summary>
        /// A null value is skipped with no write and no log. An unknown field name is logged and
        /// ignored. Any conversion or write error is logged with the field name and the value's
        /// text and not rethrown.
        /// </summary>
        public static void SetField(this Fields fields, string field, object value)
        {
            try
            {
                if (value != null)
                {
                    var setField = fields.LookupField(field);

                    if (setField == null)
                    {
                        if(CanLog)
                        {
                            ActiveWorkflow.Log.Error("No field with name '" + field + "' could be found.");
                        }
                        return;
                    }

                    SetFieldValue(setField, value);
                }
            }
            catch (Exception e)
            {
                if(CanLog)
                {
                    value = value != null ? value.ToString() : string.Empty;
                    ActiveWorkflow.Log.Error(String.Format("Unable to set field: {0} - {1}", field, value));
                    ActiveWorkflow.Log.Error(e);
                }
            }
        }

        /// <summary>
        /// Copies, by matching name, every non-null source value into a destination field of the
        /// same name. Fields absent from the destination are skipped, and an error on one field is
        /// swallowed so the remaining fields are still copied.
        /// </summary>
        public static void CloneFields(this Fields destinationFields, Fields sourceFields)
        {
            foreach (Field field in sourceFields)
            {
                try
                {
                    if (field.Value != null)
                    {
                        var destinationField = destinationFields.LookupField(field.Name);
                        if (destinationField != null)
                        {
                            destinationField.SetFieldValue(field.Value);
                        }
                    }
                }
                catch (Exception ex)
                {
                    string exception = ex.Message;
                }
            }
        }

        /// <summary>
        /// Each custom field goes through SetField, so null values are skipped and names with no
        /// matching Sage field are only logged.
        /// </summary>
        public static void SetCustomFields(this Fields fields, WeltaFen.Objects.CustomFieldCollection customFields)
        {
            foreach (WeltaFen.Objects.CustomField customField in customFields)
            {
                fields.SetField(customField.Name, customField.Value);
            }
        }
    }
}
