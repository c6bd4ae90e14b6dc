/*
 * Blocks the caller until a progress manager reports that it has finished. It polls GetProgress on
 * a BackgroundWorker thread and signals an AutoResetEvent when polling ends. WaitForProgress fills
 * the shared fields, starts CheckPostProgress and waits. It then clears those fields and rethrows
 * any exception the worker recorded.
 */
using System;
using System.ComponentModel;
using System.Threading;
using Sage.ObjectStore;


namespace WeltaFen.Sage200V10.Helpers
{
    public class ProgressManagerHelper
    {
        private BackgroundWorker _progressInterrogator;
        private IProgressManager _progressManager;
        private AutoResetEvent _resetEvent;
        private Exception _exception;


        /// <summary>
        /// Runs Progress Collector in a separate Thread
        /// This method will block any calling thread until the thread running the ProgressManager is complete
        /// </summary>
        /// <param name="progressManager"></param>
        public void WaitForProgress(IProgressManager progressManager)
        {
            this._progressManager = progressManager;

            // The event starts unsignalled, so WaitOne holds the caller until the worker's finally
            // block calls Set.
            _resetEvent = new AutoResetEvent(false);

            _progressInterrogator = new BackgroundWorker();
            _progressInterrogator.DoWork += CheckPostProgress;
            _progressInterrogator.RunWorkerAsync();

            //wait here for thread to run:
            _resetEvent.WaitOne();

            //finished:
            _progressManager = null;
            _progressInterrogator = null;
            _resetEvent = null;

            // The exception was captured on the worker thread, either reported by the finished
            // progress or raised while polling, and is rethrown here on the caller's thread.
            if (_exception != null)
            {
                throw _exception;
            }
        }

        private void CheckPostProgress(object sender, DoWorkEventArgs e)
        {
            bool isRunning = true;

            try
            {
                do
                {
                    // The loop calls GetProgress repeatedly with no delay until a progress reports
                    // IsFinished.
                    var progress = _progressManager.GetProgress();
                    if (progress.IsFinished)
                    {
                        _exception = progress.GetException();
                        isRunning = false;
                    };
                } while (isRunning);
            }
            catch (Exception ex)
            {
                _exception = ex;
            }
            finally
            {
                // Set runs in finally, so the waiting caller is released even when GetProgress
                // throws; without it WaitForProgress would block forever.
                _resetEvent.Set();
            }
        }
    }
}
