using System;
using System.IO;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Forms;
using Quaberia.Core.Objects;
using Quaberia.Core.Extensions;
using System.Windows.Forms;

namespace Quaberia.UserInterface
{
    /// <summary>
    /// The expected type of the Input Box response.
    /// </summary>
    public enum InputTaskType
    {
        /// <summary>
        /// A number without a decimal point
        /// </summary>
        Integer,
        /// <summary>
        /// A number with a decimal point 
        /// </summary>
        Double,
        /// <summary>
        /// A floating point number
        /// </summary>
        FloatingPoint,
        /// <summary>
        /// A char
        /// </summary>
        Character,
        /// <summary>
        /// A string of characters
        /// </summary>
        String,
        /// <summary>
        /// A date and time
        /// </summary>
        DateTime,
        /// <summary>
        /// A file
        /// </summary>
        File,
        /// <summary>
        /// A folder
        /// </summary>
        Folder,
        /// <summary>
        /// A QuaberiaObject
        /// </summary>
        QuaberiaObject
    }
}
