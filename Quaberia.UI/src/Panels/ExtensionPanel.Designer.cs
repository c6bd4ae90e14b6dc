#region

using System.Windows.Forms;

#endregion

namespace Quaberia.UI.Panels;

public partial class ExtensionPanel
{
    /// <summary>
    ///     Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    #region "Dispose..."

    /// <summary>
    ///     Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null)) components.Dispose();
        base.Dispose(disposing);
    }

    #endregion

    #region "Windows Form Designer generated code..."

    /// <summary>
    ///     Required method for Designer support - do not modify
    ///     the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        lblNameHeader = new Label();
        lblDescriptionHeader = new Label();
        lblCreatedBy = new Label();
        lblNameValue = new Label();
        lblDescValue = new Label();
        lblCreatedByValue = new Label();
        linklblMoreInfo = new LinkLabel();
        SuspendLayout();

        // 
        // lblNameHeader
        // 
        lblNameHeader.AutoSize = true;
        lblNameHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", (float)8.25, System.Drawing.FontStyle.Bold,
            System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        lblNameHeader.ForeColor = System.Drawing.Color.Black;
        lblNameHeader.Location = new System.Drawing.Point(0, 5);
        lblNameHeader.Name = "lblNameHeader";
        lblNameHeader.Size = new System.Drawing.Size(47, 13);
        lblNameHeader.TabIndex = 0;
        lblNameHeader.Text = "Name: ";

        // 
        // lblDescriptionHeader
        // 
        lblDescriptionHeader.AutoSize = true;
        lblDescriptionHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", (float)8.25, System.Drawing.FontStyle.Bold,
            System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        lblDescriptionHeader.ForeColor = System.Drawing.Color.Black;
        lblDescriptionHeader.Location = new System.Drawing.Point(0, 35);
        lblDescriptionHeader.Name = "lblDescriptionHeader";
        lblDescriptionHeader.Size = new System.Drawing.Size(75, 13);
        lblDescriptionHeader.TabIndex = 1;
        lblDescriptionHeader.Text = "Description:";

        // 
        // lblCreatedBy
        // 
        lblCreatedBy.AutoSize = true;
        lblCreatedBy.Font = new System.Drawing.Font("Microsoft Sans Serif", (float)8.25, System.Drawing.FontStyle.Bold,
            System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        lblCreatedBy.ForeColor = System.Drawing.Color.Black;
        lblCreatedBy.Location = new System.Drawing.Point(0, 81);
        lblCreatedBy.Name = "lblCreatedBy";
        lblCreatedBy.Size = new System.Drawing.Size(73, 13);
        lblCreatedBy.TabIndex = 2;
        lblCreatedBy.Text = "Created By:";

        // 
        // lblNameValue
        // 
        lblNameValue.AutoSize = true;
        lblNameValue.Location = new System.Drawing.Point(45, 5);
        lblNameValue.Name = "lblNameValue";
        lblNameValue.Size = new System.Drawing.Size(85, 13);
        lblNameValue.TabIndex = 3;
        lblNameValue.Text = "Name goes here";

        // 
        // lblDescValue
        // 
        lblDescValue.Location = new System.Drawing.Point(76, 35);
        lblDescValue.Name = "lblDescValue";
        lblDescValue.Size = new System.Drawing.Size(177, 37);
        lblDescValue.TabIndex = 4;
        lblDescValue.Text = "Desc goes here";

        // 
        // lblCreatedByValue
        // 
        lblCreatedByValue.Location = new System.Drawing.Point(76, 81);
        lblCreatedByValue.Name = "lblCreatedByValue";
        lblCreatedByValue.Size = new System.Drawing.Size(177, 21);
        lblCreatedByValue.TabIndex = 5;
        lblCreatedByValue.Text = "Created By goes here";

        // 
        // linklblMoreInfo
        // 
        linklblMoreInfo.AutoSize = true;
        linklblMoreInfo.Location = new System.Drawing.Point(0, 102);
        linklblMoreInfo.Name = "linklblMoreInfo";
        linklblMoreInfo.Size = new System.Drawing.Size(85, 13);
        linklblMoreInfo.TabIndex = 6;
        linklblMoreInfo.TabStop = true;
        linklblMoreInfo.Text = "More information";
        linklblMoreInfo.Click += linklblMoreInfo_Click;

        // 
        // ExtensionPanel
        // 
        AutoScaleDimensions = new System.Drawing.SizeF((float)6, (float)13);
        AutoScaleMode = AutoScaleMode.Font;
        BackColor = System.Drawing.Color.White;
        Controls.Add(linklblMoreInfo);
        Controls.Add(lblCreatedByValue);
        Controls.Add(lblDescValue);
        Controls.Add(lblNameValue);
        Controls.Add(lblCreatedBy);
        Controls.Add(lblDescriptionHeader);
        Controls.Add(lblNameHeader);
        Name = "ExtensionPanel";
        Size = new System.Drawing.Size(256, 150);
        ResumeLayout(false);
        PerformLayout();
    }

    private Label lblNameHeader;
    private Label lblDescriptionHeader;
    private Label lblCreatedBy;
    private Label lblNameValue;
    private Label lblDescValue;
    private Label lblCreatedByValue;
    private LinkLabel linklblMoreInfo;

    #endregion
}
