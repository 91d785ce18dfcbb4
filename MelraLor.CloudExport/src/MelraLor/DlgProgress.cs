using System;
using System.Windows.Forms;

namespace MelraLor
{
    /// <summary>
    /// Progress of an upload: the file being uploaded with its own bar, and a bar over all files.
    /// </summary>
    internal partial class DlgProgress : Form
    {
        public DlgProgress()
        {
            InitializeComponent();
        }

        public void SetFileLabel(string text)
        {
            OnDialogThread(() => labelFile.Text = text);
        }

        public void SetTotalMin(int value)
        {
            OnDialogThread(() => progressBarTotal.Minimum = value);
        }

        public void SetTotalMax(int value)
        {
            OnDialogThread(() => progressBarTotal.Maximum = value);
        }

        public void SetTotalCurrent(int value)
        {
            OnDialogThread(() => progressBarTotal.Value = value);
        }

        public int GetTotalCurrent()
        {
            return progressBarTotal.Value;
        }

        public void SetFileMin(int value)
        {
            OnDialogThread(() => progressBarFile.Minimum = value);
        }

        public void SetFileMax(int value)
        {
            OnDialogThread(() => progressBarFile.Maximum = value);
        }

        public void SetFileCurrent(int value)
        {
            OnDialogThread(() => progressBarFile.Value = value);
        }

        public int GetFileMax()
        {
            return progressBarFile.Maximum;
        }

        /// <summary>
        /// AwsUpload's ProgressTracker calls from a worker thread, so the controls are set on the
        /// dialog's own thread.
        /// </summary>
        private void OnDialogThread(Action action)
        {
            if (InvokeRequired)
                Invoke(action);
            else
                action();
        }

        private void DlgProgress_Load(object sender, EventArgs e)
        {
            MessagePoolBase.TranslateForm(this);
        }
    }
}
