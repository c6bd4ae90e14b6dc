/*
 * Edits an ordered list of relationship expressions of the form "objectPath.field" in a grid where
 * each row picks an object path and then one of that object's field IDs. When the dialog is shown,
 * it either builds the grid from the lookups passed in or, when those are missing, fetches the
 * lookup and relationship lookups on a BackgroundWorker and builds the grid when the worker
 * finishes. RelationshipFields is the single source of truth: add, delete and cell edits change
 * the list, and RefreshDataGridView rebuilds the grid from it, so row i always matches
 * RelationshipFields[i]. Cancelling restores snapshots taken in the constructor.
 */
using Intacct.SDK;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Xml.XPath;
using Quaberia.Core.Connections;
using Quaberia.Core.Extensions;
using Quaberia.ERP.SageIntacct.Api;
using Quaberia.ERP.SageIntacct.Helpers;
using Quaberia.ERP.SageIntacct.Model;

namespace Quaberia.ERP.SageIntacct.UI
{
    public partial class QuaberiaSageIntacctRelationshipFieldsEditorForm : Form
    {
        /// <summary>
        /// True from construction until the end of the Shown handler; the grid handlers ignore
        /// events while it is set so rows created during setup do not rewrite RelationshipFields.
        /// </summary>
        private bool _isLoading;
        private SageIntacctConnection _connection;
        private QuaberiaSageIntacctClient _client;
        private readonly string _objectName;
        /// <summary>
        /// Snapshots taken before any editing; FormClosing puts them back into the public
        /// properties when the user cancels and confirms losing changes.
        /// </summary>
        private readonly QuaberiaSageIntacctLookup _originalLookup;
        private readonly List<QuaberiaSageIntacctRelationshipLookup> _originalRelationshpLookups;
        private readonly List<string> _originalRelationshipFields;

        /// <summary>
        /// The properties are what the caller reads after the dialog closes; the worker and a
        /// confirmed cancel can replace the objects they hold.
        /// </summary>
        public QuaberiaSageIntacctLookup Lookup { get; set; } = new QuaberiaSageIntacctLookup();
        public List<QuaberiaSageIntacctRelationshipLookup> RelationshipLookups { get; private set; } = new List<QuaberiaSageIntacctRelationshipLookup>();
        public List<string> RelationshipFields { get; private set; } = new List<string>();

        /// <summary>
        /// Lookup and RelationshipLookups keep the passed-in objects, with defaults for null, while
        /// RelationshipFields is a new list, so editing fields never changes the caller's list
        /// until it reads the property.
        /// </summary>
        public QuaberiaSageIntacctRelationshipFieldsEditorForm(SageIntacctConnection connection, string objectName, QuaberiaSageIntacctLookup lookup, List<QuaberiaSageIntacctRelationshipLookup> relationshipLookups, List<string> relationshipFields)
        {
            _isLoading = true;
            Cursor = Cursors.WaitCursor;

            InitializeComponent();

            _connection = connection;
            _objectName = objectName;

            _originalLookup = lookup?.Clone() ?? new QuaberiaSageIntacctLookup() { ObjectName = _objectName };
            Lookup = lookup ?? new QuaberiaSageIntacctLookup() { ObjectName = _objectName };
            _originalRelationshpLookups = relationshipLookups.Clone();
            RelationshipLookups = relationshipLookups ?? new List<QuaberiaSageIntacctRelationshipLookup>();
            _originalRelationshipFields = relationshipFields.Clone();
            RelationshipFields = new List<string>(relationshipFields ?? new List<string>());
        }

