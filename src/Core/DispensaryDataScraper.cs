/*
 * Runs a two-phase scrape. First, listing pages are fetched five at a time to collect the name,
 * link and region of each dispensary. Then every collected listing's detail page is fetched to
 * build full Dispensary records. Start resets state and requests the first page batch. Each
 * finished batch that yields listings requests the next batch, and the first batch that yields
 * none starts the detail phase. When details finish, city names are derived from regions and
 * ScrappingCompleted is raised, while errors from both scrapers are forwarded as ErrorOccured.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Dispensaries.Core
{
    internal class DispensaryDataScraper
    {
        /// <summary>
        /// Pages requested per list batch and the concurrency given to both scrapers; page
        /// numbering in GetTargetsList advances by this amount.
        /// </summary>
        const int SCRAPING_STREAMS = 5;
        
        public event EventHandler ScrappingCompleted;
        public event EventHandler<ErrorEventArgs> ErrorOccured;

        private DataScraper mListScraper;
        private DataScraper mDispensaryScraper;
        private DispensaryListParser mDispensaryListParser;
        private DispensaryParser mDispensaryParser;
        /// <summary>
        /// Pages already requested; the next batch starts at page mRangeIndex + 1.
        /// </summary>
        private int mRangeIndex;
        /// <summary>
        /// Listings accumulated across all list batches; the source of detail-phase targets and the
        /// denominator of PercentCompleted.
        /// </summary>
        private List<DispensaryInfo> mDispensaryInfos;
        /// <summary>
        /// URL given to Start, reused for every later list batch.
        /// </summary>
        private string mUrl;

        public List<Dispensary> Dispensaries { get; private set; }
        public int PercentCompleted
        {
            get
            {
                // Integer percentage of listings whose detail page is parsed, e.g. 3 parsed of 8
                // gives 300/8 = 37; before any listing is collected it returns 0, so the division
                // never sees zero.
                int amnt = mDispensaryInfos.Count;
                if (amnt > 0)
                {
                    return mDispensaryParser.ItemsParsed*100/amnt;
                }
                return 0;
            }
        }

        public DispensaryDataScraper()
        {
            mDispensaryInfos = new List<DispensaryInfo>();

            mDispensaryListParser = new DispensaryListParser();

            Dispensaries = new List<Dispensary>();

            mListScraper = new DataScraper(mDispensaryListParser, SCRAPING_STREAMS);
            mListScraper.ScrappingComplete += ListScraperScrappingComplete;
            mListScraper.ErrorOccured += ListScraperErrorOccured;
            mDispensaryParser = new DispensaryParser();
            mDispensaryScraper = new DataScraper(mDispensaryParser, SCRAPING_STREAMS);
            mDispensaryScraper.ScrappingComplete += mDispensaryScraper_ScrappingComplete;
            // Detail-phase errors go through the same handler as list-phase errors, so subscribers
            // see no difference between the phases.
            mDispensaryScraper.ErrorOccured += ListScraperErrorOccured;
        }

        private void mDispensaryScraper_ScrappingComplete(object sender, EventArgs e)
        {
            // Takes the parser's list by reference; Clear then gives the parser a new list rather
            // than emptying this one, so these results survive.
            Dispensaries = mDispensaryParser.Dispensaries;
            
            mDispensaryParser.Clear();

            // City names are filled in before subscribers are told the run is complete.
            ProcessCityNames();

            OnCompleted();
        }


        /// <summary>
        /// Region with a comma: the text before the first comma becomes the city, e.g. "Denver,
        /// Colorado" gives "Denver". Region without one: words starting with "Dispensaries" are
        /// dropped from the second word on. Throws if a Region is null.
        /// </summary>
        private void ProcessCityNames()
        {
            string city;
            foreach (Dispensary d in Dispensaries)
            {
                if (d.Region.Contains(","))
                {
                    city = d.Region.Split(',')[0].Trim();
                }
                else
                {
                    var words = d.Region.Split(' ');
                    city = words[0];
                    for (int i = 1; i < words.Length; i++ )
                    {
                        var word = words[i];

                        if (!word.StartsWith("Dispensaries"))
                        {
                            city += " " + word;
                        }
                    }
                }

                d.City = city;
            }
        }

        void ListScraperErrorOccured(object sender, ErrorEventArgs e)
        {
            OnErrorOccured(e.GetException());
        }


        void ListScraperScrappingComplete(object sender, EventArgs e)
        {
            var infos = mDispensaryListParser.DispensaryInfos;
            // An empty batch is taken as the end of the listing pages.
            if (infos.Count != 0)
            {
                mDispensaryInfos.AddRange(infos);
                GetNextListRange(mUrl);

            }

            else
            {
                // Every listing gathered across all batches becomes one detail target.
                var targets = GetTargets();
                mDispensaryScraper.StartAsync(targets);


            }
        }

        private List<IScrapeTarget> GetTargets()
        {
            var res = new List<IScrapeTarget>();

            foreach (DispensaryInfo info in mDispensaryInfos)
            {
                res.Add(new DispensaryTarget(info));
            }

            return res;
        }

        public void Start(string url)
        {
            // Fresh lists and a cleared parser make a repeated Start begin from nothing; the
            // previous run's Dispensaries list is replaced, not emptied.
            Dispensaries = new List<Dispensary>();
            mDispensaryInfos = new List<DispensaryInfo>();
            mDispensaryParser.Clear();

            mRangeIndex = 0;

            this.mUrl = url;

            GetNextListRange(url);
        }

        private void GetNextListRange(string url)
        {
            // Clearing before each batch makes the count checked in ListScraperScrappingComplete
            // cover only the batch just finished.
            mDispensaryListParser.Clear();
            var targets = GetTargetsList(url);

            mListScraper.StartAsync(targets);
        }

        private List<IScrapeTarget> GetTargetsList(string url)
        {
            List<IScrapeTarget> targets = new List<IScrapeTarget>();

            // Drops every query part after the first that starts with "page" and keeps the rest in
            // order, e.g. "base?q=a&page=3&s=b" becomes "base?q=a&s=b"; the part before the first
            // & is kept as is.
            string[] parts = url.Split('&');
            string original = parts[0];
            for (int i = 1; i < parts.Length; i++)
            {
                var text = parts[i];
                if (!text.StartsWith("page"))
                {
                    original += "&" + text;
                }
            }

            for (int i = 0; i < SCRAPING_STREAMS; i++)
            {
                // With mRangeIndex 0 the batch is pages 1 to 5; page 1 uses the bare URL and the
                // others get "&page=N" appended, e.g. "base?q=a&page=2".
                int page = mRangeIndex + i + 1;
                string target = string.Format("{0}&page={1}", original, page);

                if (page == 1)
                {
                  target = original;
                }

                targets.Add(new SimpleTarget(target));
            }

            // Advancing here makes the next call yield pages 6 to 10, and so on.
            mRangeIndex += SCRAPING_STREAMS;

            return targets;
        }

        public void Stop()
        {
            // Both scrapers are stopped since either phase may be running.
            mListScraper.Stop();
            mDispensaryScraper.Stop();
        }

        private void OnErrorOccured(Exception exception)
        {
            // With no subscriber the error is dropped.
            if (ErrorOccured != null)
            {
                ErrorOccured(this, new ErrorEventArgs(exception));
            }
        }

        private void OnCompleted()
        {
            if (ScrappingCompleted != null)
            {
                ScrappingCompleted(this, EventArgs.Empty);
            }
        }
    }
}
