/*
 * Builds a DataTable of choices from Peoplevox data for one connection. A subclass names the
 * template, says whether it is a report and may supply columns. GetOptions connects, fetches the
 * typed list, then calls AddColumnsToTable before AddRowsToTable, because rows can only be added
 * once the columns exist.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Log;
using Quaberia.Core.Objects;
using Quaberia.Core.Connections;
using Quaberia.Core.Progress;
using Quaberia.SAAS.Peoplevox.Helpers;
using Quaberia.SAAS.Peoplevox.Objects;

namespace Quaberia.SAAS.Peoplevox.OptionProviders
{
    public abstract class BaseOptionProvider<PVXObject, ListOfPVXObject> : IDynamicOptionProvider<PeoplevoxConnection>
        where PVXObject : BaseObject, new()
        where ListOfPVXObject : List<PVXObject>, new()
    {
        public abstract void AddColumnsToTable(DataTable table);
        public abstract void AddRowsToTable(DataTable table, ListOfPVXObject records);
        /// <summary>
        /// Empty by default; it is passed unchanged to the fetch as the column list.
        /// </summary>
        public virtual string Columns { get { return ""; } }
        public abstract bool Report { get; }
        public abstract string Template { get; }

        public DataTable GetOptions(PeoplevoxConnection connection)
        {
            using (LogService log = new LogService())
                try
                {
                    // A failed connect throws rather than returning an empty table.
                    if (connection.Connect(PersistentConnectionService.Instance, log))
                    {
                        // Passes 100, an empty string and 1 as fixed arguments. Progress and log
                        // output from the fetch are discarded through NullProgress and NullLog.
                        var data = PeoplevoxApiHelper.GetPeoplevoxSubClassData<PVXObject, ListOfPVXObject>(connection, Columns, 100, "", Template, 1, new NullProgress(), new NullLog(), Report);

                        DataTable option = new DataTable();
                        AddColumnsToTable(option);
                        AddRowsToTable(option, data);
                        return option;
                    }
                    else
                        throw new System.Exception("Failed to connect to Peoplevox, see the log for more information.");
                }
                catch (System.Exception ex)
                {
                    throw ex;
                }
        }
    }
}
