/*
 * Test double for IMainView that keeps each error and fetching state and the latest dispensary and
 * location lists, plus a base class that gives each test its own temporary working directory and
 * removes it afterwards.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Dispensaries;
using Dispensaries.Core;

namespace Dispensaries.Tests
{
    /// <summary>
    /// IMainView that records what the controller reports; called from timer and worker threads.
    /// </summary>
    class RecordingView : IMainView
    {
        public readonly List<string> Errors = new List<string>();
        public readonly List<FetchingState> States = new List<FetchingState>();
        /// <summary>
        /// Signalled on every SetDispensaries call, so a test can wait for the view to be updated
        /// from another thread.
        /// </summary>
        public readonly AutoResetEvent DispensariesSet = new AutoResetEvent(false);
        public List<Dispensary> Dispensaries = new List<Dispensary>();
        public List<string> Locations;

        public void SetFetchingState(FetchingState fetchingState, int percentComplete = 0)
        {
            lock (States)
            {
                States.Add(fetchingState);
            }
        }

        public void ShowError(string message)
        {
            lock (Errors)
            {
                Errors.Add(message);
            }
        }

        public void SetDispensaries(List<Dispensary> dispensaries)
        {
            // The list is copied, so later changes to the caller's list do not alter what the test
            // asserts on.
            Dispensaries = new List<Dispensary>(dispensaries);
            DispensariesSet.Set();
        }

        public void SetLocations(List<string> locations)
        {
            Locations = locations;
        }
    }

    /// <summary>
    /// Runs each test in its own empty working directory, where the history file "data" lives.
    /// </summary>
    public abstract class WorkingDirectoryTest : System.IDisposable
    {
        /// <summary>
        /// Captured during field initialisation, before the constructor switches directories.
        /// </summary>
        private readonly string mOldDirectory = Directory.GetCurrentDirectory();
        protected readonly string mDirectory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        protected WorkingDirectoryTest()
        {
            Directory.CreateDirectory(mDirectory);
            Directory.SetCurrentDirectory(mDirectory);
        }

        public void Dispose()
        {
            // The old directory is restored first so the one being deleted is no longer current,
            // and the deletion is recursive to remove every file the test wrote.
            Directory.SetCurrentDirectory(mOldDirectory);
            Directory.Delete(mDirectory, true);
        }
    }
}
