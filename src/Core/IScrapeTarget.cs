namespace Dispensaries.Core
{
    /// <summary>
    /// Interface which must be implemented in order to participate in DataScraper.
    /// </summary>
    internal interface IScrapeTarget
    {
        /// <summary>
        /// Url to process.
        /// </summary>
        string Url { get; }
    }
}
