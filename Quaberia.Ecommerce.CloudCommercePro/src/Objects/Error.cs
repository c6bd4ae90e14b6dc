namespace Quaberia.Ecommerce.CloudCommercePro.Objects
{
    /// <summary>
    /// A model of the error that can be associated to any entity.
    /// </summary>
    public class Error
    {
        /// <summary>
        /// Parameterless constructor kept for serialisation; Message stays null, which the owning
        /// entities read as "no error".
        /// </summary>
        public Error()
        {
        }

        public Error(int level,
                     string message)
        {
            Level = level;
            Message = message;
        }

        public int Level { get; set; }

        /// <summary>
        /// Error message.
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// For example, level 2 with message "Timeout" gives "2 - Timeout".
        /// </summary>
        public override string ToString()
        {
            return string.Format(
                "{0} - {1}",
                Level,
                Message);
        }
    }
}
