using System;
using System.Collections.Generic;
using ixroto.DHttp;

namespace ixroto.Example
{
    public static class Program
    {
        /// <summary>
        /// Saves pages 1 to COUNT of URL ({0} stands for the page number) into the folder "pages",
        /// then prints the matches of MATCH-REGEX in them, sorted by the category that group 1 of
        /// CATEGORY-REGEX finds on each page.
        /// </summary>
        public static void Main(string[] args)
        {
            PagesSaver _PagesSaver = new PagesSaver();
            _PagesSaver._OutputFolder = "pages";
            _PagesSaver.SaveHtml(args[0], int.Parse(args[1]));

            foreach (KeyValuePair<string, List<string>> _Category in HttpTools.getSortedMatches(_PagesSaver._OutputFolder, args[2], args[3]))
            {
                Console.WriteLine(_Category.Key + ": " + _Category.Value.convertToString(" "));
            }
        }
    }
}
