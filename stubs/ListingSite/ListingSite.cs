// Stand-in for the dispensary listing site that the program searches; it is not the real site. It serves,
// on 127.0.0.1, search result pages and listing pages built from a tab-separated data file, in the markup that
// DispensaryListParser and DispensaryParser read.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace ListingSite
{
    /// <summary>
    /// Serves GET /search?q=PLACE (with page=N, page 1 when there is none) and GET on a listing's path. The
    /// data file is read on each request; each line holds place, path, name, region, website, email, address
    /// and phone, separated by tabs.
    /// </summary>
    public class ListingSiteServer
    {
        private static readonly string[] CONTACT_KEYS = { "Website", "Email", "Address", "Phone" };

        private readonly HttpListener mListener = new HttpListener();
        private readonly string mDataFile;
        private readonly int mPageSize;

        public ListingSiteServer(int port, string dataFile, int pageSize)
        {
            mDataFile = dataFile;
            mPageSize = pageSize;
            mListener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
        }

        /// <summary>
        /// Arguments: port, data file, page size.
        /// </summary>
        public static void Main(string[] args)
        {
            new ListingSiteServer(int.Parse(args[0]), args[1], int.Parse(args[2])).Start();
            Console.WriteLine("Listing site stand-in on http://127.0.0.1:{0}/", args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            mListener.Start();
            var thread = new Thread(Listen);
            thread.IsBackground = true;
            thread.Start();
        }

        public void Stop()
        {
            mListener.Close();
        }

        private void Listen()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = mListener.GetContext();
                }
                catch (Exception)
                {
                    // The listener was closed.
                    return;
                }
                ThreadPool.QueueUserWorkItem(state => Answer(context));
            }
        }

        private void Answer(HttpListenerContext context)
        {
            string[][] rows = File.ReadAllLines(mDataFile)
                .Where(line => line.Trim().Length > 0)
                .Select(line => line.Split('\t'))
                .ToArray();

            string path = context.Request.Url.AbsolutePath;
            string html = path == "/search" ? SearchPage(rows, context.Request.QueryString) : ListingPage(rows, path);
            if (html == null)
            {
                context.Response.StatusCode = 404;
                html = "Not found";
            }

            byte[] body = Encoding.UTF8.GetBytes(html);
            context.Response.ContentType = "text/html; charset=utf-8";
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        /// <summary>
        /// One page of a place's listings; a page past the last one holds the container with no items.
        /// </summary>
        private string SearchPage(string[][] rows, NameValueCollection query)
        {
            string place = (query["q"] ?? string.Empty).Replace('+', ' ');
            int page;
            if (!int.TryParse(query["page"], out page) || page < 1)
            {
                page = 1;
            }

            var items = rows
                .Where(row => string.Equals(row[0], place, StringComparison.OrdinalIgnoreCase))
                .Skip((page - 1) * mPageSize)
                .Take(mPageSize)
                .Select(row => string.Format(
                    "<div class=\"listing dispensary\"><div></div><div><h3><a href=\"{0}\">{1}</a></h3><p>{2}</p></div></div>",
                    row[1], row[2], row[3]));

            return string.Format("<html><body><div id=\"map-sidebar\"><div>{0}</div><div>{1}</div></div></body></html>",
                place, string.Concat(items));
        }

        /// <summary>
        /// A listing's contacts as key and value rows in the fifth block of the sidebar; empty fields are left out.
        /// </summary>
        private static string ListingPage(string[][] rows, string path)
        {
            string[] listing = rows.FirstOrDefault(row => row[1] == path);
            if (listing == null)
            {
                return null;
            }

            var contacts = Enumerable.Range(0, CONTACT_KEYS.Length)
                .Where(i => listing[4 + i].Length > 0)
                .Select(i => string.Format("<div><div>{0}</div><div>{1}</div></div>", CONTACT_KEYS[i], listing[4 + i]));

            return string.Format("<html><body><h1>{0}</h1><div id=\"sidebar\"><div></div><div></div><div></div><div></div><div>{1}</div></div></body></html>",
                listing[2], string.Concat(contacts));
        }
    }
}