        private void QuaberiaSageIntacctRelationshipFieldsEditorForm_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// If the connection has no client config yet, it is tested first; a failed test closes the
        /// dialog before any client is created.
        /// </summary>
        private void QuaberiaSageIntacctRelationshipFieldsEditorForm_Shown(object sender, EventArgs e)
        {
            if (_connection.ClientConfig == null)
            {
                ToggleControls(false);

                pbSpinner.Visible = true;

                if (!_connection.TestConnection(out _))
                {
                    MessageBox.Show($"Before using the relationship fields editor, you must ensure your connection to Sage Intacct is valid.\n\nPlease check your details for '{_connection.Title}' via the Connection Manager.", "Connection Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    Close();

                    return;
                }
            }

            _client = new QuaberiaSageIntacctClient(new OnlineClient(_connection.ClientConfig), _connection);

            // Missing lookup XML or an empty relationship list means there is nothing to fill the
            // combo boxes with, so a background refresh is started instead of drawing the grid.
            if (string.IsNullOrEmpty(Lookup.Xml) || !RelationshipLookups.Any())
            {
                btnRefresh_Click(sender, e);
            }
            else
            {
                pbSpinner.Visible = false;
                ToggleControls();

                // When a refresh was started above, the grid is built in
                // worker_RunWorkerCompleted instead.
                RefreshDataGridView();
                ToggleDeleteButton();
            }

            Cursor = Cursors.Default;

            _isLoading = false;
        }

        /// <summary>
        /// Only a Cancel result is checked, and only differences in RelationshipFields count as
        /// changes: same length and same strings in the same order means no prompt.
        /// </summary>
        private void QuaberiaSageIntacctRelationshipFieldsEditorForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.Cancel)
            {
                bool isChanged = _originalRelationshipFields.Count != RelationshipFields.Count;

                if (!isChanged)
                {
                    for (int i = 0; i < _originalRelationshipFields.Count; i++)
                    {
                        var originalField = _originalRelationshipFields[i];
                        var field = RelationshipFields[i];

                        if (originalField != field)
                        {
                            isChanged = true;
                            break;
                        }
                    }
                }

                if (isChanged)
                {
                    // Answering No sets e.Cancel and keeps the dialog open; answering Yes falls
                    // through to restore the snapshots.
                    e.Cancel = MessageBox.Show($"Are you sure you want to cancel and lose your changes?", "Are You Sure?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No;

                    if (e.Cancel)
                    {
                        return;
                    }

                    Lookup = _originalLookup;
                    RelationshipLookups = _originalRelationshpLookups;
                    RelationshipFields = _originalRelationshipFields;
                }
            }
        }

