/*
 * Checks the list paging types on their own. Cursor takes the next and previous links from an HTTP
 * Link header. PageResult reports the server's total rather than the number of items it holds.
 */
using System.Collections.Generic;
using DranoRio.Models.Entities.System.List;
using Xunit;

namespace DranoRio.Tests.Core
{
    public class PagingTests
    {
        /// <summary>
        /// These rows show that rel is matched regardless of case and that other rels such as first
        /// are ignored. A part without a bracketed link, or a null header, gives no links.
        /// </summary>
        [Theory]
        [InlineData("<http://127.0.0.1/walks?page=3>; rel=\"next\", <http://127.0.0.1/walks?page=1>; rel=\"prev\"", "http://127.0.0.1/walks?page=3", "http://127.0.0.1/walks?page=1")]
        [InlineData("<http://127.0.0.1/walks?page=2>; rel=\"NEXT\"", "http://127.0.0.1/walks?page=2", null)]
        [InlineData("<http://127.0.0.1/walks?page=1>; rel=\"first\", <http://127.0.0.1/walks?page=4>; rel=\"prev\"", null, "http://127.0.0.1/walks?page=4")]
        [InlineData("rel=\"next\"", null, null)]
        [InlineData(null, null, null)]
        public void Cursor_takes_next_and_previous_from_the_link_header(string header, string next, string previous)
        {
            var cursor = Cursor.FromLinkHeader(header);

            Assert.Equal(next, cursor.Next);
            Assert.Equal(previous, cursor.Previous);
            Assert.Equal(next != null, cursor.HasNext);
            Assert.Equal(previous != null, cursor.HasPrevious);
        }

        [Fact]
        public void Next_page_link_is_an_absolute_uri()
        {
            // Only a next link is given here, so PreviousUri has nothing to be built from.
            var cursor = Cursor.FromLinkHeader("<http://127.0.0.1:5000/walks?limit=26&page=2>; rel=\"next\"");

            Assert.Equal("/walks", cursor.NextUri.AbsolutePath);
            Assert.Equal("?limit=26&page=2", cursor.NextUri.Query);
            Assert.Null(cursor.PreviousUri);
        }

        [Theory]
        [InlineData(42, 42)]
        [InlineData(null, 0)]
        public void Page_count_is_the_total_or_zero(int? total, int count)
        {
            // The page holds one item, but a null total gives Count 0, so Count is not the number
            // of items.
            var page = new PageResult<string>(new List<string> { "a" }, new Cursor(), total);

            Assert.Equal(count, page.Count);
        }
    }
}
