namespace Quaberia.Core.Interfaces
{
    using System.Windows.Forms;
    using Quaberia.Core.Objects;

    /// <summary>
    /// Contract for a text editor
    /// </summary>
    public interface ITextEditor
    {
        /// <summary>
        /// Any additional parameters this editor requires
        /// </summary>
        object[] AdditionalParams
        {
            // Values specific to the editor; what they mean depends on the implementation.
            get; set;
        }

        /// <summary>
        /// The task assocaited with the text editor. 
        /// Allows the task to be piggy backed from user interface to user interface.
        /// </summary>
        Task Task
        {
            // Lets the task move between editors.
            get; set;
        }

        /// <summary>
        /// Sets the text in the editor
        /// </summary>
        System.Threading.Tasks.Task SetTextAsync( Objects.QuaberiaObject input );

        /// <summary>
        /// Returns the text entered in the text editor
        /// </summary>
        /// <returns>The text</returns>
        QuaberiaObject GetText();

        /// <summary>
        /// Shows the specified dialog
        /// </summary>
        /// <returns>The result of the dialog upon closing</returns>
        DialogResult ShowDialog( IWin32Window owner );

        /// <summary>
        /// Shows the warning message if one has been set
        /// </summary>
        bool ShowWarningMessage( string msg );

        /// <summary>
        /// Sets the warning message to be shown in the editor
        /// </summary>
        void SetShowWarningMessage( string msg );
    }
}
