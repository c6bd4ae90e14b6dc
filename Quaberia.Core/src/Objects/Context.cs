/*
 * Holds the variables and connections a run works with: a table each for the application,
 * workflow, current and template scopes, plus an arbitrary object and two connections. The
 * application table lives in a static field that is built once, until Clear is called. Each
 * Context then holds a clone of that table rather than the shared table itself. Clear drops the
 * shared table so that the next Context to be built creates a new one.
 */
using System;
using System.Collections.Generic;

namespace Quaberia.Core.Objects
{
    public class Context
    {
        private static ContextHashtable _application;

        public Connections.Connection Connection { get; set; }
        public Connections.Connection SecondaryConnection { get; set; }

        public ContextHashtable Application
        {
            get;
            set;
        }

        public ContextHashtable Workflow { get; set; }

        public ContextHashtable Current { get; set; }

        public ContextHashtable Template { get; set; }

        public System.Object Object { get; set; }

        public Context()
        {            
            if(_application == null)
            {
                // The first default Context builds the shared table and receives its own clone, so
                // its changes stay local.
                _application = new ContextHashtable("Application") ;
                Application = (ContextHashtable)_application.Clone();
            }
            else
            {
                Application = (ContextHashtable)_application.Clone();
            }

            Workflow = new ContextHashtable("Workflow");
            Current = new ContextHashtable("Current");
            Template = new ContextHashtable("Template");
            Object = new System.Object();
            Connection = null;
            SecondaryConnection = null;
        }

        public Context(List<Variable> applicationVariables, List<Variable> workflowVariables, List<Variable> currentVariables, List<Variable> templateVariables, System.Object obj, 
                        Connections.Connection connection, Connections.Connection secondaryConnection)
        {
            // applicationVariables are loaded only by the call that builds the shared table. Once
            // it exists they are ignored, so the first caller sets the application values until
            // Clear.
            if (_application == null)
            {
                _application = new ContextHashtable("Application");

                LoadVariables(_application, applicationVariables);
            }

            Application = (ContextHashtable)_application.Clone();

            Workflow = new ContextHashtable("Workflow");

            Current = new ContextHashtable("Current");

            Template = new ContextHashtable("Template");

            LoadVariables(Workflow, workflowVariables);

            LoadVariables(Current, currentVariables);

            LoadVariables(Template, templateVariables);

            Object = obj;

            Connection = connection;

            SecondaryConnection = secondaryConnection;
        }

        /// <summary>
        /// Contexts already built keep the clones they hold. Only later constructors see a new
        /// shared table.
        /// </summary>
        public static void Clear()
        {
            _application = null;
        }

        /// <summary>
        /// Adds each variable whose key is not yet in the table, so on duplicate keys the first one
        /// wins and later ones are dropped. A null list adds nothing.
        /// </summary>
        private void LoadVariables(System.Collections.Hashtable internalList, List<Variable> externalList)
        {
            if (externalList != null)
            {
                foreach (Variable variable in externalList)
                {
                    if (!internalList.ContainsKey(variable.Key))
                    {
                        internalList.Add(variable.Key, variable.Value);
                    }
                }
            }
        }
    }
}
