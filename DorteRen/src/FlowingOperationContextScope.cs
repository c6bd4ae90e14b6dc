using System;
using System.ServiceModel;
using System.Threading.Tasks;

namespace DorteRen
{
    /// <summary>
    /// An operation context scope that stays valid across an await: the async API calls attach their
    /// request headers to it and await through <see cref="TaskExt.ContinueOnScope{T}"/>, which puts the
    /// scope's context back as the current one on the thread that goes on after the call.
    /// </summary>
    public sealed class FlowingOperationContextScope : IDisposable
    {
        private readonly OperationContext _original;
        private bool _disposed;

        public FlowingOperationContextScope(IContextChannel channel)
        {
            _original = OperationContext.Current;
            Context = new OperationContext(channel);
            OperationContext.Current = Context;
        }

        internal OperationContext Context { get; }

        internal void Continue()
        {
            if (!_disposed)
            {
                OperationContext.Current = Context;
            }
        }

        public void Dispose()
        {
            if (!_disposed)
            {
                _disposed = true;
                OperationContext.Current = _original;
            }
        }
    }

    public static class TaskExt
    {
        /// <summary>Awaits the call and continues with the scope's operation context current.</summary>
        public static async Task<T> ContinueOnScope<T>(this Task<T> task, FlowingOperationContextScope scope)
        {
            try
            {
                return await task.ConfigureAwait(false);
            }
            finally
            {
                scope.Continue();
            }
        }
    }
}
