/*
 * Reads a text file into one entry per line, trimming spaces, commas, periods and semicolons from
 * both ends, e.g. "Denver, ;" gives "Denver"; blank lines become empty strings.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Dispensaries.Core
{
    class LocationLoader
    {
        public static List<string> Load(string filename)
        {
            var res = new List<string>();

            using (StreamReader sr = File.OpenText(filename))
            {
                while (!sr.EndOfStream)
                {
                    var text = sr.ReadLine();

                    res.Add(text.Trim(' ', ',', '.', ';'));
                }
            }

            return res;
        }
    }
}
