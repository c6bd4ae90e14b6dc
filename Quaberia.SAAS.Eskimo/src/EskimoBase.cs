/*
 * Shared base for the Eskimo tasks. RunInternal keeps the progress and log handles, resolves the
 * selected EskimoConnection through the parent's connection service and tests it. Only after a
 * successful test does it call the subclass's RunEskimoInternal. Every failure path sets
 * LastResult to Fail, logs a message and returns an empty QuaberiaObject instead of throwing.
 * GetDateFilters is a helper that the date-ranged export tasks use to split one period into
 * several smaller API requests.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.UI;

namespace Quaberia.SAAS.Eskimo
{
    [SystemAttribute("Other", "Eskimo")]
    public abstract class EskimoBase : Task
    {
        /// <summary>
        /// The Eskimo connection to use when running the task.
        /// </summary>
        protected EskimoConnection EskimoConnection;

        /// <summary>
        /// Used for reporting of progress of a task during processing.
        /// </summary>
        protected IProgress Progress;

        /// <summary>
        /// Logging interface.
        /// </summary>
        protected ILog Log;

        /// <summary>
        /// When overridden in the base class, perform the Eskimo task.
        /// </summary>
        /// <returns></returns>
        protected abstract QuaberiaObject RunEskimoInternal();

        /// <summary>
        /// Gets or sets the Connection to utilise to perform the task.
        /// </summary>
        [Category("Connection Settings")]
        [DisplayName("Connection")]
        [Description("The connection to use when utilising this connector.")]
        [Editor(typeof(ConnectionTypeEditor<EskimoConnection>), typeof(UITypeEditor))]
        public ConnectionPointer<EskimoConnection> ConnectionPointer { get; set; }

        /// <inheritdoc />
        public EskimoBase()
        {
            ConnectionPointer = new ConnectionPointer<EskimoConnection>();
        }

        /// <summary>
        /// Returns the boundaries of consecutive windows no longer than
        /// maximumHoursBetweenApiCalls, starting at the earlier date and ending exactly on the
        /// later one. Example: 00:00 to 10:00 with 4 hours gives 00:00, 04:00, 08:00, 10:00. When
        /// both dates are equal the list holds just that one date, so callers that pair
        /// neighbouring entries make no request.
        /// </summary>
        protected List<DateTime> GetDateFilters(DateTime startDateTime, DateTime endDateTime, int maximumHoursBetweenApiCalls)
        {

            // Dates given in reverse order are swapped, so the returned list is always ascending.
            if (startDateTime > endDateTime)
            {
                var temporaryEndDate = endDateTime;
                endDateTime = startDateTime;
                startDateTime = temporaryEndDate;
            }

            var dates = new List<DateTime>();

            while (startDateTime < endDateTime)
            {
                dates.Add(startDateTime);

                startDateTime = startDateTime.AddHours(maximumHoursBetweenApiCalls);
                // Clamps the last step so the final window ends on endDateTime instead of past it;
                // the loop then stops because the two dates are equal.
                if (startDateTime > endDateTime)
                {
                    startDateTime = endDateTime;
                }
            }
            
            // Force one more call when transitioning from one date to the next
            dates.Add(startDateTime);

            return dates;
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            var returnValue = new QuaberiaObject();

            // Stored in fields so subclasses can report progress and log from RunEskimoInternal
            // without extra parameters.
            Progress = progress;
            Log = log;

            try
            {
                EskimoConnection = ConnectionPointer.GetConnection(Parent.ConnectionService);
                if (EskimoConnection != null)
                {
                    string connectionMessage;
                    if (EskimoConnection.TestConnection(out connectionMessage))
                    {
                        returnValue = RunEskimoInternal();
                        // Set after the subclass returns, so it replaces any result code the
                        // subclass assigned during RunEskimoInternal.
                        LastResult = ResultCode.Success;
                    }
                    else
                    {
                        LastResult = ResultCode.Fail;
                        log.Error("The connection to Eskimo was unsuccessful. Please check the details in your connection.");
                    }
                }
                else
                {
                    LastResult = ResultCode.Fail;
                    log.Error("No connection to Eskimo has been selected in the task settings.");
                }
            }
            catch(Api.EskimoApiException ex)
            {
                LastResult = ResultCode.Fail;
                log.Error($"There was was an exception returned by the Eskimo API: {ex}");
            }
            catch (Exception ex)
            {
                LastResult = ResultCode.Fail;
                log.Error(ex);
            }

            return returnValue;
        }
    }
}
