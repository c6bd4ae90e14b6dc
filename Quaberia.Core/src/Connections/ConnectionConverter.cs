/*
 * Links workflow tasks to saved connection records built from the workflow's own variables.
 * Convert walks the task tree and recurses into IRepeater children. For each task implementing
 * IConvertableConnectionTask<T>, it builds at most one connection of type T per run, fills it from
 * the workflow's variables and saves it through ConnectionService. It then stores on the task a
 * ConnectionPointer<T> that holds the saved Id. The per-run state lives in fields (the cache, the
 * list of unconvertible types and the error flag), so Convert must finish before another run
 * starts on the same instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Quaberia.Core.Attributes;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.Core.Connections
{
    internal class ConnectionConverter
    {
        /// <summary>
        /// Connections built in the current run, at most one per type, so later tasks needing the
        /// same type get the same saved Id; null outside Convert.
        /// </summary>
        private List<Connection> _convertedConnections;
        /// <summary>
        /// Types for which no property could be filled in this run; tasks of these types get null
        /// at once instead of searching the variables again.
        /// </summary>
        private List<Type> _unconvertableConnectionTypes;
        private ILog _log;
        private bool _errorFlag;
        private ConnectionService _connectionService;

        public ConnectionConverter(ConnectionService connectionService, ILog log)
        {
            _connectionService = connectionService;
            _log = log;
            _errorFlag = false;
        }

        /// <summary>
        /// The per-run lists exist only inside this call, so the private methods work only when
        /// reached from here. Setting them to null afterwards means the next workflow builds its
        /// own connections.
        /// </summary>
        public void Convert(Workflow workflow)
        {
            _errorFlag = false;

            _convertedConnections = new List<Connection>();
            _unconvertableConnectionTypes = new List<Type>();

            _log.Info($"Converting connections for workflow '{workflow.Name}'");

            ConvertTasks(workflow.Tasks, workflow);

            _log.Info($"Conversion completed {(_errorFlag ? "with errors" : "successfully")}");

            _convertedConnections = null;
            _unconvertableConnectionTypes = null;
        }

        /// <summary>
        /// Each task has its own try block, so an exception is logged and flagged and the walk
        /// moves on to the next sibling. The recursion sits in the same try, so a repeater whose
        /// own conversion threw has its children skipped.
        /// </summary>
        private void ConvertTasks(List<Task> tasks, Workflow workflow)
        {
            foreach (var task in tasks)
            {
                Connection connection = null;
                try
                {
                    if (task != null && IsConvertableConnectionTask(task))
                    {
                        connection = GetTaskConnection(workflow, task);

                        SetTaskConnection(task, connection);
                    }

                    //Also convert connections for any child commands
                    if (task is IRepeater commandTask && commandTask.Tasks != null)
                    {
                        ConvertTasks(commandTask.Tasks, workflow);
                    }
                }
                catch (Exception ex)
                {
                    _errorFlag = true;
                    _log.Error($"An error occurred while converting the task '{task.Name}' ({task.Id}).");
                    _log.Error(ex);
                }
            }
        }

        /// <summary>
        /// True when the runtime type implements any closed form of
        /// IConvertableConnectionTask&lt;&gt;; reflection errors are swallowed and count as false.
        /// </summary>
        private bool IsConvertableConnectionTask(Task task)
        {
            bool isType = false;
            try
            {
                isType = task.GetType().GetInterfaces()
                    .Any(x => x.IsGenericType && x.GetGenericTypeDefinition() == typeof(IConvertableConnectionTask<>));
            }
            catch
            {

            }
            return isType;
        }

        /// <summary>
        /// Returns the cached connection for the task's type or a newly built and saved one. It
        /// returns null for a type already marked unconvertible, for a failed build, or when
        /// nothing could be set; SetTaskConnection then flags that null as an error.
        /// </summary>
        private Connection GetTaskConnection(Workflow workflow, Task task)
        {
            Connection newConnection = null;

            var connectionType = GetConnectionType(task);
            try
            {
                if (_unconvertableConnectionTypes.Contains(connectionType) == false)
                {
                    var existingConnection = _convertedConnections
                        .FirstOrDefault(x => x.GetType() == connectionType);

                    if (existingConnection != null)
                    {
                        newConnection = existingConnection;
                    }
                    else
                    {
                        newConnection = GetConnection(connectionType, workflow);
                        if (newConnection != null)
                        {
                            _convertedConnections.Add(newConnection);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _errorFlag = true;
                _log.Error(
                    $"An error occured when creating a connection to {ConnectionHelper.GetConnectionTypeName(connectionType)}");
                _log.Error(ex);
            }
            return newConnection;
        }

        /// <summary>
        /// First throws when nothing matches, so this is only called after
        /// IsConvertableConnectionTask returned true. If several closed forms exist, the first one
        /// reflection lists wins.
        /// </summary>
        private Type GetConnectionType(Task task)
        {
            return task.GetType().GetInterfaces()
                .First<Type>(x => x.IsGenericType && x.GetGenericTypeDefinition() == typeof(IConvertableConnectionTask<>))
                .GetGenericArguments()[0] as Type;
        }

        private Connection GetConnection(Type connectionType, Workflow workflow)
        {
            Connection conn = null;
            var connTypeName = ConnectionHelper.GetConnectionTypeName(connectionType);
            conn = (Connection)connectionType.GetConstructor(Type.EmptyTypes).Invoke(null);
            // Read before saving: a different Id afterwards means the save matched an existing
            // record and returned that record instead.
            var originalId = conn.Id;
            conn.Title = $"{workflow.Name} - {connTypeName}";

            int propertiesSet;
            var success = SetConnectionProperties(workflow, conn, out propertiesSet);

            // A connection is saved when at least one property was filled, even if others failed.
            // For example, two keyed properties with one variable missing give propertiesSet 1 and
            // success false, so the connection is saved but logged as created with errors.
            if (propertiesSet > 0)
            {
                conn = _connectionService.SaveConnectionAvoidingDuplicates(conn);
                if (originalId != conn.Id)
                    _log.Debug($"The connection to {connTypeName} already exists", LogLevelEnum.Application);
                else
                    _log.Debug($"{(success ? "Successfully created" : "Created")} a connection to {connTypeName}{(success ? "" : " (with errors)")}", LogLevelEnum.Application);
            }
            else
            {
                _log.Debug($"Unable to create a connection to {connTypeName}, no existing connection details were found in the workflow", LogLevelEnum.Application);
                // A type whose properties carry no keys also ends up here, since nothing was set.
                _unconvertableConnectionTypes.Add(connectionType);
                conn = null;
            }

            return conn;
        }

        /// <summary>
        /// Each public property is tried on its own, so one failure doesn't stop the rest. A
        /// missing variable or a failed set makes the result false; propertiesSet counts only the
        /// successes.
        /// </summary>
        private bool SetConnectionProperties(Workflow workflow, Connection connection, out int propertiesSet)
        {
            var result = true;
            propertiesSet = 0;

            var connType = connection.GetType();
            var propertyInfos = connType.GetProperties();
            foreach (var prop in propertyInfos)
            {
                try
                {
                    var key = this.GetVariablePropertyReplaces(prop);

                    if (string.IsNullOrEmpty(key) == false)
                    {
                        var variable = workflow.Variables.FirstOrDefault(x => x.Key == key);

                        if (variable != null)
                        {
                            // A direct cast, so a non-string variable value throws
                            // InvalidCastException and the catch below records it as a failed
                            // property.
                            var value = (string)variable.Value;

                            ConnectionHelper.SetPropertyValue(prop, connection, value);

                            propertiesSet++;
                        }
                        else
                        {
                            _errorFlag = true;
                            result = false;
                            _log.Error($"Unable to set the value for the {prop.Name} in the {ConnectionHelper.GetConnectionTypeName(connection.GetType())} connection, the workflow variable {key} was not found");
                        }
                    }
                }
                catch (Exception ex)
                {
                    _errorFlag = true;
                    result = false;
                    _log.Error($"Unable to set the value for the {prop.Name} in the {ConnectionHelper.GetConnectionTypeName(connection.GetType())} connection");
                    _log.Error(ex);
                }
            }
            return result;
        }

        /// <summary>
        /// Takes the Key of the first WorkflowVariableKeyAttribute, searching inherited ones too.
        /// With no attribute it returns an empty string, which the caller treats as a property with
        /// no key.
        /// </summary>
        private string GetVariablePropertyReplaces(PropertyInfo prop)
        {
            string output = String.Empty;

            object[] atts = prop.GetCustomAttributes(
                typeof(WorkflowVariableKeyAttribute), true);

            if (atts.Length > 0)
            {
                if (atts[0] is WorkflowVariableKeyAttribute att)
                {
                    output = att.Key;
                }
            }

            return output;
        }

        /// <summary>
        /// The task must expose a property whose type is exactly ConnectionPointer&lt;T&gt; for the
        /// connection's runtime type. Otherwise First throws, and the catch logs and flags the
        /// failure.
        /// </summary>
        private void SetTaskConnection(Task task, Connection connection)
        {
            if (connection != null)
            {
                try
                {
                    var connPointerType = typeof(ConnectionPointer<>);
                    var args = new Type[] { connection.GetType() };
                    var constructed = connPointerType.MakeGenericType(args);

                    var pointer = Activator.CreateInstance(constructed, new object[] { connection.Id });

                    task.GetType().GetProperties()
                        .First(x => x.PropertyType == constructed)
                        .SetValue(task, pointer);

                    _log.Debug(
                        $"Successfully set the connection for the '{task.Name}' task",
                        LogLevelEnum.Application);
                }
                catch (Exception ex)
                {
                    _errorFlag = true;
                    _log.Error($"An error occured while setting the connection for the '{task.Name}' task");
                    _log.Error(ex);
                }
            }
            else
            {
                _errorFlag = true;
                _log.Debug($"No connection to set for the '{task.Name}' task", LogLevelEnum.Application);
            }
        }
    }
}
