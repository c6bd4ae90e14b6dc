/*
 * A modal dialog that edits a Schedule in place. Load copies the schedule's fields into the
 * controls, and the radio buttons' CheckedChanged handlers enable only the controls of the chosen
 * mode. When the dialog closes with OK, FormClosed writes the control values back along with a
 * readable Summary. DateTime.MinValue marks an unset field in both directions, so Load and
 * FormClosed must agree on it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using System.Resources;

namespace Quaberia.Core.UI
{
	public class ScheduleDetailForm : Form
	{
		/// <summary>
		/// Shared by Load, FormClosed and ClearSchedule; the parameterless constructor starts it
		/// with a fresh object.
		/// </summary>
		private Quaberia.Core.Objects.Schedule Schedule
		{
			get;
			set;
		}

		private Container components = null;
		private GroupBox gbDaily;
		private NumericUpDown nudMinutes;
		private DateTimePicker dtpEndingAt;
		private DateTimePicker dtpStartingAt;
		private DateTimePicker dtpOnceAt;
		private Label lblEndingAt;
		private Label lblStartingAt;
		private Label lblMinutes;
		private RadioButton rbEvery;
		private RadioButton rbOnce;
		private GroupBox gbDuration;
		private DateTimePicker dtpEndDate;
		private RadioButton rbNoEndDate;
		private RadioButton rbEndDate;
		private DateTimePicker dtpStartDate;
		private Label lblStartDate;
		private Button btnCancel;
		private Button btnOk;

		public ScheduleDetailForm()
		{
			Schedule = new Quaberia.Core.Objects.Schedule();

			InitializeComponent();
		}

		/// <summary>
		/// The given object is changed directly, and only when the dialog closes with OK.
		/// </summary>
		public ScheduleDetailForm(Quaberia.Core.Objects.Schedule schedule)
		{
			Schedule = schedule;

			InitializeComponent();
		}

		private void ScheduleDetailForm_Load(object sender, System.EventArgs e)
		{
			//Initialize the form
			if (Schedule != null)
			{

				// DateTime.MinValue means unset. OnceTime is checked first, so it wins over
				// Minutes; with neither set the designer default, once, stays.
				if (Schedule.OnceTime.CompareTo(DateTime.MinValue) != 0)
				{
					// Checking this raises rbOnce_CheckedChanged, which enables dtpOnceAt.
					rbOnce.Checked = true;
					dtpOnceAt.Value = Schedule.OnceTime;
				}
				else if (Schedule.Minutes > 0)
				{
					// rbOnce and rbEvery sit in the same group box, so checking this unchecks
					// rbOnce. Both handlers then run, enabling the interval controls and disabling
					// dtpOnceAt.
					rbEvery.Checked = true;
					// The value must lie within 15 to 300, or NumericUpDown throws.
					nudMinutes.Value = Schedule.Minutes;
					dtpStartingAt.Value = Schedule.StartTime;
					dtpEndingAt.Value = Schedule.EndTime;
				}

				// When unset, the picker keeps its default value of the current date.
				if (Schedule.StartDate.CompareTo(DateTime.MinValue) != 0)
				{
					dtpStartDate.Value = Schedule.StartDate;
				}

				if (Schedule.EndDate.CompareTo(DateTime.MinValue) != 0)
				{
					// Checking this unchecks rbNoEndDate and, through rbEndDate_CheckedChanged,
					// enables dtpEndDate.
					rbEndDate.Checked = true;
					dtpEndDate.Value = Schedule.EndDate;
				}
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code 

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScheduleDetailForm));
			this.gbDaily = new System.Windows.Forms.GroupBox();
			this.nudMinutes = new System.Windows.Forms.NumericUpDown();
			this.dtpEndingAt = new System.Windows.Forms.DateTimePicker();
			this.dtpStartingAt = new System.Windows.Forms.DateTimePicker();
			this.dtpOnceAt = new System.Windows.Forms.DateTimePicker();
			this.lblEndingAt = new System.Windows.Forms.Label();
			this.lblStartingAt = new System.Windows.Forms.Label();
			this.lblMinutes = new System.Windows.Forms.Label();
			this.rbEvery = new System.Windows.Forms.RadioButton();
			this.rbOnce = new System.Windows.Forms.RadioButton();
			this.gbDuration = new System.Windows.Forms.GroupBox();
			this.dtpEndDate = new System.Windows.Forms.DateTimePicker();
			this.rbNoEndDate = new System.Windows.Forms.RadioButton();
			this.rbEndDate = new System.Windows.Forms.RadioButton();
			this.dtpStartDate = new System.Windows.Forms.DateTimePicker();
			this.lblStartDate = new System.Windows.Forms.Label();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.gbDaily.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudMinutes)).BeginInit();
			this.gbDuration.SuspendLayout();
			this.SuspendLayout();
			//
			// gbDaily
			//
			this.gbDaily.Controls.Add(this.nudMinutes);
			this.gbDaily.Controls.Add(this.dtpEndingAt);
			this.gbDaily.Controls.Add(this.dtpStartingAt);
			this.gbDaily.Controls.Add(this.dtpOnceAt);
			this.gbDaily.Controls.Add(this.lblEndingAt);
			this.gbDaily.Controls.Add(this.lblStartingAt);
			this.gbDaily.Controls.Add(this.lblMinutes);
			this.gbDaily.Controls.Add(this.rbEvery);
			this.gbDaily.Controls.Add(this.rbOnce);
			this.gbDaily.Location = new System.Drawing.Point(12, 12);
			this.gbDaily.Name = "gbDaily";
			this.gbDaily.Size = new System.Drawing.Size(432, 128);
			this.gbDaily.TabIndex = 0;
			this.gbDaily.TabStop = false;
			this.gbDaily.Text = "Daily Frequency";
			//
			// nudMinutes
			//
			this.nudMinutes.Enabled = false;
			this.nudMinutes.Increment = new decimal(new int[] {
			15,
			0,
			0,
			0});
			this.nudMinutes.Location = new System.Drawing.Point(128, 64);
			this.nudMinutes.Maximum = new decimal(new int[] {
			300,
			0,
			0,
			0});
			this.nudMinutes.Minimum = new decimal(new int[] {
			15,
			0,
			0,
			0});
			this.nudMinutes.Name = "nudMinutes";
			this.nudMinutes.Size = new System.Drawing.Size(48, 20);
			this.nudMinutes.TabIndex = 3;
			this.nudMinutes.Value = new decimal(new int[] {
			15,
			0,
			0,
			0});
			//
			// dtpEndingAt
			//
			this.dtpEndingAt.CustomFormat = "HH:mm";
			this.dtpEndingAt.Enabled = false;
			this.dtpEndingAt.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpEndingAt.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.dtpEndingAt.Location = new System.Drawing.Point(344, 96);
			this.dtpEndingAt.Name = "dtpEndingAt";
			this.dtpEndingAt.ShowUpDown = true;
			this.dtpEndingAt.Size = new System.Drawing.Size(64, 20);
			this.dtpEndingAt.TabIndex = 8;
			this.dtpEndingAt.Value = new System.DateTime(2005, 2, 27, 0, 0, 0, 0);
			//
			// dtpStartingAt
			//
			this.dtpStartingAt.CustomFormat = "HH:mm";
			this.dtpStartingAt.Enabled = false;
			this.dtpStartingAt.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpStartingAt.Location = new System.Drawing.Point(344, 64);
			this.dtpStartingAt.Name = "dtpStartingAt";
			this.dtpStartingAt.ShowUpDown = true;
			this.dtpStartingAt.Size = new System.Drawing.Size(64, 20);
			this.dtpStartingAt.TabIndex = 6;
			this.dtpStartingAt.Value = new System.DateTime(2005, 2, 27, 0, 0, 0, 0);
			//
			// dtpOnceAt
			//
			this.dtpOnceAt.CustomFormat = "HH:mm";
			this.dtpOnceAt.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpOnceAt.Location = new System.Drawing.Point(128, 24);
			this.dtpOnceAt.Name = "dtpOnceAt";
			this.dtpOnceAt.ShowUpDown = true;
			this.dtpOnceAt.Size = new System.Drawing.Size(64, 20);
			this.dtpOnceAt.TabIndex = 1;
			this.dtpOnceAt.Value = new System.DateTime(2005, 2, 27, 0, 0, 0, 0);
			//
			// lblEndingAt
			//
			this.lblEndingAt.Enabled = false;
			this.lblEndingAt.Location = new System.Drawing.Point(272, 96);
			this.lblEndingAt.Name = "lblEndingAt";
			this.lblEndingAt.Size = new System.Drawing.Size(64, 19);
			this.lblEndingAt.TabIndex = 7;
			this.lblEndingAt.Text = "Ending at:";
			this.lblEndingAt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// lblStartingAt
			//
			this.lblStartingAt.Enabled = false;
			this.lblStartingAt.Location = new System.Drawing.Point(272, 63);
			this.lblStartingAt.Name = "lblStartingAt";
			this.lblStartingAt.Size = new System.Drawing.Size(64, 19);
			this.lblStartingAt.TabIndex = 5;
			this.lblStartingAt.Text = "Starting at:";
			this.lblStartingAt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// lblMinutes
			//
			this.lblMinutes.Enabled = false;
			this.lblMinutes.Location = new System.Drawing.Point(184, 63);
			this.lblMinutes.Name = "lblMinutes";
			this.lblMinutes.Size = new System.Drawing.Size(48, 19);
			this.lblMinutes.TabIndex = 4;
			this.lblMinutes.Text = "Minutes";
			this.lblMinutes.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// rbEvery
			//
			this.rbEvery.Location = new System.Drawing.Point(16, 60);
			this.rbEvery.Name = "rbEvery";
			this.rbEvery.Size = new System.Drawing.Size(96, 24);
			this.rbEvery.TabIndex = 2;
			this.rbEvery.Text = "Occurs every:";
			this.rbEvery.CheckedChanged += new System.EventHandler(this.rbEvery_CheckedChanged);
			//
			// rbOnce
			//
			this.rbOnce.Checked = true;
			this.rbOnce.Location = new System.Drawing.Point(16, 20);
			this.rbOnce.Name = "rbOnce";
			this.rbOnce.Size = new System.Drawing.Size(104, 24);
			this.rbOnce.TabIndex = 0;
			this.rbOnce.TabStop = true;
			this.rbOnce.Text = "Occurs once at:";
			this.rbOnce.CheckedChanged += new System.EventHandler(this.rbOnce_CheckedChanged);
			//
			// gbDuration
			//
			this.gbDuration.Controls.Add(this.dtpEndDate);
			this.gbDuration.Controls.Add(this.rbNoEndDate);
			this.gbDuration.Controls.Add(this.rbEndDate);
			this.gbDuration.Controls.Add(this.dtpStartDate);
			this.gbDuration.Controls.Add(this.lblStartDate);
			this.gbDuration.Location = new System.Drawing.Point(12, 148);
			this.gbDuration.Name = "gbDuration";
			this.gbDuration.Size = new System.Drawing.Size(432, 96);
			this.gbDuration.TabIndex = 1;
			this.gbDuration.TabStop = false;
			this.gbDuration.Text = "Duration";
			//
			// dtpEndDate
			//
			this.dtpEndDate.CustomFormat = "dd\'/\'MM\'/\'yyyy";
			this.dtpEndDate.Enabled = false;
			this.dtpEndDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtpEndDate.Location = new System.Drawing.Point(304, 24);
			this.dtpEndDate.Name = "dtpEndDate";
			this.dtpEndDate.Size = new System.Drawing.Size(112, 20);
			this.dtpEndDate.TabIndex = 3;
			//
			// rbNoEndDate
			//
			this.rbNoEndDate.Checked = true;
			this.rbNoEndDate.Location = new System.Drawing.Point(224, 56);
			this.rbNoEndDate.Name = "rbNoEndDate";
			this.rbNoEndDate.Size = new System.Drawing.Size(88, 24);
			this.rbNoEndDate.TabIndex = 4;
			this.rbNoEndDate.TabStop = true;
			this.rbNoEndDate.Text = "No End Date";
			//
			// rbEndDate
			//
			this.rbEndDate.Location = new System.Drawing.Point(224, 22);
			this.rbEndDate.Name = "rbEndDate";
			this.rbEndDate.Size = new System.Drawing.Size(72, 24);
			this.rbEndDate.TabIndex = 2;
			this.rbEndDate.Text = "End Date:";
			this.rbEndDate.CheckedChanged += new System.EventHandler(this.rbEndDate_CheckedChanged);
			//
			// dtpStartDate
			//
			this.dtpStartDate.CustomFormat = "dd\'/\'MM\'/\'yyyy";
			this.dtpStartDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtpStartDate.Location = new System.Drawing.Point(80, 24);
			this.dtpStartDate.Name = "dtpStartDate";
			this.dtpStartDate.Size = new System.Drawing.Size(112, 20);
			this.dtpStartDate.TabIndex = 1;
			//
			// lblStartDate
			//
			this.lblStartDate.Location = new System.Drawing.Point(16, 23);
			this.lblStartDate.Name = "lblStartDate";
			this.lblStartDate.Size = new System.Drawing.Size(64, 19);
			this.lblStartDate.TabIndex = 0;
			this.lblStartDate.Text = "Start Date:";
			this.lblStartDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// btnCancel
			//
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(371, 251);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "&Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			//
			// btnOk
			//
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(290, 251);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 2;
			this.btnOk.Text = "&OK";
			this.btnOk.UseVisualStyleBackColor = true;
			//
			// ScheduleDetailForm
			//
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(458, 286);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.gbDaily);
			this.Controls.Add(this.gbDuration);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ScheduleDetailForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Schedule Detail Form";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ScheduleDetailForm_FormClosed);
			this.Load += new System.EventHandler(this.ScheduleDetailForm_Load);
			this.gbDaily.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.nudMinutes)).EndInit();
			this.gbDuration.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Runs on every close and, when the DialogResult is OK, rewrites the schedule from the
		/// current control values.
		/// </summary>
		private void ScheduleDetailForm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			// Cancel, Escape and any other close without OK leave the schedule exactly as it was.
			if (this.DialogResult != DialogResult.OK)
			{
				return;
			}

			// Resets every field first so the unchosen mode stays at DateTime.MinValue; Load
			// treats a set OnceTime as once mode, so a leftover one would reopen an interval
			// schedule as once.
			this.ClearSchedule();

			string schedule = string.Empty;

			if (rbEvery.Checked)
			{
				// The control keeps its value within 15 to 300, so the conversion cannot overflow.
				Schedule.Minutes = Convert.ToInt32(nudMinutes.Value);
				Schedule.StartTime = dtpStartingAt.Value;
				// Takes the date from the start picker and only the time from the end picker, e.g.
				// start 27/02/2005 08:00 and end picker 01/03/2005 17:30 give 27/02/2005 17:30.
				Schedule.EndTime = new DateTime(dtpStartingAt.Value.Year, dtpStartingAt.Value.Month, dtpStartingAt.Value.Day, dtpEndingAt.Value.Hour, dtpEndingAt.Value.Minute, dtpEndingAt.Value.Second);

				// For example, 30 minutes from 08:00 to 17:30 gives "Every 30 minutes between
				// 08:00 and 17:30".
				schedule += "Every " + nudMinutes.Value.ToString() + " minutes between " + dtpStartingAt.Value.ToString("HH:mm") + " and " + dtpEndingAt.Value.ToString("HH:mm");
			}
			else
			{
				Schedule.OnceTime = dtpOnceAt.Value;

				// For example, "Every day at 09:00", which is then extended with the date range
				// below.
				schedule += "Every day at " + dtpOnceAt.Value.ToString("HH:mm");
			}


			// The start date is written in both modes, so it is never left at MinValue after an OK
			// close.
			Schedule.StartDate = dtpStartDate.Value;

			if (rbEndDate.Checked)
			{
				Schedule.EndDate = dtpEndDate.Value;

				schedule += " from " + dtpStartDate.Value.ToString("dd/MM/yyyy") + " to " + dtpEndDate.Value.ToString("dd/MM/yyyy");
			}
			else
			{
				// MinValue marks no end date, which Load reads back as No End Date.
				Schedule.EndDate = DateTime.MinValue;

				schedule += " from " + dtpStartDate.Value.ToString("dd/MM/yyyy");
			}

			Schedule.Summary = schedule;
		}

		private void ClearSchedule()
		{
			// Null only when the form was built with a null schedule.
			if (Schedule == null)
			{
				// The new object replaces the null, and FormClosed then fills it.
				Schedule = new Quaberia.Core.Objects.Schedule();
			}
			else
			{
				Schedule.Minutes = 0;
				Schedule.StartTime = new DateTime();
				Schedule.EndTime = new DateTime();
				Schedule.OnceTime = new DateTime();
				Schedule.StartDate = new DateTime();
				Schedule.EndDate = new DateTime();
			}
		}

		private void rbOnce_CheckedChanged(object sender, System.EventArgs e)
		{
			// Runs on both the check and the uncheck, so the picker follows the button's state.
			this.dtpOnceAt.Enabled = this.rbOnce.Checked;
        }

		private void rbEvery_CheckedChanged(object sender, System.EventArgs e)
		{
			// The chained assignment gives all six controls the same Enabled value as
			// rbEvery.Checked.
			this.nudMinutes.Enabled = this.lblMinutes.Enabled = this.lblStartingAt.Enabled = this.dtpStartingAt.Enabled = this.lblEndingAt.Enabled = this.dtpEndingAt.Enabled = this.rbEvery.Checked;
		}

		private void rbEndDate_CheckedChanged(object sender, System.EventArgs e)
		{
			this.dtpEndDate.Enabled = this.rbEndDate.Checked;
		}
	}
}
