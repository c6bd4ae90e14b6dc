namespace Quaberia.SAAS.WordPress.Client.Objects
{
    using System;

    /// <summary>
    ///     Represents a WordPress error that ocurred during the request.
    /// </summary>
    public class WordPressException : Exception
    {
        /// <summary>
        ///     The WordPress error that occured.
        /// </summary>
        public Error WordPressError { get; set; }

        /// <summary>
        ///     The message for the exception.
        /// </summary>
        public override string Message => WordPressError.ToString();

        /// <inheritdoc cref="WordPressException" />
        public WordPressException(Error error)
        {
            // Message reads from this error, so a null error makes Message throw when it is read.
            WordPressError = error;
        }
    }
}
