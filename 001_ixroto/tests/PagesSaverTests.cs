/*
 * Runs PagesSaver against a local HTTP server that records every request. The tests check the
 * numbered files it writes, GET for a list of URLs, POST for numbered pages with a step, cookie
 * handling, and skipping of failing pages. Each test builds its own server and output folder, and
 * closes the listener once saving returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using ixroto.DHttp;
using Xunit;

namespace ixroto.Tests
{
    public class PagesSaverTests
    {
        // A web server on 127.0.0.1 that notes each request as "METHOD path?query body cookie"
        // and answers with the request's path, setting the cookie s=1 for the whole site; a path
        // that starts with /dead gets 404 Not Found.
        private static HttpListener Serve(List<string> requests, out string prefix)
        {
            // Starting a TcpListener on port 0 and stopping it at once finds a free port for the
            // HttpListener prefix.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            prefix = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Thread thread = new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext context = listener.GetContext();
                        string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                        lock (requests)
                            requests.Add(context.Request.HttpMethod + " " + context.Request.Url.PathAndQuery + " " + body + " " + context.Request.Headers["Cookie"]);
                        // Because every response sets a cookie, later requests show whether the
                        // saver carried cookies forward.
                        context.Response.Headers.Add("Set-Cookie", "s=1; Path=/");
                        if (context.Request.Url.AbsolutePath.StartsWith("/dead"))
                            context.Response.StatusCode = 404;
                        byte[] page = Encoding.ASCII.GetBytes("page " + context.Request.Url.AbsolutePath);
                        context.Response.OutputStream.Write(page, 0, page.Length);
                        context.Response.Close();
                    }
                }
                catch (Exception)
                {
                    // The listener was closed.
                }
            });
            // As a background thread, the server does not keep the test process alive; closing the
            // listener makes GetContext throw, which ends the loop.
            thread.IsBackground = true;
            thread.Start();
            return listener;
        }

        // A saver that writes into a new folder under the temporary path.
        private static PagesSaver NewSaver()
        {
            PagesSaver saver = new PagesSaver();
            saver._OutputFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            return saver;
        }

        [Fact]
        public void SaveHtmlGetsEachUrlOfAListIntoNumberedFiles()
        {
            List<string> requests = new List<string>();
            string prefix;
            HttpListener listener = Serve(requests, out prefix);
            PagesSaver saver = NewSaver();

            // The &amp; in the URL is expected to reach the server as &.
            saver.SaveHtml(new List<string> { prefix + "a?x=1&amp;y=2", prefix + "b" });
            listener.Close();

            // The first request carries no cookie, but the second sends s=1 even though no
            // container was set; the two spaces mark an empty body and an empty cookie.
            Assert.Equal(new[] { "GET /a?x=1&y=2  ", "GET /b  s=1" }, requests);
            // Files are numbered from 1 in list order.
            Assert.Equal("page /a", File.ReadAllText(Path.Combine(saver._OutputFolder, "index1.html")));
            Assert.Equal("page /b", File.ReadAllText(Path.Combine(saver._OutputFolder, "index2.html")));
        }

        [Fact]
        public void SaveHtmlPostsNumberedPagesAndCarriesCookies()
        {
            List<string> requests = new List<string>();
            string prefix;
            HttpListener listener = Serve(requests, out prefix);
            PagesSaver saver = NewSaver();
            saver._CookieContainer = new CookieContainer();
            saver._Jump = 2;
            List<string> data = new List<string>();
            saver._onData += (text, page) => data.Add(page + " " + text);

            // With pages 1 to 5 and a _Jump of 2, pages 1, 3 and 5 are fetched. Each is a POST
            // whose body is the query text q=v, and each is reported to _onData with its number.
            saver.SaveHtml(prefix + "p{0}?q=v", 5);
            listener.Close();

            Assert.Equal(new[] { "1 page /p1", "3 page /p3", "5 page /p5" }, data);
            Assert.Equal(new[] { "POST /p1?q=v q=v ", "POST /p3?q=v q=v s=1", "POST /p5?q=v q=v s=1" }, requests);
            Assert.Equal(3, Directory.GetFiles(saver._OutputFolder).Length);
        }

        [Fact]
        public void SaveHtmlOfAListSendsTheSaversCookies()
        {
            List<string> requests = new List<string>();
            string prefix;
            HttpListener listener = Serve(requests, out prefix);
            PagesSaver saver = NewSaver();
            saver._CookieContainer = new CookieContainer();
            // A cookie already in the container is sent with the very first request.
            saver._CookieContainer.Add(new Uri(prefix), new Cookie("k", "7"));

            saver.SaveHtml(new List<string> { prefix + "a" });
            listener.Close();

            Assert.Equal(new[] { "GET /a  k=7" }, requests);
        }

        [Fact]
        public async Task SaveHtmlSkipsPagesThatKeepFailing()
        {
            List<string> requests = new List<string>();
            string prefix;
            HttpListener listener = Serve(requests, out prefix);
            PagesSaver saver = NewSaver();
            List<string> data = new List<string>();
            saver._onData += (text, page) => data.Add(page + " " + text);

            // A 20-second limit makes a saver that keeps retrying the dead page fail the test
            // rather than hang it.
            Task save = Task.Run(() => saver.SaveHtml(new List<string> { prefix + "dead", prefix + "b" }));
            Assert.Same(save, await Task.WhenAny(save, Task.Delay(20000)));
            // Both numbered pages, dead1 and dead2, get 404, so this call adds no file.
            saver.SaveHtml(prefix + "dead{0}", 2);
            listener.Close();

            // Only index2.html, for b, exists, so the failed first item keeps its number without a
            // file; data stays empty because neither the list call nor the failed pages reach
            // _onData.
            Assert.Equal(new[] { Path.Combine(saver._OutputFolder, "index2.html") }, Directory.GetFiles(saver._OutputFolder));
            Assert.Empty(data);
        }
    }
}
