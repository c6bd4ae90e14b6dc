using System;

namespace Quaberia.UI.Objects
{
    /// <summary>
    /// Names the workflow or dashboard file that a library panel event is about.
    /// </summary>
    public class FileEventArgs : EventArgs
    {
        public string Path { get; set; }
    }
}
