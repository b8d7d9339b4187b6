/*
 * Wraps a fixed URL as a scrape target, used here for listing pages.
 */
namespace Dispensaries.Core
{
    class SimpleTarget : IScrapeTarget
    {

        public string Url
        {
            get; private set;
        }

        public SimpleTarget(string url)
        {
            this.Url = url;
        }
    }
}
