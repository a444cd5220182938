using System;
using System.Threading;

namespace lorrevia.com.Bridge.Common
{
    /// <summary>
    /// Cancellation shared by the steps of one run (a transfer and its ZIP step): Ctrl+C cancels
    /// Token instead of ending the process, so the running step stops and its cleanup still runs.
    /// </summary>
    public class CancelControllerSimple
    {
        private CancellationTokenSource m_Source = new CancellationTokenSource();

        public CancelControllerSimple()
        {
            Console.CancelKeyPress += doCancelKeyPress;
        }

        /// <summary>
        /// Passed to every cancellable call of the steps.
        /// </summary>
        public CancellationToken Token { get { return m_Source.Token; } }

        private void doCancelKeyPress(object inSender, ConsoleCancelEventArgs inArgs)
        {
            inArgs.Cancel = true;
            m_Source.Cancel();
        }
    }
}
