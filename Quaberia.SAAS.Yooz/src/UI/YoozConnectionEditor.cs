using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Quaberia.Core.Connections;
using Quaberia.Core.Interfaces;
using Quaberia.SAAS.Yooz.Model;
using Quaberia.SAAS.Yooz.Objects;
using Quaberia.SAAS.Yooz.OptionProviders;
using Quaberia.SAAS.Yooz.Properties;

namespace Quaberia.SAAS.Yooz.UI;

/// <summary>
/// Connection dialog page: the URL, application ID and sign-in of a Yooz account, and the
/// organisation chosen from the list that the account's organisational units give.
/// </summary>
public class YoozConnectionEditor : UserControl, IConnectionEditor
{
	private YoozConnection _connection = new YoozConnection();

	private TextBox txtUrl;
	private TextBox txtApplicationId;
	private TextBox txtUsername;
	private TextBox txtPassword;
	private ComboBox cboOrganisation;
	private Button btnLoad;

	public Connection Connection
	{
		get
		{
			_connection.BaseUrl = txtUrl.Text;
			_connection.ApplicationId = txtApplicationId.Text;
			_connection.Username = txtUsername.Text;
			_connection.Password = txtPassword.Text;
			// "[Global]" has no ID: the organisation of all organisations.
			var row = cboOrganisation.SelectedItem as DataRowView;
			_connection.Organisation = row == null ? new OrganisationalUnit { Code = cboOrganisation.Text } : new OrganisationalUnit
			{
				Code = (string)row["Code"],
				OrganizationalUnitId = int.TryParse(row["ID"] as string ?? row["ID"].ToString(), out var id) ? id : (int?)null
			};
			return _connection;
		}
		set
		{
			if (value is YoozConnection)
			{
				_connection = (YoozConnection)value;
				txtUrl.Text = _connection.BaseUrl;
				txtApplicationId.Text = _connection.ApplicationId;
				txtUsername.Text = _connection.Username;
				txtPassword.Text = _connection.Password;
				cboOrganisation.Text = _connection.Organisation?.Code ?? "[Global]";
			}
		}
	}

	public Bitmap Logo => Resources.YoozLogo;

	public string Message => "Please enter your Yooz account details";

	public YoozConnectionEditor()
	{
		InitializeComponent();
	}

	private void btnLoad_Click(object sender, EventArgs e)
	{
		try
		{
			var connection = (YoozConnection)Connection;
			var code = connection.Organisation?.Code;
			cboOrganisation.DisplayMember = "Code";
			cboOrganisation.DataSource = new OrganisationOptionProvider().GetOptions(connection);
			cboOrganisation.Text = string.IsNullOrEmpty(code) ? "[Global]" : code;
		}
		catch (Exception ex)
		{
			MessageBox.Show(this, ex.Message, "Yooz Connection", MessageBoxButtons.OK, MessageBoxIcon.Stop);
		}
	}

	private TextBox AddField(string label, int row)
	{
		Controls.Add(new Label { AutoSize = true, Location = new Point(15, 30 + row * 26), Text = label });
		var textBox = new TextBox { Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right, Location = new Point(110, 27 + row * 26), Size = new Size(243, 20), TabIndex = row };
		Controls.Add(textBox);
		return textBox;
	}

	private void InitializeComponent()
	{
		SuspendLayout();
		txtUrl = AddField("URL", 0);
		txtApplicationId = AddField("Application ID", 1);
		txtUsername = AddField("Username", 2);
		txtPassword = AddField("Password", 3);
		txtPassword.UseSystemPasswordChar = true;
		Controls.Add(new Label { AutoSize = true, Location = new Point(15, 134), Text = "Organisation" });
		cboOrganisation = new ComboBox { Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right, Location = new Point(110, 131), Size = new Size(162, 21), TabIndex = 4, Text = "[Global]" };
		Controls.Add(cboOrganisation);
		btnLoad = new Button { Anchor = AnchorStyles.Top | AnchorStyles.Right, Location = new Point(278, 130), Size = new Size(75, 23), TabIndex = 5, Text = "Load", UseVisualStyleBackColor = true };
		btnLoad.Click += btnLoad_Click;
		Controls.Add(btnLoad);
		Name = "YoozConnectionEditor";
		Size = new Size(370, 292);
		ResumeLayout(false);
		PerformLayout();
	}
}
