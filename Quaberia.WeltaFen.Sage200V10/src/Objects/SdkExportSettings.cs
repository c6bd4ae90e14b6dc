/*
 * Export settings that show OpLock in a property grid as editable text. The string property parses
 * numbers into OpLock, or for MAX asks the parent export task for the highest value in Sage, so
 * SetParentSdkExportTask must be called before MAX can work. The numeric OpLock is hidden from the
 * grid, and the string form is left out of XML serialization.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using WeltaFen.Objects;
using Quaberia.Core.Exceptions;

namespace WeltaFen.Sage200V10.Objects
{
    [Serializable]
    public class SdkExportSettings : ExportSettings
    {
        private IBaseSdkExportTask _baseSdkExportTask;

        [Browsable(false)]
        public override long? OpLock { get; set; }

        [Category("Export Settings")]
        [DisplayName("Op Lock")]
        [Description("Used when exporting modified records.")]
        [XmlIgnore]
        public string OpLockString
        {
            get
            {
                // A null OpLock shows as an empty string.
                return OpLock.ToString();
            }
            set
            {
                if (value.Equals("MAX", StringComparison.CurrentCultureIgnoreCase))
                {

                    // With no parent task, or when the task finds no value, MAX leaves OpLock
                    // unchanged and raises no error.
                    if (_baseSdkExportTask != null)
                    {
                        var highestOplock = _baseSdkExportTask.GetHighestOplockValueFromSage();
                        if (highestOplock.HasValue)
                        {
                            OpLock = highestOplock;
                        }
                    }
                }
                else
                {
                    long lockValue;
                    if (long.TryParse(value, out lockValue))
                    {
                        OpLock = lockValue;
                    }
                    else
                    {
                        // Non-numeric input is rejected, and the hint about MAX is added only when
                        // a parent task is set, since only then can the value be looked up.
                        string errorMessage = "The specified value is not valid, enter a numeric value";

                        if (_baseSdkExportTask != null)
                        {
                            errorMessage += " or enter MAX to lookup the current highest value from Sage (the task must be configured with a working Sage 200 Connection)";
                        }

                        throw new QuaberiaException(errorMessage);
                    }
                }
            }
        }

        public void SetParentSdkExportTask(IBaseSdkExportTask baseSdkExportTask)
        {
            _baseSdkExportTask = baseSdkExportTask;
        }

        public SdkExportSettings() {
            _baseSdkExportTask = null;
        }
    }
}
