/*
 * Runs an async callback repeatedly on a background task, waiting a fixed delay after each call.
 * It stops when the callback returns false, throws, or Stop cancels the run. An int flag, updated
 * with Interlocked, records whether a run is active. Each run captures the token of the current
 * CancellationTokenSource. Stop swaps in a fresh source and cancels the old one, so a later Start
 * gets an uncancelled token.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Talteto.Shared.Utils
{
    public class PeriodicTimer
    {
        private const int TRUE = 1;
        private const int FALSE = 0;

        private int _isWorking = 0;
        private CancellationTokenSource _workingSource = new CancellationTokenSource();

        public bool IsWoriking
        {
            get
            {
                if (_isWorking != TRUE)
                    return false;

                return true;
            }
        }

        public void Start(int millisecs, Func<CancellationToken, Task<bool>> callback)
        {
            // A Start while a run is active is ignored, and its interval and callback are
            // discarded.
            if (IsWoriking)
            {
                return;
            }

            SafeChangeWorkingState(true);

            // The token is passed both as the state the loop reads and as the StartNew token, so
            // an already cancelled source prevents the task from starting.
            Task.Factory.StartNew(async (arg) =>
            {
                await StartLoop(millisecs, callback, (CancellationToken)arg);
            }, _workingSource.Token, _workingSource.Token, TaskCreationOptions.LongRunning, TaskScheduler.Default).ConfigureAwait(false);
        }

        private async Task StartLoop(int millisecs, Func<CancellationToken, Task<bool>> callback, CancellationToken token)
        {
            try
            {
                bool isNeedContinue = true;

                while (isNeedContinue)
                {
                    // Cancellation is checked only here, so a Stop during a callback or delay
                    // takes effect before the next call.
                    token.ThrowIfCancellationRequested();

                    isNeedContinue = await callback(token);

                    // The delay counts from each callback's end: 1000 ms with a 200 ms callback
                    // spaces calls about 1200 ms apart.
                    await Task.Delay(millisecs);
                }
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception)
            {
                // A failed callback ends the loop, so the timer no longer counts as working
                // unless a Stop has already handed the state to a newer run.
                if (!token.IsCancellationRequested)
                    SafeChangeWorkingState(false);

                throw;
            }
        }

        public void Stop()
        {
            CancellationTokenSource prev = Interlocked.Exchange(ref _workingSource, new CancellationTokenSource());
            prev.Cancel();

            SafeChangeWorkingState(false);
        }

        private void SafeChangeWorkingState(bool value)
        {
            Interlocked.Exchange(ref _isWorking, value ? TRUE : FALSE);
        }
    }
}
