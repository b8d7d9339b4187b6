/*
 * Parses one dispensary detail page into a Dispensary and adds it to a list shared by concurrent
 * calls. Name and region come from the DispensaryInfo carried by the DispensaryTarget, while
 * website, email, address and phone come from labelled rows in the page sidebar. ItemsParsed
 * mirrors the list size and feeds the caller's progress figure; Clear replaces the list and resets
 * the count.
 */
using HtmlAgilityPack;
using System;
using System.Collections.Generic;
using System.IO;

namespace Dispensaries.Core
{
    class DispensaryParser : IDataParser
    {
        public List<Dispensary> Dispensaries
        {
            get;
            private set;
        }

        public int ItemsParsed { get; private set; }

        public DispensaryParser()
        {
            Dispensaries = new List<Dispensary>();
            ItemsParsed = 0;
        }


        public void ProcessData(Stream dataContentStream, IScrapeTarget target)
        {
            // The target is expected to be a DispensaryTarget, as built from each listing in the
            // list phase.
            DispensaryTarget targ = target as DispensaryTarget;
            DispensaryInfo info = targ.DispensaryInfo;

            Dispensary disp = new Dispensary();

            disp.Name = info.Name;
            disp.Region = info.Region;

            HtmlDocument doc = new HtmlDocument();
            doc.OptionFixNestedTags = true;
            doc.Load(dataContentStream);


            // Contact rows may sit in the fifth or sixth div of the sidebar, so both are scanned;
            // a missing one is skipped, and a label found in both keeps the later value.
            for (int i = 5; i <= 6; i++)
            {
                string xpath = string.Format("//*[@id=\"sidebar\"]/div[{0}]", i);
                var itemsHolder = doc.DocumentNode.SelectSingleNode(xpath);

                if (itemsHolder != null)
                {
                    foreach (var item in itemsHolder.ChildNodes)
                    {
                        var keyContainer = item.SelectSingleNode("div[1]");
                        if (keyContainer != null)
                        {
                            // Only case is normalised, not spacing: "Phone" matches "phone", but "
                            // Phone " matches no case and is ignored, as are any other labels.
                            var key = keyContainer.InnerText.ToLower();
                            var text = item.SelectSingleNode("div[2]");

                            switch (key)
                            {
                                case "website":
                                    {
                                        // Values are stored as raw InnerText, untrimmed.
                                        disp.Website = text.InnerText;
                                        break;
                                    }
                                case "email":
                                    {
                                        disp.Email = text.InnerText;
                                        break;
                                    }
                                case "address":
                                    {
                                        disp.Address = text.InnerText;
                                        break;
                                    }
                                case "phone":
                                    {
                                        disp.Phone = text.InnerText;
                                        break;
                                    }
                            }
                        }
                    }
                }

            }

            // Up to five workers parse listings at once, so the shared list is updated under a lock.
            lock (Dispensaries)
            {
                Dispensaries.Add(disp);

                // Set inside the lock, so it equals the list size right after this add.
                ItemsParsed = Dispensaries.Count;
            }

        }

        



        public void Clear()
        {
            Dispensaries = new List<Dispensary>();
            ItemsParsed = 0;
        }
    }



}
