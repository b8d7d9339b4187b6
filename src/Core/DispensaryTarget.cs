/*
 * Builds a detail-page target by joining the SiteUrl app setting and a listing's link with no
 * separator, e.g. "base" and "/shop/a" give "base/shop/a"; the setting is read once per process.
 */
using HtmlAgilityPack;
using System.Configuration;

namespace Dispensaries.Core
{
    class DispensaryTarget : IScrapeTarget
    {
        static readonly string BASE_URL = ConfigurationManager.AppSettings["SiteUrl"];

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
