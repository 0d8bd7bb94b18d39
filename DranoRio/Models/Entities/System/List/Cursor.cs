/*
 * Holds the previous and next page addresses of a paged list, either given directly or parsed from
 * an HTTP Link header.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace DranoRio.Models.Entities.System.List
{
    public class Cursor
    {
        public string Next { get; private set; }
        public string Previous { get; private set; }
        public Uri NextUri => !string.IsNullOrEmpty(Next) ? new Uri(Next) : null;
        public Uri PreviousUri => !string.IsNullOrEmpty(Previous) ? new Uri(Previous) : null;
        public bool HasNext => !string.IsNullOrEmpty(Next);
        public bool HasPrevious => !string.IsNullOrEmpty(Previous);
        public Cursor(string previous = null, string next = null)
        {
            Next = next;
            Previous = previous;
        }
        /// <summary>
        /// Splits the header on commas and reads each part's rel="…" value and the address inside
        /// angle brackets. A part that lacks either, or has a rel other than next or prev (any
        /// case), is skipped, and a later duplicate overwrites an earlier one. Example: &lt;a&gt;;
        /// rel="next", &lt;b&gt;; rel="prev" gives Next a and Previous b. A blank or null header
        /// gives an empty cursor.
        /// </summary>
        public static Cursor FromLinkHeader(string linkHeader)
        {
            var cursor = new Cursor();
            if (!string.IsNullOrWhiteSpace(linkHeader))
            {
                var links = linkHeader.Split(',');
                if (links != null && links.Any())
                {
                    foreach (string link in links)
                    {
                        var rel = Regex.Match(link, "(?<=rel=\").+?(?=\")", RegexOptions.IgnoreCase);
                        var href = Regex.Match(link, "(?<=<).+?(?=>)", RegexOptions.IgnoreCase);
                        if (rel.Success && href.Success)
                        {
                            switch (rel.Value.ToUpper())
                            {
                                case "NEXT":
                                    cursor.Next = href.Value;
                                    break;
                                case "PREV":
                                    cursor.Previous = href.Value;
                                    break;
                            }
                        }
                    }
                }
            }
            return cursor;
        }
    }
}
