using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Threading;
using Dispensaries.Core;
using ListingSite;
using Xunit;

namespace Dispensaries.Tests
{
    /// <summary>
    /// Starts the stand-in listing site on the loopback port that the tests' config names, serving a data
    /// file that each test writes, three listings a result page.
    /// </summary>
    public class SiteFixture : IDisposable
    {
        public readonly string SiteUrl = ConfigurationManager.AppSettings["SiteUrl"];
        /// <summary>
        /// GetTempFileName creates the file empty; each test overwrites it and Dispose deletes it.
        /// </summary>
        public readonly string DataFile = Path.GetTempFileName();
        private readonly ListingSiteServer mServer;

        public SiteFixture()
        {
            // With three listings a page, 32 listings span 11 result pages (10 full, the last
            // holding two), so a fetch has to follow pagination to see them all.
            mServer = new ListingSiteServer(new Uri(SiteUrl).Port, DataFile, 3);
            mServer.Start();
        }

        public void Dispose()
        {
            mServer.Stop();
            File.Delete(DataFile);
        }
    }

    public class FetchTests : WorkingDirectoryTest, IClassFixture<SiteFixture>
    {
        private static readonly TimeSpan TIMEOUT = TimeSpan.FromSeconds(60);

        private readonly SiteFixture mSite;
        private readonly RecordingView mView = new RecordingView();
        /// <summary>
        /// xUnit builds a new instance per test, so each test gets a fresh controller and view
        /// while sharing the fixture's server.
        /// </summary>
        private readonly MainController mController = new MainController();

        public FetchTests(SiteFixture site)
        {
            mSite = site;
            mController.Initialize(mView);
        }

        /// <summary>
        /// Data file lines for count listings of a place, numbered from 1, with phones phonePrefix + number.
        /// </summary>
        private static IEnumerable<string> Listings(string place, int count, string phonePrefix = "555-01")
        {
            // Columns follow the server's order: place, path, name, region, website, email,
            // address, phone. For example, Listings("Fort Collins", 1) gives path
            // /d/Fort-Collins1, name "Fort Collins Shop 1" and phone 555-011.
            return Enumerable.Range(1, count).Select(i => string.Join("\t", place, "/d/" + place.Replace(' ', '-') + i,
                place + " Shop " + i, place + ", Colorado", "https://shop" + i + ".example", "shop" + i + "@example.org",
                i + " Main St", phonePrefix + i));
        }

        private void Serve(params IEnumerable<string>[] listings)
        {
            // Overwrites every previous line, so only the lines passed here are served.
            File.WriteAllLines(mSite.DataFile, listings.SelectMany(lines => lines));
        }

        private void FetchAndWait(string place)
        {
            // Spaces become '+', which the server turns back into spaces before matching the
            // place.
            mController.StartFetching(mSite.SiteUrl + "/search?q=" + place.Replace(' ', '+'));
            Assert.True(mView.DispensariesSet.WaitOne(TIMEOUT));
        }

        private static string[] Names(string place, params int[] numbers)
        {
            // Sorted so that assertions do not depend on fetch order.
            return numbers.Select(i => place + " Shop " + i).OrderBy(name => name).ToArray();
        }

        private string[] ShownNames()
        {
            return mView.Dispensaries.Select(d => d.Name).OrderBy(name => name).ToArray();
        }

        [Fact]
        public void FetchOnePlaceReturnsEveryListingPastTheFirstPagesAndSavesHistory()
        {
            // The Boulder rows must not appear in a Denver search.
            Serve(Listings("Denver", 32), Listings("Boulder", 2));

            FetchAndWait("Denver");

            Assert.Equal(Names("Denver", Enumerable.Range(1, 32).ToArray()), ShownNames());
            var shop = mView.Dispensaries.Single(d => d.Name == "Denver Shop 7");
            Assert.Equal(new[] { "555-017", "shop7@example.org", "https://shop7.example", "7 Main St", "Denver" },
                new[] { shop.Phone, shop.Email, shop.Website, shop.Address, shop.City });
            Assert.Equal(32, DispensaryStorage.Load().Count);
            Assert.Empty(mView.Errors);
        }

