/*
 * Carries one error message; import tasks append these to a record's Errors list when it fails.
 */
namespace Quaberia.SAAS.DDTrackPlus.Model
{
    public class Error
    {
        #region Constructors

        public Error()
        {
        }

        public Error(string message)
        {
            Message = message;
        }

        #endregion Constructors

        #region Properties

        public string Message { get; set; }

        #endregion Properties
    }
}
