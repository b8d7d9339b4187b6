/*
 * Declares the contract for processing a content stream for a scrape target.
 */
using System.IO;

namespace Dispensaries.Core
{
    internal interface IDataParser
    {
        void ProcessData(Stream dataContentStream, IScrapeTarget target);
    }
}