        /// <summary>
        /// Delete removes the selected rows and Ctrl+N adds a row, by calling the button handlers
        /// directly with null arguments.
        /// </summary>
        private void QuaberiaSageIntacctRelationshipFieldsEditorForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete && dgvRelationshipFields.SelectedRows.Count > 0)
            {
                btnDelete_Click(null, null);
            }
            else
            if (e.Control && e.KeyCode == Keys.N)
            {
                btnAdd_Click(null, null);
            }
        }

        /// <summary>
        /// The new row always uses the first relationship lookup's object path and the first field
        /// ID in its XML; with no lookups there is nothing to choose from, so nothing is added.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (!RelationshipLookups.Any())
            {
                return;
            }

            var lookupObjectPath = RelationshipLookups.First()?.ObjectPath;
            var lookupField = RelationshipLookups.First()?.XDocument?.XPathSelectElements("//Fields/Field/ID").First()?.Value;
            var lookupExpression = $"{lookupObjectPath}.{lookupField}";

            // The grid is rebuilt from RelationshipFields right after, so what lasts is the list
            // entry, not this row.
            AddDataGridViewRow(lookupObjectPath, lookupField);

            RelationshipFields.Add(lookupExpression);

            RefreshDataGridView();
            // If the same expression already existed, the first matching row is the one selected.
            ForceSetDataGridViewSelectedRow(lookupExpression);
            ToggleDeleteButton();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (dgvRelationshipFields.SelectedRows.Count > 0)
            {
                var selectedRowsText = dgvRelationshipFields.SelectedRows.Count == 1 ? "this relationship field" : $"these {dgvRelationshipFields.SelectedRows.Count} relationship fields";

                if (MessageBox.Show($"Are you sure you want to delete {selectedRowsText}?", "Are You Sure?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }

                // Each selected row removes the first list entry with an equal expression;
                // duplicates are equal strings, so which one goes does not change the result.
                foreach (DataGridViewRow selectedRow in dgvRelationshipFields.SelectedRows)
                {
                    var lookupExpression = $"{selectedRow.Cells[2].Value}";
                    var index = RelationshipFields.IndexOf(lookupExpression);

                    RelationshipFields.RemoveAt(index);
                }

                RefreshDataGridView();
                // Clearing the selection leaves no selected rows, so the next line disables
                // Delete.
                ForceSetDataGridViewSelectedRow(null);
                ToggleDeleteButton();
            }
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // Disabling the controls keeps Refresh from being clicked while the worker runs, since
            // RunWorkerAsync throws if the worker is still busy.
            ToggleControls(false);

            pbSpinner.Visible = true;

            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Committing as soon as a combo box cell becomes dirty makes CellValueChanged fire on
        /// selection instead of only when the cell loses focus.
        /// </summary>
        private void dgvRelationshipFields_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (_isLoading)
            {
                return;
            }

            var dgv = (DataGridView)sender;

            if (dgv.IsCurrentCellDirty)
            {
                dgv.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        private void dgvRelationshipFields_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (_isLoading)
            {
                return;
            }

            if (e.RowIndex <= -1)
            {
                return;
            }

            // Column 2 is the read-only expression cell that this handler writes itself, so
            // changes there are ignored.
            if (e.ColumnIndex >= 2)
            {
                return;
            }

            var dgv = (DataGridView)sender;
            var dgvRow = dgv.Rows[e.RowIndex];

            var objectPathCell = (DataGridViewComboBoxCell)dgvRow.Cells[0];
            var fieldCell = (DataGridViewComboBoxCell)dgvRow.Cells[1];

            string lookupExpression;

            // A new object path makes the old field list invalid, so the field cell's value and
            // source are cleared before the new list is set and its first field is selected.
            if (e.ColumnIndex == 0)
            {
                var objectPath = objectPathCell.Value.ToString();

                // Single throws unless exactly one relationship lookup has this path.
                var xDocument = RelationshipLookups.Single(rl => rl.ObjectPath == objectPath).XDocument;

                fieldCell.Value = null;
                fieldCell.DataSource = null;

                List<string> fields = xDocument.XPathSelectElements("//Fields/Field/ID").Select(x => x.Value).ToList();

                fieldCell.DataSource = fields;
                fieldCell.Value = fields.First();
            }

            lookupExpression = $"{objectPathCell.Value}.{fieldCell.Value}";

            ((DataGridViewTextBoxCell)dgvRow.Cells[2]).Value = lookupExpression;

            // Replacing by row index relies on the grid rows being in the same order as
            // RelationshipFields, which RefreshDataGridView keeps.
            RelationshipFields.RemoveAt(e.RowIndex);
            RelationshipFields.Insert(e.RowIndex, lookupExpression);
        }

        /// <summary>
        /// Runs off the UI thread; Lookup is set here, before the relationship lookups are
        /// requested from it.
        /// </summary>
        private void worker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            var lookupResult = QuaberiaSageIntacctHelper.ExecuteLookup(_client, _objectName);

            if (!lookupResult.Success)
            {
                // The result's type tells the completion handler what happened: a string for a
                // failure with nothing usable, a Tuple of message and list for a partial success,
                // and a bare list for full success.
                e.Result = $"We were unable to gather the {_objectName} lookup information from Sage Intacct.\n\n{lookupResult.ErrorMessage}";
            }
            else
            {
                Lookup = lookupResult.Lookup;

                var relationshipLookupResult = QuaberiaSageIntacctHelper.ExecuteRelationshipLookups(_client, Lookup);

                if (!relationshipLookupResult.Success)
                {
                    e.Result = $"We were unable to gather the {_objectName} relationship information from Sage Intacct.\n\n{string.Join("\n", relationshipLookupResult.ErrorMessages)}";
                }
                else
                {
                    if (relationshipLookupResult.ErrorMessages.Any())
                    {
                        var relationshipListText = relationshipLookupResult.ErrorMessages.Count == 1 ? "a relationship" : "the following relationships";
                        e.Result = new Tuple<string, List<QuaberiaSageIntacctRelationshipLookup>>($"We were unable to gather {relationshipListText} from Sage Intacct.\n\n{string.Join("\n", relationshipLookupResult.ErrorMessages)}\n\nThe successfully gathered relationships have been added.", relationshipLookupResult.RelationshipLookups);
                    }
                    else
                    {
                        e.Result = relationshipLookupResult.RelationshipLookups;
                    }
                }
            }
        }

        private void worker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (e.Result is List<QuaberiaSageIntacctRelationshipLookup> successResult)
            {
                // Clear empties the list object held before, which at first is the one passed to
                // the constructor, before the property points at the new list.
                RelationshipLookups.Clear();

                RelationshipLookups = successResult;
            }
            else
            if (e.Result is Tuple<string, List<QuaberiaSageIntacctRelationshipLookup>> failureResult)
            {
                MessageBox.Show(failureResult.Item1, "Refresh Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                RelationshipLookups.Clear();

                RelationshipLookups = failureResult.Item2;
            }
            else
            if (e.Result is string errorResult)
            {
                MessageBox.Show(errorResult, "Refresh Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            pbSpinner.Visible = false;
            ToggleControls();
            RefreshDataGridView();
            // Runs after ToggleControls, which enables Delete unconditionally; this narrows it
            // back to whether any row is selected.
            ToggleDeleteButton();
        }

        /// <summary>
        /// Always adds a row, even for invalid input, so grid rows stay in step with
        /// RelationshipFields; invalid parts fall back to the first object path or first field
        /// while the expression cell still shows the requested text. Example: with paths A and B
        /// and a request for ("C", "x"), the object cell shows A, the field cell shows A's first
        /// field, the expression cell shows "C.x", and the result is invalid.
        /// </summary>
        private (bool valid, string error) AddDataGridViewRow(string objectPath, string field)
        {
            var errorMessage = "";

            DataGridViewRow row = new DataGridViewRow();

            var relationshipLookupObjectPaths = RelationshipLookups.Select(rl => rl.ObjectPath)?.ToList() ?? new List<string>();

            if (!relationshipLookupObjectPaths.Any(s => s == objectPath))
            {
                errorMessage = "Unable to add the relationship object name.";
            }

            DataGridViewComboBoxCell objectPathCell = new DataGridViewComboBoxCell
            {
                DataSource = relationshipLookupObjectPaths,
                Value = !string.IsNullOrEmpty(errorMessage) ? RelationshipLookups.First().ObjectPath : objectPath
            };

            row.Cells.Add(objectPathCell);

            var xDocument = RelationshipLookups.Single(rl => rl.ObjectPath == objectPathCell.Value.ToString()).XDocument;

            var fields = xDocument.XPathSelectElements("//Fields/Field/ID").Select(x => x.Value).ToList();

            // An error from the object path check is kept, so after a path fallback the field cell
            // always takes the first field, even if the requested field exists; a field error
            // replaces the earlier message.
            if (!fields.Any(f => f == field))
            {
                errorMessage = $"Unable to add the relationship field ({field}).";
            }

            DataGridViewComboBoxCell fieldCell = new DataGridViewComboBoxCell
            {
                DataSource = fields,
                Value = !string.IsNullOrEmpty(errorMessage) ? fields.First() : field
            };

            row.Cells.Add(fieldCell);

            DataGridViewTextBoxCell expressionCell = new DataGridViewTextBoxCell
            {
                Value = $"{objectPath}.{field}"
            };

            row.Cells.Add(expressionCell);

            dgvRelationshipFields.Rows.Add(row);

            return (valid: string.IsNullOrEmpty(errorMessage), error: errorMessage);
        }

        /// <summary>
        /// Null clears every row's selection; otherwise only the first row whose expression matches
        /// is selected, and other selected rows are left as they were.
        /// </summary>
        private void ForceSetDataGridViewSelectedRow(string expression)
        {
            if (expression == null)
            {
                foreach (DataGridViewRow row in dgvRelationshipFields.Rows)
                {
                    row.Selected = false;
                }
            }
            else
            {
                foreach (DataGridViewRow row in dgvRelationshipFields.Rows)
                {
                    if ($"{row.Cells[2].Value}" == expression)
                    {
                        row.Selected = true;

                        break;
                    }
                }
            }
        }

        private void RefreshDataGridView()
        {
            dgvRelationshipFields.Rows.Clear();

            // Rows need a relationship lookup; with none, as after a failed refresh, the fields are
            // kept but not shown.
            if (!RelationshipLookups.Any())
            {
                return;
            }

            List<string> failedAddRows = new List<string>();

            foreach (var relationshipField in RelationshipFields)
            {
                // The split is at the first dot, so "A.B.C" becomes object path "A" and field
                // "B.C".
                var objectPath = relationshipField.Substring(0, relationshipField.IndexOf('.'));
                var field = relationshipField.Substring(objectPath.Length + 1);

                var result = AddDataGridViewRow(objectPath, field);

                if (!result.valid)
                {
                    failedAddRows.Add($"{objectPath}.{field} - {result.error}");
                }
            }

            // Failures are collected and shown together in one message after all rows are added
            // instead of one message per row.
            if (failedAddRows.Any())
            {
                var failedAddRowsText = failedAddRows.Count == 1 ? "a relationship field" : "the following relationship fields";
                MessageBox.Show($"Unable to add {failedAddRowsText}. If you refreshed the field list, we would reccomend checking the details of the connection on this task.\n\n{string.Join("\n", failedAddRows)}", "Add Relationship Field Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Called with no argument to enable everything, including Delete regardless of selection,
        /// so callers follow it with ToggleDeleteButton.
        /// </summary>
        private void ToggleControls(bool enabled = true)
        {
            btnAdd.Enabled = enabled;
            btnDelete.Enabled = enabled;
            btnRefresh.Enabled = enabled;
            dgvRelationshipFields.Enabled = enabled;
            btnOK.Enabled = btnCancel.Enabled = enabled;
        }

        private void ToggleDeleteButton()
        {
            btnDelete.Enabled = dgvRelationshipFields.SelectedRows.Count > 0;
        }
    }
}
