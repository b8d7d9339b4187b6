/*
 * Parses one listing page of HTML into DispensaryInfo entries and appends them to a list shared by
 * concurrent calls. Each call collects into a local list first, then adds the whole page's entries
 * under a lock. Clear swaps in a new list between batches.
 */
using HtmlAgilityPack;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Dispensaries.Core
{
    class DispensaryListParser : IDataParser
    {
        public List<DispensaryInfo> DispensaryInfos
        {
            get;
            private set;
        }

        public DispensaryListParser()
        {
            DispensaryInfos = new List<DispensaryInfo>();
        }

        public void ProcessData(Stream dataContentStream, IScrapeTarget target)
        {
            List<DispensaryInfo> infos = new List<DispensaryInfo>();

            HtmlDocument doc = new HtmlDocument();
            doc.OptionFixNestedTags = true;
            doc.Load(dataContentStream);

            // Listings are read from the second div of the element whose id is map-sidebar.
            var itemsHolder = doc.DocumentNode.SelectSingleNode("//*[@id=\"map-sidebar\"]/div[2]");


            foreach (var item in itemsHolder.ChildNodes)
            {
                var classAttr = item.Attributes["Class"];
                // The trailing space in "listing " means a class value matches only when another
                // class follows, e.g. "listing featured"; a bare "listing" does not match.
                if (classAttr != null && classAttr.Value.Contains("listing "))
                {
                    var link = item.SelectSingleNode("div[2]/h3/a");
                    var name = link.InnerText.Trim();
                    // The anchor's first attribute is taken as the link, whatever its name.
                    var href = link.Attributes[0].Value;
                    var region = item.SelectSingleNode("div[2]/p").InnerText.Trim();

                    DispensaryInfo d = new DispensaryInfo();
                    d.Name = name;
                    d.Link = href;
                    d.Region = region;

                    infos.Add(d);

                }
            }

            // Up to five workers parse pages at once, so the shared list is updated under a lock.
            lock (DispensaryInfos)
            {
                DispensaryInfos.AddRange(infos);
            }
        }

        public void Clear()
        {
            DispensaryInfos = new List<DispensaryInfo>();
        }
    }
}
