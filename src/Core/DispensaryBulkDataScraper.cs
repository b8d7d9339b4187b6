/*
 * Scrapes several locations in turn with one DispensaryDataScraper. For each location it builds a
 * search URL from the SiteUrl app setting and appends that location's results to Dispensaries.
 * Each completion from the inner scraper starts the next location, and an empty queue raises
 * ScrappingCompleted. Errors are passed on without moving to the next location.
 */
using System;
using System.IO;
using System.Configuration;
using System.Collections.Generic;

namespace Dispensaries.Core
{
	internal class DispensaryBulkDataScraper
	{
		public event EventHandler ScrappingCompleted;
		public event EventHandler<ErrorEventArgs> ErrorOccured;

		public int PercentCompleted
		{
			get
			{
				int completedLocations;
				lock (mLocationsQueue)
				{
					completedLocations = mLocationsToLoad - mLocationsQueue.Count;
				}
				var singleLocationValue = 1.0 / mLocationsToLoad;
				// The location in progress is already dequeued, hence the -1. Example: 4 locations
				// with 1 still queued gives completedLocations 3, and with the current location at
				// 50 percent the result is (2 * 0.25 + 0.5 * 0.25) * 100 = 62.5, truncated to 62.
				return (int)(((completedLocations - 1) * singleLocationValue + mDataScraper.PercentCompleted / 100.0 * singleLocationValue) * 100);
			}
		}

		public List<Dispensary> Dispensaries { get; set; }

		private DispensaryDataScraper mDataScraper;
		private Queue<string> mLocationsQueue;
		private int mLocationsToLoad;

		public DispensaryBulkDataScraper()
		{
			mLocationsQueue = new Queue<string>();
			Dispensaries = new List<Dispensary>();

			mDataScraper = new DispensaryDataScraper();
			mDataScraper.ErrorOccured += mDataScraper_ErrorOccured;
			mDataScraper.ScrappingCompleted += DataScraperScrappingCompleted;
		}

		private void DataScraperScrappingCompleted(object sender, EventArgs e)
		{
			Dispensaries.AddRange(mDataScraper.Dispensaries);
			LoadNextLocation();
		}

		private void mDataScraper_ErrorOccured(object sender, ErrorEventArgs e)
		{
			OnError(e.GetException());
		}

		/// <summary>
		/// Clears results from any earlier run. An empty list raises ScrappingCompleted at once on
		/// the caller's thread.
		/// </summary>
		public void Start(List<string> locations)
		{
			Dispensaries = new List<Dispensary>();

			mLocationsToLoad = locations.Count;

			mLocationsQueue = new Queue<string>(locations);

			LoadNextLocation();
		}

		private void LoadNextLocation()
		{
			string city = null;
			lock (mLocationsQueue)
			{
				if (mLocationsQueue.Count > 0)
				{
					city = mLocationsQueue.Dequeue();
				}
			}
			if (city != null)
			{
				// Only spaces are changed, each to '+', so "New York" becomes "New+York".
				string url = string.Format("{0}/search?q={1}&page=&for=", ConfigurationManager.AppSettings["SiteUrl"], city.Replace(' ', '+'));
				mDataScraper.Start(url);
			}
			else
			{
				OnCompleted();
			}
		}

		private void OnCompleted()
		{
			if (ScrappingCompleted != null)
			{
				ScrappingCompleted(this, EventArgs.Empty);
			}
		}

		private void OnError(Exception exception)
		{
			if (ErrorOccured != null)
			{
				ErrorOccured(this, new ErrorEventArgs(exception));
			}
		}

		/// <summary>
		/// Remaining locations stay queued. Only the current location's scrape is stopped.
		/// </summary>
		public void Stop()
		{
			mDataScraper.Stop();
		}
	}
}
