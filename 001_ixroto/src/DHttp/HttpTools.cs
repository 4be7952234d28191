using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;

namespace ixroto.DHttp
{
    public static class HttpTools
    {
        public static Cookie CreateCookie(string _name, string _value, string _domain)
        {
            return new Cookie(_name, _value) { Domain = _domain };
        }

        /// <summary>
        /// Reads every file in the folder as text and collects all case-insensitive matches across
        /// them.
        /// </summary>
        public static List<Match> getMatches(string _Folder, string _regex, bool _ignoreduplicates)
        {
            string[] files = Directory.GetFiles(_Folder);
            List<Match> r = new List<Match>();
            foreach (var file in files)
            {
                string c = File.ReadAllText(file);
                MatchCollection matches = Regex.Matches(c, _regex, RegexOptions.IgnoreCase);
                foreach (Match _match in matches)
                {
                    // With duplicates ignored, the check scans the full result list, so cost grows
                    // with the square of the match count. Only the first match of each text is
                    // kept.
                    if (_ignoreduplicates && r.Exists(_M => _M.Value == _match.Value))
                        continue;
                    r.Add(_match);
                }
            }
            return r;
        }

        /// <summary>
        /// Get matches from WebPage Source with a regex
        /// </summary>
        /// <param name="_Folder">The directory to scan. WebPage sources are inside</param>
        /// <param name="_regex">The regular expression to search in the web page sources.</param>
        /// <param name="_regex2">category regular expression that is placed before the eveluation</param>
        /// <returns>A dictionary with the key being the category, and as many matches as you could assume.</returns>
        public static Dictionary<string, List<string>> getSortedMatches(string _Folder, string _regex, string _regex2)
        {
            // Each file gets one category, taken from group 1 of the first _regex2 match; no match
            // or an empty group puts the file under "unknown".
            string[] files = Directory.GetFiles(_Folder);
            var r = new Dictionary<string, List<string>>();
            foreach (var file in files)
            {
                string c = File.ReadAllText(file);
                string cat = Regex.Match(c, _regex2).Groups[1].Value;
                if (cat.Length == 0)
                {
                    cat = "unknown";
                }
                MatchCollection matches = Regex.Matches(c, _regex, RegexOptions.IgnoreCase);
                foreach (Match _match in matches)
                {
                    // A category only gets a key once it has at least one match, so files without
                    // matches add nothing.
                    if (!r.ContainsKey(cat))
                        r[cat] = new List<string>();

                    // Duplicates are removed within a category only; the same text can appear
                    // under several categories.
                    if (!r[cat].Contains(_match.Value))
                    {
                        r[cat].Add(_match.Value);
                    }
                }
            }
            return r;
        }
    }
}
