/*
 * Runs only the latest supplied action once calls stop for a given delay. Each Debounce call
 * replaces the pending action and resets the countdown. The first call starts a single background
 * thread that subtracts frequency from the countdown every frequency milliseconds. At zero the
 * action is swapped out atomically and invoked on that thread, not on the caller's thread. Dispose
 * interrupts the thread to end the loop.
 */
using System;
using System.Threading;

namespace GarbeRa.UI.Extensions
{
    public class Debouncer : IDisposable
    {
        private Thread thread;
        private volatile Action action;
        private volatile int delay;
        private volatile int frequency;

        /// <summary>
        /// Debounce
        /// </summary>
        public void Debounce(Action action, int delay = 500, int frequency = 10)
        {
            this.action = action;
            this.delay = delay;
            this.frequency = frequency;

            if (this.thread == null)
            {
                this.thread = new Thread(() => this.RunThread()) { IsBackground = true };
                this.thread.Start();
            }
        }

        /// <summary>
        /// Run thread
        /// </summary>
        private void RunThread()
        {
            while (true)
            {
                // With the defaults, 500 less 10 per tick reaches zero after 50 ticks, about half
                // a second after the last call.
                this.delay -= this.frequency;
                try
                {
                    Thread.Sleep(this.frequency);
                }
                catch (ThreadInterruptedException)
                {
                    return;
                }

                if (this.delay <= 0)
                {
                    Action current = Interlocked.Exchange(ref this.action, null);
                    if (current != null)
                    {
                        current.Invoke();
                    }
                }
            }
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            if (this.thread != null)
            {
                this.thread.Interrupt();
                this.thread = null;
            }
        }
    }
}
