/*
 * Holds a list of child tasks, hidden from property grids by Browsable(false).
 */
namespace Quaberia.Core.Interfaces
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using Quaberia.Core.Objects;

    public interface IRepeater
    {
        [Browsable(false)]
        List<Task> Tasks { get; set; }
    }
}
