/*
 * Shows counts for today, this month, this year and overall in labels that
 * StatisticsHelper.LoadStatistics fills from a type name. On load an empty type is passed, then
 * SetTypeComboBox selects the combo entry named in the today caption; a changed selection raises
 * SelectedIndexChanged, which reloads for that type. The export buttons pass the shown counts and
 * selected type to SendStatisticsEmailForm.
 */
using System;
using System.Windows.Forms;

namespace Quaberia.UI.Panels
{
    public partial class StartPageStatisticsPanel : UserControl
    {
        public StartPageStatisticsPanel()
        {
            InitializeComponent();
        }

        #region EVENTS

        private void StartPageStatisticsPanel_Load(object sender, EventArgs e)
        {
            // No combo item is selected yet, so an empty type is passed; SetTypeComboBox then
            // reads lblToday as it stands after this call.
            Helpers.StatisticsHelper.LoadStatistics(lblTodayNo, lblThisMonthNo, lblThisYearNo, lblTotalNo, lblToday, lblThisMonth, lblThisYear, lblTotal, string.Empty);

            // Set type combo box
            SetTypeComboBox();
        }

        private void btnExportCSV_Click(object sender, EventArgs e)
        {
            // False here and true for HTML picks the attachment format; the form gets the label
            // texts as currently displayed.
            using (SendStatisticsEmailForm form = new SendStatisticsEmailForm(false, cmbType.SelectedItem.ToString(), lblTodayNo.Text.ToString(), lblThisMonthNo.Text.ToString(),
                    lblThisYearNo.Text.ToString(), lblTotalNo.Text.ToString()))
            {
                form.ShowDialog();
            }
        }

        private void btnExportHTML_Click(object sender, EventArgs e)
        {
            using (SendStatisticsEmailForm form = new SendStatisticsEmailForm(true, cmbType.SelectedItem.ToString(), lblTodayNo.Text.ToString(), lblThisMonthNo.Text.ToString(),
                    lblThisYearNo.Text.ToString(), lblTotalNo.Text.ToString()))
            {
                form.ShowDialog();
            }
        }

        private void cmbType_SelectedIndexChanged(object sender, EventArgs e)
        {
            Helpers.StatisticsHelper.LoadStatistics(lblTodayNo, lblThisMonthNo, lblThisYearNo, lblTotalNo, lblToday, lblThisMonth, lblThisYear, lblTotal, cmbType.SelectedItem.ToString());
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // Reloads for the current selection, then resyncs the combo from the refreshed
            // caption.
            Helpers.StatisticsHelper.LoadStatistics(lblTodayNo, lblThisMonthNo, lblThisYearNo, lblTotalNo, lblToday, lblThisMonth, lblThisYear, lblTotal, cmbType.SelectedItem.ToString());

            // Set type combo box
            SetTypeComboBox();
        }

        #endregion

        #region SET TYPE COMBO BOX

        /// <summary>
        /// Indexes follow the designer item order, so a caption containing "Sales Orders" selects
        /// index 3. With no match, the selection is left unchanged.
        /// </summary>
        private void SetTypeComboBox()
        {
            if (lblToday.Text.Contains("Customers"))
            {
                cmbType.SelectedIndex = 1;
            }
            else if (lblToday.Text.Contains("Suppliers"))
            {
                cmbType.SelectedIndex = 2;
            }
            else if (lblToday.Text.Contains("Sales Orders"))
            {
                cmbType.SelectedIndex = 3;
            }
            else if (lblToday.Text.Contains("Purchase Orders"))
            {
                cmbType.SelectedIndex = 4;
            }
            else if (lblToday.Text.Contains("Invoices"))
            {
                cmbType.SelectedIndex = 5;
            }
            else if (lblToday.Text.Contains("Transactions"))
            {
                cmbType.SelectedIndex = 6;
            }
        }

        #endregion
    }
}
