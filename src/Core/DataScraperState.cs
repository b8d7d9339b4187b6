namespace Dispensaries.Core
{
    /// <summary>
    /// States of DataScraper
    /// </summary>
    internal enum DataScraperState
    {
        /// <summary>
        /// Nothing is happening.
        /// </summary>
        Idle,

        /// <summary>
        /// Scraper is now processing the data.
        /// </summary>
        Busy
    }
}
