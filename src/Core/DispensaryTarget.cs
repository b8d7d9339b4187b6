using HtmlAgilityPack;

namespace Dispensaries.Core
{
    /// <summary>
    /// Points at a listing page; Link is taken to be a site-relative path starting with "/".
    /// </summary>
    class DispensaryTarget : IScrapeTarget
    {
        const string BASE_URL = "https://weedmaps.com";

        public string Url
        {
             get;
             private set;
        }
        public DispensaryInfo DispensaryInfo
        {
            get;
            private set;
        }

        public DispensaryTarget(DispensaryInfo dispensaryInfo)
        {
            DispensaryInfo = dispensaryInfo;
            Url = string.Format("{0}{1}", BASE_URL, dispensaryInfo.Link);
        }
    }
}
