using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Windows.Forms;
using Quaberia.Core.Interfaces;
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
            var btnRunQuery = new Button { Text = "&Run Query", Anchor = AnchorStyles.Bottom | AnchorStyles.Left, Location = new Point(284, 510), Size = new Size(85, 23) };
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
