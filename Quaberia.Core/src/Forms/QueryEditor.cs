using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Windows.Forms;
using Quaberia.Core.Connections;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Log;
using Quaberia.Core.UI;

namespace Quaberia.Core.Forms
{
    /// <summary>
    /// The text editor for SQL queries. The additional parameters are the database connection and
    /// the query parameters; Run Query executes the text on them and shows the rows returned.
    /// </summary>
    public class QueryEditor : TextEditor
    {
        public QueryEditor()
        {
            // Placed beside Format XML as the base form has laid it out (Mono scales the base
            // form's controls before this one is added), and centred on the screen, as Mono keeps
            // a dialog centred on a smaller parent partly off the screen.
            var btnFormatXml = Controls.Find("btnFormatXml", true)[0];
            var btnRunQuery = new Button { Text = "&Run Query", Anchor = AnchorStyles.Bottom | AnchorStyles.Left, Location = new Point(btnFormatXml.Right + 6, btnFormatXml.Top), Size = new Size(85, btnFormatXml.Height) };
            StartPosition = FormStartPosition.CenterScreen;
            btnRunQuery.Click += btnRunQuery_Click;
            Controls.Add(btnRunQuery);
        }

        private void btnRunQuery_Click(object sender, EventArgs e)
        {
            var connection = AdditionalParams != null && AdditionalParams.Length > 0 ? AdditionalParams[0] as IDatabaseConnection : null;
            if (connection == null)
            {
                MessageBox.Show(this, "No database connection has been given for this query.", "Run Query", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            try
            {
                var results = new DataTable();
                // The editors hand over the connection as the connection store gives it, not yet
                // open: it is connected first, as a task connects it.
                (connection as PersistentConnection)?.Connect(PersistentConnectionService.Instance, new NullLog());
                DbConnection dbConnection = connection.DbConnection;
                // A connection that is already open is left open.
                bool opened = dbConnection.State != ConnectionState.Open;
                if (opened)
                {
                    dbConnection.Open();
                }
                try
                {
                    using (DbCommand command = dbConnection.CreateCommand())
                    {
                        command.CommandText = Controls.Find("scintilla", true)[0].Text;
                        if (AdditionalParams.Length > 1 && AdditionalParams[1] is Dictionary<string, object> parameters)
                        {
                            foreach (var parameter in parameters)
                            {
                                DbParameter dbParameter = command.CreateParameter();
                                dbParameter.ParameterName = parameter.Key;
                                dbParameter.Value = parameter.Value ?? DBNull.Value;
                                command.Parameters.Add(dbParameter);
                            }
                        }
                        using (DbDataReader reader = command.ExecuteReader())
                        {
                            results.Load(reader);
                        }
                    }
                }
                finally
                {
                    if (opened)
                    {
                        dbConnection.Close();
                    }
                }

                using (var resultsForm = new Form { Text = string.Format("Query Results ({0} rows)", results.Rows.Count), ClientSize = new Size(700, 400), ShowInTaskbar = false, StartPosition = FormStartPosition.CenterParent })
                {
                    resultsForm.Controls.Add(new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, DataSource = results });
                    resultsForm.ShowDialog(this);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Run Query", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
