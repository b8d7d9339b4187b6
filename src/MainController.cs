/*
 * Fetches dispensaries through a single-URL scraper or a bulk scraper over many locations, merges
 * the results into a stored history, and feeds both the view and an Excel export. Initialize must
 * run before the other public methods, because it binds the view, creates both scrapers,
 * subscribes to their completion and error events, and loads the history. Each start call opens a
 * 500 ms timer that pushes progress to the view; completion, error or stop disposes it. On
 * completion, results are de-duplicated and merged into the all-time, today and new lists, the
 * history is saved, and the list for the current view mode is shown.
 */
using System;
using System.Collections.Generic;
using Dispensaries.Core;
using System.Threading;
using NLog;
using System.IO;
using ClosedXML.Excel;

namespace Dispensaries
{
    class MainController
    {
        #region Fields

        private IMainView mMainView;
        Logger mLogger = LogManager.GetCurrentClassLogger();

        private DispensaryDataScraper mDataScraper;

        /// <summary>
        /// Holds the items that were absent from history or had changed contact details in the
        /// latest completed fetch; each completion replaces it with a fresh list.
        /// </summary>
        private List<Dispensary> mNewItems;

        /// <summary>
        /// All dispensaries which were downloaded today.
        /// </summary>
        private List<Dispensary> mTodayItems;

        /// <summary>
        /// One timer field serves both scrapers; each start call assigns a new instance to it.
        /// </summary>
        private Timer mUpdateTimer;
        /// <summary>
        /// Holds the full history loaded from DispensaryStorage; merges change it in place, and it
        /// is saved after every completed fetch.
        /// </summary>
        private List<Dispensary> mAllTimeItems;
        /// <summary>
        /// Chooses which of the three lists GetVisibleDispensaries returns.
        /// </summary>
        private ViewMode mViewMode;
        DispensaryBulkDataScraper mBulkDataScraper;
        #endregion Fields

        #region Constructors

