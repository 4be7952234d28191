/*
 * Checks HttpTools matching over every saved page in a folder, sorting of matches by a category
 * found on each page, and cookie creation.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using ixroto.DHttp;
using Xunit;

namespace ixroto.Tests
{
    public class HttpToolsTests
    {
        /// <summary>
        /// Writes each given text to index0.html, index1.html and so on in a new temporary folder,
        /// then returns that folder.
        /// </summary>
        private static string Folder(params string[] pages)
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            for (int i = 0; i < pages.Length; i++)
                File.WriteAllText(Path.Combine(folder, "index" + i + ".html"), pages[i]);
            return folder;
        }

        [Fact]
        public void GetMatchesIgnoresCaseAndDropsRepeatsWhenAsked()
        {
            string folder = Folder("id=1 ID=2 id=1", "Id=3 id=2");

            List<string> all = HttpTools.getMatches(folder, @"id=\d", false).Select(m => m.Value).ToList();
            List<string> unique = HttpTools.getMatches(folder, @"id=\d", true).Select(m => m.Value).ToList();

            // Without the flag all five hits are kept. With it, only the second id=1 is dropped:
            // ID=2 and id=2 differ in text, even though the pattern matches both cases.
            Assert.Equal(5, all.Count);
            Assert.Equal(new[] { "id=1", "ID=2", "Id=3", "id=2" }.OrderBy(s => s), unique.OrderBy(s => s));
        }

        [Fact]
        public void GetSortedMatchesFilesMatchesUnderTheCategoryOfTheirPage()
        {
            string folder = Folder("<h1>cars</h1> a1 a2 a1", "<h1>cars</h1> a3", "<h1>toys</h1> a1", "no title a4");

            Dictionary<string, List<string>> sorted = HttpTools.getSortedMatches(folder, @"a\d", @"<h1>(\w+)</h1>");

            // Group 1 of the category pattern names each page's category. The a1 found twice on a
            // cars page is kept once, and a page with no category is filed under unknown.
            Assert.Equal(new[] { "a1", "a2", "a3" }, sorted["cars"].OrderBy(s => s));
            Assert.Equal(new[] { "a1" }, sorted["toys"]);
            Assert.Equal(new[] { "a4" }, sorted["unknown"]);
            Assert.Equal(3, sorted.Count);
        }

        [Fact]
        public void CreateCookieSetsTheDomain()
        {
            Cookie cookie = HttpTools.CreateCookie("s", "1", "example.org");

            Assert.Equal("s=1", cookie.ToString());
            Assert.Equal("example.org", cookie.Domain);
        }
    }
}
