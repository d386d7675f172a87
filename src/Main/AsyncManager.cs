/*
 * Runs one background job at a time around a shared progress dialog. RunAsync raises
 * AsyncChanged(true), optionally shows the dialog over the owner form, awaits the job, then hides
 * the dialog and raises AsyncChanged(false). Cancellation goes from the dialog's cancel button
 * through Cancel to the source made by the latest GetCancellationToken call, so a job should fetch
 * its token before it starts. The dialog follows the owner form as it moves or resizes.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace GalvoLin.Src.Main {
    public class AsyncManager {

        /// <summary>
        /// Holds the most recent job so IsRunning can report on it; each RunAsync call replaces it
        /// and nothing clears it.
        /// </summary>
        private Task task;
        private CancellationTokenSource cancelSrc;

        private readonly FormProgress progDlg;
        private readonly FormMain ownerFrm;

        private string msg;
        public string Msg {
            get { return msg; }
            // The setter both stores the text and forwards it to the progress dialog.
            set { msg = value; progDlg.SetMsg(value); }
        }

        public bool IsUseCancel {
            get { return progDlg.IsUseCancel; }
            set { progDlg.IsUseCancel = value; }
        }
        public bool IsUseProgress { get; set; }
        public bool IsUseTreeView { get; set; }
        /// <summary>
        /// False before the first run and after the latest job has finished, faulted or been
        /// cancelled.
        /// </summary>
        public bool IsRunning => task != null && !task.IsCompleted;

        public AsyncManager(FormMain ownerFrm) {
            this.progDlg = new FormProgress();
            this.ownerFrm = ownerFrm;

            this.progDlg.CancelClick += FormProgress_CancelClick;
            this.ownerFrm.Resize += OwnerForm_Resize;
            this.ownerFrm.LocationChanged += OwnerForm_LocationChanged;
        }

        /// <summary>
        /// Each call disposes and replaces the source, so Cancel and the dialog's cancel button only
        /// affect the latest token; the token also cancels on its own after 55 minutes.
        /// </summary>
        public CancellationToken GetCancellationToken() {
            this.cancelSrc?.Dispose();
            this.cancelSrc = new CancellationTokenSource();
            this.cancelSrc.CancelAfter(TimeSpan.FromMinutes(55));
            return cancelSrc.Token;
        }

        public void Cancel() {
            // Does nothing when no token has been requested yet.
            this.cancelSrc?.Cancel();
        }

        public async Task RunAsync(Action act) {

            OnAsyncChanged(true);

            if (this.IsUseProgress) {
                this.progDlg.Show(this.ownerFrm);
            }

            try {
                // Task.Run moves the delegate off the calling thread. When called from the UI
                // thread, the await resumes there, so the finally block touches the dialog from
                // the thread that showed it.
                task = Task.Run(act);
                // If the job throws, the dialog is still hidden and AsyncChanged(false) raised.
                await task;
            } finally {
                if (this.IsUseProgress) {
                    this.progDlg.Hide();
                }

                OnAsyncChanged(false);
            }
        }

        public async Task RunAsync(Func<Task> funcAsync) {

            OnAsyncChanged(true);

            if (this.IsUseProgress) {
                this.progDlg.Show(this.ownerFrm);
            }

            try {
                // Unlike the Action overload, the function runs synchronously on the calling
                // thread until its first await.
                task = funcAsync();
                await task;
            } finally {
                if (this.IsUseProgress) {
                    this.progDlg.Hide();
                }

                OnAsyncChanged(false);
            }
        }

        public event EventHandler<AsyncManagerEventArgs> AsyncChanged;
        private void OnAsyncChanged(bool isStart) {
            AsyncChanged?.Invoke(this, new AsyncManagerEventArgs(isStart));
        }

        private void OwnerForm_LocationChanged(object sender, EventArgs e) {
            this.progDlg.Fit(this.ownerFrm);
        }
        private void OwnerForm_Resize(object sender, EventArgs e) {
            this.progDlg.Fit(this.ownerFrm);
        }

        private void FormProgress_CancelClick(object sender, EventArgs e) {
            this.Cancel();
        }
    }

    public class AsyncManagerEventArgs : EventArgs {

        public bool IsStart { get; }
        public bool IsEnd => !IsStart;

        public AsyncManagerEventArgs(bool isStart) {
            IsStart = isStart;
        }
    }
}
