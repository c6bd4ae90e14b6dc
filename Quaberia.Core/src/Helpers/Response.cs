using System;
using System.IO;
using Quaberia.Core.Objects;

namespace Quaberia.Core.Helpers
{
    /// <summary>
    /// Make this class implement IDisposable do we can
    /// return response data as a string and automatically
    /// dispose the response object.
    /// </summary>
    public class Response : IDisposable
    {
        /// <summary>
        /// Dispose sets this to null.
        /// </summary>
        public object HostContainer { get; set; }

        public object Engine { get; set; }

        /// <summary>
        /// Captured output written into the result stream
        /// </summary>
        public TextWriter Writer = new StringWriter();

        /// <summary>
        /// The escapeRazor flag only ever sets EscapeRazor on the owning RazorHelper and never
        /// clears it. A null useRazorEngine leaves the object's own setting as it is.
        /// </summary>
        public virtual void Write(QuaberiaObject value, bool escapeRazor = false, bool? useRazorEngine = null)
        {
            if (escapeRazor)
            {
                var helper = Engine as RazorHelper;

                if (helper != null)
                {
                    helper.EscapeRazor = true;
                }
            }

            if (useRazorEngine != null && value != null)
            {
                value.UseRazorEngine = (bool) useRazorEngine;
            }

            // The object is written as its resolved value, not through ToString().
            string textToWrite = QuaberiaObjectHelper.GetObjectValue(value, true);

            Writer.Write(textToWrite);               
        }

        public virtual void Write(object value)
        {
            this.Writer.Write(value);
        }

        public virtual void WriteLine(object value)
        {
            this.Write(value);
            // This always uses a Windows line break, whatever the platform.
            this.Write("\r\n");
        }

        public virtual void WriteFormat(string format, params object[] args)
        {
            // Throws FormatException when the placeholders don't match args.
            var text = string.Format(format, args);

            this.Write(text);
        }

        /// <summary>
        /// Captures the response of the writer and returns a string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return Writer.ToString();
        }

        /// <summary>
        /// Closes the writer and drops references to the engine and host. With a StringWriter,
        /// ToString still returns the captured text afterwards.
        /// </summary>
        public virtual void Dispose()
        {
            Writer.Close();
            Engine = null;
            HostContainer = null;
        }

        /// <summary>
        /// Sets the internal Textwriter used to store output on the ResponseWriter.
        /// The TextWriter manages where content is written to (memory, file etc).
        /// If you set a TextWriter you should not call Flush, but rather let the
        /// Textwriter manage the flushing.
        /// </summary>
        /// <param name="writer"></param>
        public virtual void SetTextWriter(TextWriter writer)
        {
            // close any open text writers first
            if (Writer != null)
                Writer.Close();

            // set new text writer
            Writer = writer;
        }
    }
}
