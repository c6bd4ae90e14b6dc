/*
 * A typed setting as read from storage, with its matching scope and update time.
 */
using System;

namespace Quaberia.Settings.Objects
{
    public class Setting<T>
    {
        public string Name { get; set; }

        public Scope Scope { get; set; }

        public T Value { get; set; }

        public DateTime LastUpdatedAt { get; set; }
    }
}
