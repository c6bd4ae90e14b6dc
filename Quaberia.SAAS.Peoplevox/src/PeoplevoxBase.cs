using System;
using Quaberia.Core;
using Quaberia.Core.Objects;
using System.ComponentModel;
using System.Drawing.Design;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Attributes;
using Quaberia.Core.Editors;
using Quaberia.Core.Connections;
using Quaberia.SAAS.Peoplevox.Helpers;

namespace Quaberia.SAAS.Peoplevox
{
    /// <summary>
    /// Base for every Peoplevox task: resolves the selected connection, connects, runs the derived
    /// task and maps the outcome to a result code.
    /// </summary>
    [System("WMS", "Peoplevox")]
    public abstract class PeoplevoxBase : Task, ILicense, IConvertableConnectionTask<PeoplevoxConnection>
    {
        #region Members

        /// <summary>
        /// The Peoplevox connection pointer.
        /// </summary>
        [Category("Connection Settings"), DisplayName("Peoplevox Connection"), Description("The connection details for Peoplevox."), Editor(typeof(ConnectionTypeEditor<PeoplevoxConnection>), typeof(UITypeEditor))]
        public ConnectionPointer<PeoplevoxConnection> ConnectionPointer { get; set; }

        /// <summary>
        /// The serialization
        /// </summary>
        protected PeoplevoxSerializeHelper _serializeHelper;

        /// <summary>
        /// The log object.
        /// </summary>
        protected ILog Log;

        /// <summary>
        /// The progress object.
        /// </summary>
        protected IProgress Progress;

        /// <summary>
        /// The Peoplevox connection object.
        /// </summary>
        protected PeoplevoxConnection PeoplevoxConnection;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PeoplevoxBase" /> class.
        /// </summary>
        public PeoplevoxBase()
            : base()
        {
            ConnectionPointer = new ConnectionPointer<PeoplevoxConnection>();
            _serializeHelper = new PeoplevoxSerializeHelper();
        }

        #endregion

        #region Methods

        /// <summary>
        /// The internal method called when still starting.
        /// </summary>
        /// <param name="progress">The progress.</param>
        /// <param name="log">The log.</param>
        /// <param name="input">The input.</param>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            Log = log;
            Progress = progress;

            // Resolved on every run, so a connection changed in the task settings takes effect on
            // the next run without rebuilding the task.
            PeoplevoxConnection = ConnectionPointer.GetConnection(Parent.ConnectionService);

            // A null connection means none was selected in the task settings; that is reported as
            // Fail rather than thrown.
            if (PeoplevoxConnection != null)
            {
                // Update Peoplevox connection object debug logging property
                PeoplevoxConnection.LogRequests = DebugLoggingEnabled;

                // Exceptions from either connecting or the derived task land in the catch below
                // and are reported as Fail.
                try
                {
                    // If we're connected to the api
                    if (PeoplevoxConnection.Connect(PersistentConnectionService.Instance, Log))
                    {
                        try
                        {
                            // LastResult is set to Success before RunPeoplevoxInternal runs, so
                            // the Cancel set by the export loop on cancellation is kept.
                            LastResult = ResultCode.Success;
                            RunPeoplevoxInternal();
                        }
                        finally
                        {
                            // The item type cache is cleared whether the run succeeds or throws,
                            // so the next run starts with an empty cache.
                            PeoplevoxItemTypeHelper.ClearCache();
                        }
                    }
                    else
                    {
                        // Connect returning false without throwing is reported as Fail too.
                        LastResult = ResultCode.Fail;
                    }
                }
                catch (Exception exc)
                {
                    LastResult = ResultCode.Fail;
                    log.Error(exc);
                }
            }
            else
            {
                LastResult = ResultCode.Fail;
                log.Error(string.Format("No connection to {0} has been selected in the task settings.", "Peoplevox"));
            }

            // The result code travels to the next task as a string wrapped in a QuaberiaObject.
            return LastResult.ToString();
        }

        /// <summary>
        /// The method to implement to actually call Peoplevox.
        /// </summary>
        protected abstract void RunPeoplevoxInternal();

        /// <summary>
        /// Gets the template used.
        /// </summary>
        /// <returns></returns>
        protected abstract string Template();

        /// <summary>
        /// Parses the passed date using the accepted date formats set up at the port level to prevent any unexpected date format crashes.
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        protected DateTime? ParseDate(string dateTime)
        {
            if (dateTime != null)
            {
                // Single quotes are stripped before parsing, so a value such as '2020-01-02 10:00'
                // still matches a format without quotes.
                dateTime = dateTime.Replace("'", "");
                // The connection holds several accepted formats separated by semicolons; any one
                // of them may match.
                string[] formats = PeoplevoxConnection.DateTimeFormats.Split(';');
                if (DateTime.TryParseExact(dateTime, formats, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out DateTime result))
                {
                    var timeZoneInfo = TimeZoneInfo.FindSystemTimeZoneById(PeoplevoxConnection.TimeZoneInfoId);
                    // The parsed time is read as the connection's configured time zone and
                    // returned in UTC; callers convert back as needed.
                    return TimeZoneInfo.ConvertTimeToUtc(result, timeZoneInfo);
                }
                else
                {
                    Log.Warning($"Failed to parse the date {dateTime} returned from PeopleVox, using any of the specified date formats {PeoplevoxConnection.DateTimeFormats}. Export modified records may not behave as expected.");
                }
            }

            // Null input and unparseable text both yield null, so callers must handle a missing
            // date.
            return null;
        }

        #endregion
    }
}
