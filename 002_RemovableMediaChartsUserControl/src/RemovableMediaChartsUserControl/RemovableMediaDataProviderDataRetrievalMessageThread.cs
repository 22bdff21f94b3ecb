/*
 * Ticks about once a second on a BackgroundWorker until cancelled, and on each tick calls a
 * supplied callback with the chart name and "retrieving". The base provider passes
 * UpdateDataRetrievalMessage, so the status bar's elapsed time keeps moving during a long query.
 * StartThread creates the worker, and CancelThread uses it without a null check, so StartThread
 * has to run first.
 */
namespace RemovableMediaChartsUserControl
{
    using System;
    using System.ComponentModel;
    using System.Threading;
    using System.Windows;
    using System.Windows.Threading;

    public class RemovableMediaDataProviderDataRetrievalMessageThread
    {
        private System.ComponentModel.BackgroundWorker
                            m_BackgroundWorker;

        /// <summary>
        /// Callback taking chart name and workflow step; its int result is ignored.
        /// </summary>
        Func<string, string, Int32> m_SetUpdateDataRetrievalMessageFunc;
        private string m_stringChartName;

        public RemovableMediaDataProviderDataRetrievalMessageThread(Func<string, string, Int32> SetUpdateDataRetrievalMessageFunc_in, string stringChartName_in)
        {
            // wire up the setter
            m_SetUpdateDataRetrievalMessageFunc = SetUpdateDataRetrievalMessageFunc_in;
            m_stringChartName = stringChartName_in;
        }

        public void StartThread()
        {
            // A new worker per start, so handlers are never attached twice to the same one.
            this.m_BackgroundWorker = new System.ComponentModel.BackgroundWorker();

            this.m_BackgroundWorker.WorkerReportsProgress = true;
            this.m_BackgroundWorker.WorkerSupportsCancellation = true;
            this.m_BackgroundWorker.DoWork += backgroundWorker1_DoWork;
            this.m_BackgroundWorker.ProgressChanged += backgroundWorker1_ProgressChanged;
            this.m_BackgroundWorker.RunWorkerCompleted += backgroundWorker1_RunWorkerCompleted;

            if (!this.m_BackgroundWorker.IsBusy)
            {
                this.m_BackgroundWorker.RunWorkerAsync();
            }
        }

        public void CancelThread()
        {
            if (this.m_BackgroundWorker.WorkerSupportsCancellation)
            {
                this.m_BackgroundWorker.CancelAsync();
            }
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            Int32
                intCounter = 0;
            // Cancellation is checked before each sleep, so after CancelAsync the loop ends within
            // about one second.
            while (true)
            {
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    break;
                }
                else
                {
                    Thread.Sleep(1000);

                    // ProgressChanged is raised through the synchronization context captured at
                    // RunWorkerAsync; started from the UI thread, the callback runs there. The
                    // counter value is not used by the handler.
                    worker.ReportProgress(intCounter++);
                }
            }
        }

        private void backgroundWorker1_ProgressChanged(object sender,
    ProgressChangedEventArgs e)
        {
            m_SetUpdateDataRetrievalMessageFunc(m_stringChartName, "retrieving");
        }

        /// <summary>
        /// Nothing to do on completion; cancellation just ends the ticks.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender,
            RunWorkerCompletedEventArgs e)
        {
        }

    }
}
