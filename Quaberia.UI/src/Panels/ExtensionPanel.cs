/*
 * Shows one extension's name, description and creator in labels filled once by the constructor,
 * and keeps its URL privately; clicking the "More information" link hands that URL to
 * Process.Start.
 */
#region

using System.Diagnostics;
using System.Windows.Forms;

#endregion

namespace Quaberia.UI.Panels;

/// <summary>
///     A user control that will display details about a specific extension
/// </summary>
public partial class ExtensionPanel : UserControl
{
    #region "Constructors..."

    public ExtensionPanel(string name, string description, string createdBy, string url)
    {
        // Must run first: it creates the labels that the next lines assign to.
        InitializeComponent();
        lblNameValue.Text = name;
        lblDescValue.Text = description;
        lblCreatedByValue.Text = createdBy;
        helpUrl = url;
    }

    #endregion

    #region "Properties..."

    private string _helpUrl;

    private string helpUrl
    {
        get => _helpUrl;
        set => _helpUrl = value;
    }

    #endregion

    #region "Events..."

    private void linklblMoreInfo_Click(object sender, System.EventArgs e)
    {
        // Uses the URL given to the constructor.
        Process.Start(helpUrl);
    }

    #endregion
}
