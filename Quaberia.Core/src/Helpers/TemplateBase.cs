using System;
using Quaberia.Core.Objects;

namespace Quaberia.Core.Helpers
{
    /// <summary>
    /// Base class of the templates that RazorHelper compiles. The generated class overrides
    /// Execute, which writes the template's text and values to Response.
    /// </summary>
    public abstract class TemplateBase : IDisposable
    {
        public Response Response { get; } = new Response();

        /// <summary>
        /// The RazorHelper that renders this template; Response uses it to set EscapeRazor.
        /// </summary>
        public object Engine
        {
            get { return Response.Engine; }
            set { Response.Engine = value; }
        }

        public object HostContainer
        {
            get { return Response.HostContainer; }
            set { Response.HostContainer = value; }
        }

        /// <summary>
        /// The variables and object the template reads (a Context); dynamic, so template code can
        /// write Context.Current["Name"] without a cast.
        /// </summary>
        public dynamic Context { get; set; }

        public abstract void Execute();

        /// <summary>
        /// A QuaberiaObject (such as a workflow variable) is written as its resolved value, any
        /// other value as its text.
        /// </summary>
        public virtual void Write(object value)
        {
            if (value is QuaberiaObject quaberiaObject)
                Response.Write(quaberiaObject);
            else
                Response.Write(value);
        }

        public virtual void WriteLiteral(object value)
        {
            Response.Write(value);
        }

        /// <summary>
        /// Writes an attribute whose value holds code, as Razor generates the call: the prefix
        /// (' name="'), each part of the value after its leading space, then the suffix. Each part
        /// is a tuple of (space, position), (value, position) and whether it is literal text, which
        /// is written as it is; code goes through Write.
        /// </summary>
        public virtual void WriteAttribute(string name, Tuple<string, int> prefix, Tuple<string, int> suffix, params object[] values)
        {
            WriteLiteral(prefix.Item1);
            foreach (dynamic value in values)
            {
                WriteLiteral((object)value.Item1.Item1);
                if (value.Item3)
                    WriteLiteral((object)value.Item2.Item1);
                else
                    Write((object)value.Item2.Item1);
            }
            WriteLiteral(suffix.Item1);
        }

        public virtual void Dispose()
        {
            Response.Dispose();
        }
    }
}
