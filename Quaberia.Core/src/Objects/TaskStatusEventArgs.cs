/*
 * Event data carrying a single task status value.
 */
using System;

namespace Quaberia.Core.Objects
{
    public class TaskStatusEventArgs : EventArgs
    {
        public TaskStatusEnum Status { get; set; }
    }
}
