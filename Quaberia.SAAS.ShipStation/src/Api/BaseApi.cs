using System;
using Quaberia.SAAS.ShipStation.Client;

namespace Quaberia.SAAS.ShipStation.Api
{
    /// <summary>
    /// Base API
    /// </summary>
    public abstract class BaseApi : IDisposable
    {
        /// <summary>
        /// Gets or Sets Client
        /// </summary>
        internal ApiClient Client { get; set; }

        private bool disposed;

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseApi"/> class
        /// </summary>
        public BaseApi(ApiClient apiClient)
        {
            // All Api objects of one ApiClient share this same instance, along with its
            // credentials and rate-limit waits.
            this.Client = apiClient;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        //Dispose pattern - https://docs.microsoft.com/en-us/dotnet/standard/garbage-collection/implementing-dispose#resource-cleanup-with-the-dispose-methods
        protected virtual void Dispose(bool disposing)
        {
            // Repeated Dispose calls are no-ops.
            if (disposed)
            {
                return;
            }

            // Client becomes null, so any call made through this Api after disposal throws
            // NullReferenceException.
            if (disposing)
            {
                //Cleanup

                this.Client = null;
            }

            //Nothing unmanaged happening, there's no destructor in this class, so it all ends here.

            disposed = true;
        }
    }

}
