/*
 * Button clicks and the view-mode radio buttons are passed to MainController as calls, and the
 * controller reports back through the IMainView methods, which may run on timer or worker threads.
 * SetFetchingState and ShowError post themselves to the UI thread and return at once.
 * SetDispensaries blocks until the grid is rebuilt. SetLocations stores the list that the
 * bulk-start button later hands back to the controller. MainController must be assigned before the
 * form takes input, because every handler calls through it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dispensaries.Core;

namespace Dispensaries
{
    /// <summary>
    /// Main window: hands the user's actions to MainController and shows what it reports.
    /// </summary>
    partial class FormMain : Form, IMainView
    {
        #region Fields

        /// <summary>
        /// Replaced by SetLocations; until then a bulk start passes this empty list.
        /// </summary>
        private List<string> mLocations = new List<string>();

        #endregion Fields

        #region Properties

        public MainController MainController { get; set; }

        #endregion Properties

        #region Constructors

        public FormMain()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region IMainView

        /// <summary>
        /// Timer and worker threads are handed on to the UI thread.
        /// </summary>
        public void SetFetchingState(FetchingState fetchingState, int percentComplete = 0)
        {
            if (InvokeRequired)
            {
                // BeginInvoke queues the call and returns, so a worker reporting progress never
                // waits for the UI; the queued call re-enters this method on the UI thread and
                // passes the check.
                BeginInvoke(new Action(() => SetFetchingState(fetchingState, percentComplete)));
                return;
            }

            bool inProgress = fetchingState == FetchingState.InProgress;
            mStartButton.Enabled = !inProgress;
            mBulkStartButton.Enabled = !inProgress;
            mStopButton.Enabled = inProgress;
            // The bar shows progress only while in progress, clamped to 0..100; for example 130
            // shows as 100 and -5 as 0. Any other state resets it to 0.
            mProgressBar.Value = inProgress ? Math.Max(0, Math.Min(100, percentComplete)) : 0;
        }

        public void ShowError(string message)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<string>(ShowError), message);
                return;
            }

            MessageBox.Show(this, message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Waits for the UI thread, so the rows are copied before the caller changes the list again.
        /// </summary>
        public void SetDispensaries(List<Dispensary> dispensaries)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<List<Dispensary>>(SetDispensaries), dispensaries);
                return;
            }

            // The grid is rebuilt from scratch on each call, with rows in list order, rather than
            // appended to.
            mDispensariesGridView.Rows.Clear();
            foreach (Dispensary dispensary in dispensaries)
            {
                mDispensariesGridView.Rows.Add(dispensary.Name, dispensary.Phone, dispensary.Email,
                    dispensary.City, dispensary.Website);
            }
        }

        public void SetLocations(List<string> locations)
        {
            // Keeps the caller's list object itself, not a copy, so the next bulk start passes
            // whatever that list then holds.
            mLocations = locations;

            mLocationsListBox.Items.Clear();
            // ListBox.Items.AddRange takes an object array, hence the conversion.
            mLocationsListBox.Items.AddRange(locations.ToArray());
        }

        #endregion IMainView

        #region Event handlers

        private void mStartButton_Click(object sender, EventArgs e)
        {
            MainController.StartFetching(mUrlTextBox.Text.Trim());
        }

        private void mStopButton_Click(object sender, EventArgs e)
        {
            MainController.StopFetching();
        }

        private void mBulkStartButton_Click(object sender, EventArgs e)
        {
            MainController.StartBulkFetching(mLocations);
        }

        private void mLoadLocationsButton_Click(object sender, EventArgs e)
        {
            if (mOpenFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                MainController.LoadLocationsList(mOpenFileDialog.FileName);
            }
        }

        private void mExportButton_Click(object sender, EventArgs e)
        {
            if (mSaveFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                MainController.Export(mSaveFileDialog.FileName);
            }
        }

        private void mClearHistoryButton_Click(object sender, EventArgs e)
        {
            MainController.ClearHistory();
        }

        /// <summary>
        /// CheckedChanged fires both for the button losing its check and for the one gaining it, so
        /// one switch can call SetViewMode twice. The mode is read from whichever button is
        /// checked, not from sender.
        /// </summary>
        private void mViewModeRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (mNewOnlyRadioButton.Checked)
            {
                MainController.SetViewMode(ViewMode.NewOnly);
            }
            else if (mTodayRadioButton.Checked)
            {
                MainController.SetViewMode(ViewMode.Today);
            }
            else if (mAllTimeRadioButton.Checked)
            {
                MainController.SetViewMode(ViewMode.AllTime);
            }
        }

        #endregion Event handlers
    }
}