        [Fact]
        public void ViewModesAfterTwoFetchesShowChangedAsNewAndKeepBoth()
        {
            Serve(Listings("Denver", 2));
            FetchAndWait("Denver");
            // Shop 1 is unchanged, shop 2 has a new phone and shop 3 is new.
            Serve(Listings("Denver", 1), Listings("Denver", 3, "555-02").Skip(1));
            // Shop 2's phone changes from 555-012 to 555-022.
            FetchAndWait("Denver");

            // In the default view, the changed shop 2 and the new shop 3 count as new; the other
            // two modes also show the unchanged shop 1.
            Assert.Equal(Names("Denver", 2, 3), ShownNames());
            mController.SetViewMode(ViewMode.Today);
            Assert.Equal(Names("Denver", 1, 2, 3), ShownNames());
            mController.SetViewMode(ViewMode.AllTime);
            Assert.Equal(Names("Denver", 1, 2, 3), ShownNames());
        }

        [Fact]
        public void BulkFetchReturnsTheListingsOfEveryPlace()
        {
            Serve(Listings("Denver", 4), Listings("Fort Collins", 2), Listings("Boulder", 1));

            mController.StartBulkFetching(new List<string> { "Denver", "Fort Collins" });

            Assert.True(mView.DispensariesSet.WaitOne(TIMEOUT));
            // Concatenating two sorted arrays matches the fully sorted result because every
            // "Denver" name sorts before every "Fort Collins" name.
            Assert.Equal(Names("Denver", 1, 2, 3, 4).Concat(Names("Fort Collins", 1, 2)), ShownNames());
        }

        /// <summary>
        /// Holds each of five workers in ProcessData until all five are there, so they finish their last targets
        /// together.
        /// </summary>
        private class TogetherParser : IDataParser
        {
            /// <summary>
            /// Five participants: no worker passes until all five have entered ProcessData.
            /// </summary>
            private readonly Barrier mBarrier = new Barrier(5);

            public void ProcessData(Stream dataContentStream, IScrapeTarget target)
            {
                mBarrier.SignalAndWait();
            }
        }

        [Fact]
        public void WorkersFinishingTogetherCompleteTheRunOnce()
        {
            const int RUNS = 300;
            int completions = 0;
            // The same file URI five times, so no HTTP is involved; the parser ignores the stream.
            var targets = Enumerable.Repeat<IScrapeTarget>(new SimpleTarget(new Uri(mSite.DataFile).AbsoluteUri), 5).ToList();
            for (int run = 0; run < RUNS; run++)
            {
                var scraper = new DataScraper(new TogetherParser(), 5);
                scraper.ScrappingComplete += (sender, e) => Interlocked.Increment(ref completions);
                scraper.StartAsync(targets);
                // Each run must complete before the next starts, so a second completion from the
                // same run would surface as an extra count.
                Assert.True(SpinWait.SpinUntil(() => completions > run, TIMEOUT));
            }

            // Gives any late duplicate completion time to be counted before the final check.
            Thread.Sleep(200);
            Assert.Equal(RUNS, completions);
        }

        [Fact]
        public void StopDuringABulkFetchReturnsToCompleteAndNothingArrivesAfterwards()
        {
            // 1000 listings make 334 pages, so the fetch is still running when it is stopped.
            Serve(Listings("Denver", 1000));
            mController.StartBulkFetching(new List<string> { "Denver" });
            // Stops once the controller's timer has reported progress.
            Assert.True(SpinWait.SpinUntil(() => { lock (mView.States) { return mView.States.Count > 1; } }, TIMEOUT));

            mController.StopFetching();

            // Read under the same lock as the wait above.
            lock (mView.States)
            {
                Assert.Equal(FetchingState.Complete, mView.States.Last());
            }
            // No dispensaries may be delivered after the stop.
            Assert.False(mView.DispensariesSet.WaitOne(TimeSpan.FromSeconds(5)));
            Assert.False(File.Exists("data"));
        }
    }
}
