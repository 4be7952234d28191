using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Web;

namespace ixroto.DHttp
{


    /// <summary>
    /// Iteratively save webpage source from URLs to a folder 
    /// </summary>
    public class PagesSaver
    {

        // Parameters
        public string _OutputFolder;

        public System.Net.CookieContainer _CookieContainer;

        public int _Jump = 1;

        /// <summary>
        /// Start saving pages from page number.
        /// </summary>
        public int _StartFromPage = 1;

        /// <summary>
        /// Called on every successed web page retrival. 
        /// </summary>
        public event Action<string, int> _onData;

        /// <summary>
        /// Save webpages from a list of URLs
        /// </summary>
        /// <typeparam name="T" />
        /// <param name="_Urls"></param>
        public void SaveHtml<T>(List<T> _Urls)
        {
            // Pages are written as index1.html, index2.html, ... in list order, so an existing
            // folder's files with those names are overwritten.
            if (!Directory.Exists(_OutputFolder))
                Directory.CreateDirectory(_OutputFolder);

            MyWebClient _webClient = new MyWebClient();
            // A saver without a cookie container keeps the client's own one for the whole list.
            if (_CookieContainer != null)
                _webClient._CookieContainer = _CookieContainer;
            int c = 0;
            foreach (var url in _Urls)
            {
                c++;

                byte[] arr = null;
                int tries = 0;
                // Tries up to three times without delay; a URL that still fails is reported and
                // its file is skipped.
                while (tries++ < 3)
                {
                    try
                    {
                        // The URL text is HTML-decoded first, so entities such as &amp; copied
                        // from page source become real characters.
                        arr = _webClient.DownloadData(HttpUtility.HtmlDecode(url.ToString()));
                        break;
                    }
                    catch (WebException ex)
                    {
                        Console.WriteLine("Failed " + ex.Message);
                    }
                }
                if (arr == null)
                    continue;
                File.WriteAllBytes(Path.Combine(_OutputFolder, "index" + c + ".html"), arr);
                Console.WriteLine(c);
            }
        }

        public void SaveHtml(string _Url, int _LastPage)
        {
            Uri _Uri = new Uri(_Url);
            MyWebClient _MyWebClient = new MyWebClient();
            _MyWebClient._CookieContainer = _CookieContainer;

            // Every "{0}" in the URL is replaced with the page number. For example, start 1, jump
            // 2 and last page 5 request pages 1, 3 and 5.
            for (int i = _StartFromPage; i <= _LastPage; i += _Jump)
            {
                byte[] arr = null;
                int tries = 0;
                // Tries up to three times without delay, as the list form does; a page that still
                // fails is reported and skipped.
                while (tries++ < 3)
                {
                    try
                    {
                        _Uri = new Uri(_Url.Replace("{0}", i.ToString()));
                        // The query string is also sent as the POST form body.
                        arr = _MyWebClient.UploadValues(
                        _Uri, "POST", HttpUtility.ParseQueryString(_Uri.Query));
                        break;
                    }
                    catch (WebException ex)
                    {
                        // ex.InnerException is null for an HTTP error status.
                        Console.WriteLine("Failed " + ex.Message + "\t" + (ex.InnerException != null ? ex.InnerException.Message : ""));
                    }
                }
                if (arr == null)
                    continue;
                string s = _MyWebClient.Encoding.GetString(arr);

                if (_onData != null)
                    _onData(s, i);
                // When no output folder is set, pages go to "_" plus the host name in the current
                // directory.
                string outdir = _OutputFolder ?? Path.Combine(System.Environment.CurrentDirectory, "_" + _Uri.Host);
                if (!Directory.Exists(outdir))
                    Directory.CreateDirectory(outdir);
                // Characters that are invalid in file names are replaced by "_" in the full URL,
                // so each page number gets its own file.
                string outfile = Path.Combine(outdir, Regex.Replace(_Uri.ToString(), "[" + new string(Path.GetInvalidFileNameChars()) + "]", "_") + ".html");
                File.WriteAllBytes(outfile, arr);
                Console.WriteLine(i);
            }
        }

    }

    /// <summary>
    /// A WebClient that shares one cookie container across all its requests, so session cookies
    /// carry from page to page.
    /// </summary>
    public class MyWebClient : System.Net.WebClient
    {
        public System.Net.CookieContainer _CookieContainer = new System.Net.CookieContainer();

        public MyWebClient()
        {
            Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
        }
        protected override System.Net.WebRequest GetWebRequest(Uri address)
        {
            HttpWebRequest _Obj = (HttpWebRequest)base.GetWebRequest(address);

            // A null container leaves the request's default, which keeps no cookies between
            // requests.
            if (_CookieContainer != null)
                _Obj.CookieContainer = _CookieContainer;

            return _Obj;
        }
    }
}
