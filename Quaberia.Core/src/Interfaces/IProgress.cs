/*
 * Progress channel for a running task: integer updates, completion and cancellation.
 */
namespace Quaberia.Core.Interfaces
{
    using System;

    public interface IProgress
    {
        bool Cancelled { get; set; }

        void Complete();

        void Update(int progress);

        void Cancel();
    }
}
