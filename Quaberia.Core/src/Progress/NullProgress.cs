/*
 * A do-nothing IProgress: Update and Complete ignore their calls, and Cancel just sets Cancelled
 * to true.
 */
namespace Quaberia.Core.Progress
{
    using System;
    using System.Runtime.CompilerServices;
    using Quaberia.Core.Interfaces;

    public class NullProgress : IProgress
    {
        public void Cancel()
        {
            this.Cancelled = true;
        }

        public void Complete()
        {
        }

        public void Update(int progress)
        {
        }

        public bool Cancelled { get; set; }
    }
}