        public MainController()
        {
            mViewMode = ViewMode.NewOnly;
            mTodayItems = new List<Dispensary>();
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Beyond binding the view and scrapers, it resets the new and today lists, so today's list
        /// is kept only in memory and covers fetches since this call.
        /// </summary>
        public void Initialize(IMainView mainView)
        {
            mNewItems = new List<Dispensary>();
            mTodayItems = new List<Dispensary>();

            mMainView = mainView;

            mDataScraper = new DispensaryDataScraper();
            // Both scrapers share this error handler, which stops progress polling and returns the
            // view to the Complete state.
            mDataScraper.ErrorOccured += new EventHandler<ErrorEventArgs>(mDataScraper_ErrorOccured);
            mDataScraper.ScrappingCompleted += new EventHandler(DataScraperScrappingCompleted);

            mBulkDataScraper = new DispensaryBulkDataScraper();
            mBulkDataScraper.ErrorOccured += new EventHandler<ErrorEventArgs>(mDataScraper_ErrorOccured);
            mBulkDataScraper.ScrappingCompleted += new EventHandler(BulkDataScraperScrappingCompleted);

            mAllTimeItems = DispensaryStorage.Load();
        }

        private void DataScraperScrappingCompleted(object sender, EventArgs e)
        {
            try
            {
                // Stops progress ticks before the merge, so the timer stops reporting InProgress
                // once the merge sets Complete.
                mUpdateTimer.Dispose();
                List<Dispensary> dispensaries = mDataScraper.Dispensaries;
                CheckAndAddDispensaries(dispensaries);

            }
            catch (Exception exception)
            {
                LogAndShowException(exception);
            }
        }

        private void BulkDataScraperScrappingCompleted(object sender, EventArgs e)
        {
            try
            {
                mUpdateTimer.Dispose();
                List<Dispensary> dispensaries = mBulkDataScraper.Dispensaries;
                CheckAndAddDispensaries(dispensaries);
            }
            catch (Exception exception)
            {
                LogAndShowException(exception);
            }        

        }

        /// <summary>
        /// Any scraper error ends the run without merging partial results; only the exception
        /// message reaches the view.
        /// </summary>
        void mDataScraper_ErrorOccured(object sender, ErrorEventArgs e)
        {
            mUpdateTimer.Dispose();

            Exception exception = e.GetException();
            mMainView.ShowError(exception.Message);
            mMainView.SetFetchingState(FetchingState.Complete);
        }

        /// <summary>
        /// Logs the message together with the stack trace, but shows only the message to the user.
        /// </summary>
        private void LogAndShowException(Exception exception)
        {
            mLogger.Error("{0}\r\n{1}", exception.Message, exception.StackTrace);
            mMainView.ShowError(exception.Message);
        }

        /// <summary>
        /// Works in two passes: it first collapses duplicates inside the fetched batch, then merges
        /// each unique item into history and today's list, collecting the ones that count as new.
        /// </summary>
        private void CheckAndAddDispensaries(List<Dispensary> dispensaries)
        {
            //Clear new items
            mNewItems = new List<Dispensary>();

            //Collect unique downloaded items
            List<Dispensary> fetchedItems = new List<Dispensary>();
            // If the same name and city appear twice in one fetch with different website, email or
            // phone, the later entry replaces the earlier one in fetchedItems.
            for (int i = 0, count = dispensaries.Count; i < count; i++)
            {
                Dispensary dispensary = dispensaries[i];
                FindAndAddOrReplace(fetchedItems, dispensary);
            }

            //Refresh all time items
            for (int i = 0; i < fetchedItems.Count; i++)
            {
                Dispensary dispensary = fetchedItems[i];
                // Returns true when the item was missing from history or its contact details
                // changed, so both kinds show up in the NewOnly view.
                bool isNew = FindAndAddOrReplace(mAllTimeItems, dispensary);
                if (isNew)
                {
                    mNewItems.Add(dispensary);
                }

                // The return value is ignored here; today's list is updated the same way but is
                // not reset between fetches.
                FindAndAddOrReplace(mTodayItems, dispensary);
            }

            // Saves only after every fetched item has been merged, so the stored history matches
            // mAllTimeItems.
            DispensaryStorage.Save(mAllTimeItems);

            mMainView.SetFetchingState(FetchingState.Complete);
            UpdateView();    
        }

        /// <summary>
        /// Find and add or replace new dispensary to dispensaries collection.
        /// </summary>
        /// <param name="dispensaries">Collection of dispensaries.</param>
        /// <param name="dispensary">New dispensary.</param>
        /// <returns>Returns true if it is a new or changed dispensary.</returns>
        private bool FindAndAddOrReplace(List<Dispensary> dispensaries, Dispensary dispensary)
        {
            bool isNew = false;
            bool isFound = false;

            // The match key is name plus city, compared case-insensitively through ToLower;
            // website, email and phone are compared exactly with Equals.
            string newDispensaryName = dispensary.Name.ToLower();
            string newDispensaryCity = dispensary.City.ToLower();

            for (int i = 0; i < dispensaries.Count; i++)
            {
                var currentDispensary = dispensaries[i];

                if (currentDispensary.Name.ToLower().Equals(newDispensaryName)
                    && currentDispensary.City.ToLower().Equals(newDispensaryCity))
                {
                    // Example: stored ("Green Leaf", "Denver", phone "555") and incoming ("green
                    // leaf", "DENVER", phone "556") match on the key but differ in phone, so the
                    // stored entry is replaced and the method returns true; with identical
                    // contacts it returns false and leaves the list unchanged.
                    if(!currentDispensary.Website.Equals(dispensary.Website)
                        || !currentDispensary.Email.Equals(dispensary.Email)
                        || !currentDispensary.Phone.Equals(dispensary.Phone))
                    {
                        isNew = true;
                        //Replace with new data.
                        dispensaries[i] = dispensary;
                        break;
                    }

                    //Stop processing if found
                    isFound = true;
                    break;
                }
            }

            // Reached only when no entry matched the key, so the item is appended.
            if (!isNew && !isFound)
            {
                isNew = true;
                dispensaries.Add(dispensary);                
            }

            return isNew;
        }

        public void StartFetching(string url)
        {
            try
            {
                // The callback runs on a thread-pool thread, first after 500 ms and then every 500
                // ms, reading the scraper's current percent.
                mUpdateTimer = new Timer((state) =>
                {
                    mMainView.SetFetchingState(FetchingState.InProgress, mDataScraper.PercentCompleted);
                }, null, 500, 500);

                // Shows 0% at once instead of waiting for the first timer tick.
                mMainView.SetFetchingState(FetchingState.InProgress, 0);
                mDataScraper.Start(url);                
            }
            catch (Exception exception)
            {
                // A failed start disposes the timer and returns the view to Complete, so progress
                // does not keep being reported.
                mUpdateTimer.Dispose();
                mMainView.SetFetchingState(FetchingState.Complete);
                LogAndShowException(exception);
            }   
        }


        public void StopFetching()
        {
            try
            {
                // Stops both scrapers, since either a single-place or a bulk run may be in progress.
                mUpdateTimer.Dispose();
                // Stops both scrapers, because the single timer and view state do not record which
                // kind of run is active.
                mDataScraper.Stop();
                mBulkDataScraper.Stop();

                mMainView.SetFetchingState(FetchingState.Complete);
            }
            catch (Exception exception)
            {
                LogAndShowException(exception);
            }
        }

        /// <summary>
        /// Writes the list for the current view mode to a worksheet named "Data", with a header row
        /// followed by one row per dispensary; any failure is logged and shown instead of thrown.
        /// </summary>
        public void Export(string filename)
        {
            XLWorkbook workbook = null;
            try
            {
                workbook = new XLWorkbook();
                var worksheet = workbook.Worksheets.Add("Data");

                worksheet.Cell("A1").Value = "#";
                worksheet.Cell("B1").Value = "Dispensary Name";
                worksheet.Cell("C1").Value = "Phone";
                worksheet.Cell("D1").Value = "Email Address";
                worksheet.Cell("E1").Value = "City";
                worksheet.Cell("F1").Value = "Website";

                worksheet.Column(1).Width = 4;
                worksheet.Column(2).Width = 60;
                worksheet.Column(3).Width = 20;
                worksheet.Column(4).Width = 40;
                worksheet.Column(5).Width = 30;
                worksheet.Column(6).Width = 40;

                // Gives the six header cells a light gray fill and a thin border.
                SetCellBorder(worksheet, 1, 6, XLColor.LightGray);

                List<Dispensary> items = GetVisibleDispensaries();
                for (int i = 0; i < items.Count; i++)
                {
                    Dispensary dispensary = items[i];
                    // Data starts below the header, so item i goes to row i + 2 and its "#" value
                    // is row - 1; for example, the first item (i = 0) lands in row 2 numbered 1.
                    int row = i + 2;

                    worksheet.Cell(row, 1).Value = row - 1;
                    worksheet.Cell(row, 2).Value = dispensary.Name;
                    worksheet.Cell(row, 3).Value = dispensary.Phone;
                    worksheet.Cell(row, 4).Value = dispensary.Email;
                    worksheet.Cell(row, 5).Value = dispensary.City;
                    worksheet.Cell(row, 6).Value = dispensary.Website;

                    // Default fill for rows whose website is blank or only whitespace.
                    XLColor color = XLColor.FromArgb(0xff, 0xff, 0xd7);

                    if (!string.IsNullOrEmpty(dispensary.Website.Trim()))
                    {
                        //If Website is not empty replace color.
                        color = XLColor.FromArgb(0xcc, 0xff, 0xcc);
                    }

                    SetCellBorder(worksheet, row, 6, color);
                }

                workbook.SaveAs(filename);
            }
            catch (Exception exception)
            {
                LogAndShowException(exception);
            }
            finally
            {
                // Disposes the workbook even when building or saving it threw.
                if (workbook != null)
                {
                    workbook.Dispose();
                }
            }
        }

        /// <summary>
        /// Puts a thin border on all four sides of, and fills, cells 1 through columnsCount of the
        /// given row.
        /// </summary>
        private void SetCellBorder(IXLWorksheet worksheet, int rowIndex, int columnsCount, XLColor color)
        {
            for (int i = 0; i < columnsCount; i++)
            {
                var cell = worksheet.Cell(rowIndex, i + 1);
                var cellStyle = cell.Style;
                var border = cellStyle.Border;

                border.BottomBorder = XLBorderStyleValues.Thin;
                border.TopBorder = XLBorderStyleValues.Thin;
                border.LeftBorder = XLBorderStyleValues.Thin;
                border.RightBorder = XLBorderStyleValues.Thin;

                cellStyle.Fill.BackgroundColor = color;
            }
        }

        private void UpdateView()
        {    
            List<Dispensary> items = GetVisibleDispensaries();
            mMainView.SetDispensaries(items);
        }

        /// <summary>
        /// Returns the field itself rather than a copy, so the view and the export get the same
        /// list object that later merges change in place; an unknown mode yields an empty list.
        /// </summary>
        private List<Dispensary> GetVisibleDispensaries()
        {
            switch (mViewMode)
            {
                case ViewMode.NewOnly:
                    return mNewItems;
                case ViewMode.Today:
                    return mTodayItems;
                case ViewMode.AllTime:
                    return mAllTimeItems;
                default:
                    return new List<Dispensary>();
            }
        }

        /// <summary>
        /// Re-renders at once, so switching modes shows the matching list without a new fetch.
        /// </summary>
        public void SetViewMode(ViewMode viewMode)
        {
            try
            {
                mViewMode = viewMode;
                UpdateView();  
            }
            catch (Exception exception)
            {
                LogAndShowException(exception);
            }      
        }

        /// <summary>
        /// Clears storage first; if that throws, the in-memory lists are left untouched and the
        /// view is not refreshed.
        /// </summary>
        public void ClearHistory()
        {
            try
            {
                DispensaryStorage.ClearHistory();

                //Reset all dispensaries list.
                mAllTimeItems = new List<Dispensary>();
                mNewItems = new List<Dispensary>();
                mTodayItems = new List<Dispensary>();

                UpdateView();   
            }
            catch (Exception exception)
            {
                LogAndShowException(exception);
            }
        }

        #endregion Methods

        /// <summary>
        /// Sends the locations read from the file to the view; a read failure is logged and shown,
        /// and the view's list is left unchanged.
        /// </summary>
        public void LoadLocationsList(string fileName)
        {
            try
            {
                var locations = LocationLoader.Load(fileName);
                mMainView.SetLocations(locations);
            }
            catch (Exception exception)
            {
                LogAndShowException(exception);
            }

        }

        /// <summary>
        /// Mirrors StartFetching, but polls the bulk scraper's percent and starts it on the whole
        /// locations list.
        /// </summary>
        public void StartBulkFetching(List<string> locationsList)
        {

            try
            {
                mUpdateTimer = new Timer((state) =>
                {
                    mMainView.SetFetchingState(FetchingState.InProgress, mBulkDataScraper.PercentCompleted);
                }, null, 500, 500);

                mMainView.SetFetchingState(FetchingState.InProgress, 0);
                mBulkDataScraper.Start(locationsList);
            }
            catch (Exception exception)
            {
                mUpdateTimer.Dispose();
                mMainView.SetFetchingState(FetchingState.Complete);
                LogAndShowException(exception);
            }
           

        }
    }
}
