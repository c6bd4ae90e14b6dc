/*
 * Turns a SystemVariableType into text: either a new GUID or a part of the local date and time.
 */
using System;

namespace Quaberia.Core
{
    #region Namespace: Quaberia.Core.Helpers
    namespace Helpers
    {
        public static class SystemVariableHelper
        {
            public static string GetSystemVariable(SystemVariableType type)
            {
                string systemVariable = string.Empty;

                // Types without a case return an empty string.
                switch (type)
                {
                    case SystemVariableType.Guid:
                        // Each call creates a new GUID, written in the 36-character hyphenated
                        // form.
                        systemVariable = Guid.NewGuid().ToString();
                        break;
                    case SystemVariableType.CurrentDate:
                        // In .NET custom formats, "/" and ":" are replaced by the current
                        // culture's separators, and MMMM and dddd produce month and day names in
                        // that culture. The resulting text therefore depends on the machine's
                        // settings, while dd always gives two digits, for example 05.
                        systemVariable = DateTime.Now.ToString("dd/MM/yyyy");
                        break;
                    case SystemVariableType.CurrentDateTime:
                        systemVariable = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");
                        break;
                    case SystemVariableType.CurrentDay:
                        systemVariable = DateTime.Now.ToString("dd");
                        break;
                    case SystemVariableType.CurrentMonth:
                        systemVariable = DateTime.Now.ToString("MMMM");
                        break;
                    case SystemVariableType.CurrentYear:
                        systemVariable = DateTime.Now.ToString("yyyy");
                        break;
                    case SystemVariableType.CurrentDayName:
                        systemVariable = DateTime.Now.ToString("dddd");
                        break;
                    case SystemVariableType.CurrentLongDate:
                        systemVariable = DateTime.Now.ToString("dddd, d MMMM, yyyy");
                        break;
                }

                return systemVariable;
            }
        }
    }
    #endregion Namespace: Quaberia.Core.Helpers
}
