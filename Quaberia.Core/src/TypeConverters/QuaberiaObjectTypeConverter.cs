/*
 * CanConvertFrom reads the property's current QuaberiaObject through the context and answers from
 * its value kind. ConvertFrom writes text into a clone of that object. ConvertTo builds the
 * display text once, stores it in CachedValue and returns the stored text on later calls. Failures
 * inside CanConvertFrom and ConvertTo are caught, not thrown.
 */
namespace Quaberia.Core.TypeConverters
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Globalization;
    using System.Security.Authentication;
    using Quaberia.Authentication.Core;
    using Quaberia.Core.Extensions;
    using Quaberia.Core.Objects;

    /// <summary>
    /// Grid converter for QuaberiaObject properties. It decides which value kinds accept typed text.
    /// It also builds a one-line display that hides encrypted static values from users without view
    /// access.
    /// </summary>
    public class QuaberiaObjectTypeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            bool flag = false;
            QuaberiaObject instance = null;
            try
            {
                // sourceType is not consulted on this path. The answer depends only on the current
                // object's Type, a missing object is treated as a new QuaberiaObject, and kinds
                // outside the switch stay false.
                instance = (QuaberiaObject) context.PropertyDescriptor.GetValue(context.Instance);
                if (instance == null)
                {
                    instance = new QuaberiaObject();
                }
                switch (instance.Type)
                {
                    case QuaberiaObjectType.StaticValue:
                        if (!instance.UseEncryption)
                        {
                            flag = true;
                            break;
                        }
                        // An encrypted static value accepts typed text only when the user has view
                        // access to encrypted data.
                        flag = RunTime.CheckUserAccess("Encrypted Data", AccessLevel.View, "view encrypted data").Item1;
                        break;

                    case QuaberiaObjectType.VariableValue:
                    case QuaberiaObjectType.ListValue:
                        flag = true;
                        break;

                    case QuaberiaObjectType.FileValue:
                    case QuaberiaObjectType.UriValue:
                    case QuaberiaObjectType.PreviousValue:
                    case QuaberiaObjectType.TaskProperty:
                        flag = false;
                        break;
                }
            }
            catch (Exception exception)
            {
                // On any failure, such as a null context, string input is still allowed. Other
                // source types are refused, and the error is logged when logging is available.
                if (sourceType == typeof(string))
                {
                    flag = true;
                }
                else if (RunTime.CanLog)
                {
                    RunTime.ActiveWorkflow.Log.Error(exception);
                }
            }
            finally
            {
                instance = null;
            }
            return flag;
        }

        /// <summary>
        /// Writes the text into a copy of the object the property holds, so its type and settings
        /// carry over and the grid sees a changed value (Mono's grid raises no PropertyValueChanged
        /// for the object it already holds). Without a context a new object is made. A null value
        /// throws at ToString.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            QuaberiaObject instance = null;
            if (context != null)
            {
                instance = ((QuaberiaObject) context.PropertyDescriptor.GetValue(context.Instance)).Clone();
            }
            if (instance == null)
            {
                instance = new QuaberiaObject();
            }
            instance.Value = value.ToString();
            return instance;
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // Every destination type is reported as supported, though ConvertTo always returns a
            // string.
            return true;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            string str = string.Empty;
            try
            {
                if (value != null)
                {
                    QuaberiaObject quaberiaObject = (QuaberiaObject) value;
                    // The text is built only while CachedValue is null. The access check and the
                    // list count reflect the moment it was built, and later calls reuse that text
                    // as is.
                    if (quaberiaObject.CachedValue == null)
                    {
                        string strValue = string.Empty;
                        int num = 0;
                        if (quaberiaObject.Type == QuaberiaObjectType.ListValue)
                        {
                            // A list shows its count through ICollection, and a null or empty-text
                            // Value counts as 0. A Value that is not an ICollection throws, and
                            // the outer catch turns that into an empty result with nothing cached.
                            if ((quaberiaObject.Value != null) && !string.IsNullOrEmpty(quaberiaObject.Value.ToString()))
                            {
                                num = (quaberiaObject.Value as ICollection).Count;
                            }
                        }
                        else if (quaberiaObject.Value != null)
                        {
                            strValue = quaberiaObject.Value.ToString();
                        }
                        switch (quaberiaObject.Type)
                        {
                            case QuaberiaObjectType.StaticValue:
                                if (quaberiaObject.UseEncryption && !RunTime.CheckUserAccess("Encrypted Data", AccessLevel.View, "view encrypted data").Item1)
                                {
                                    str = "(Encrypted Data)";
                                    break;
                                }
                                str = strValue;
                                break;

                            case QuaberiaObjectType.VariableValue:
                            {
                                // strValue is the stored Value text and varStr is the object's own
                                // string conversion. So a Value of Path that converts to out shows
                                // (Variable: Path = 'out').
                                string varStr = (string) quaberiaObject;
                                str = string.Format("(Variable: {0} = '{1}')", strValue, varStr);
                                break;
                            }
                            case QuaberiaObjectType.FileValue:
                            case QuaberiaObjectType.UriValue:
                            case QuaberiaObjectType.TaskProperty:
                                str = strValue;
                                break;

                            case QuaberiaObjectType.PreviousValue:
                                // A fixed label. The object's Value is not shown.
                                str = "(Output from previous task)";
                                break;

                            case QuaberiaObjectType.ListValue:
                                // Example: a three-item list shows (List: 3).
                                str = string.Format("(List: {0})", num);
                                break;
                        }
                        // Any kind outside the switch caches an empty string.
                        quaberiaObject.CachedValue = str;
                    }
                    else
                    {
                        str = quaberiaObject.CachedValue;
                    }
                }
            }
            catch (Exception)
            {
            }
            // A null value or a failure gives an empty string.
            return str;
        }
    }
}
