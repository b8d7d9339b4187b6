/*
 * Contract the controller uses to drive the window: fetch progress and percent, error messages,
 * the dispensary list to show, and the loaded locations.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Dispensaries.Core;

namespace Dispensaries
{
    public enum FetchingState
    {
        Complete,
        InProgress
    }

    public interface IMainView
    {
        void SetFetchingState(FetchingState fetchingState, int percentComplete = 0);

        void ShowError(string message);

        void SetDispensaries(List<Dispensary> dispensaries);

        void SetLocations(List<string> locations);

    }
}
