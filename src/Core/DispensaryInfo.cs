/*
 * Holds one listing's name, link and region, gathered before its detail page is fetched.
 */
namespace Dispensaries.Core
{
    class DispensaryInfo
    {
        public string Name { get; set; }
        public string Link { get; set; }
        public string Region { get; set; }
    }
}
