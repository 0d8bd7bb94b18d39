/*
 * Bundles one page of items with its cursor and total count; a missing count becomes 0, while
 * items and cursor are kept as passed, possibly null.
 */
using System.Collections.Generic;

namespace DranoRio.Models.Entities.System.List
{
    public class PageResult<T>
    {
        public global::System.Collections.Generic.List<T> Items { get; private set; }
        public Cursor Cursor { get; private set; }
        public int Count { get; private set; }
        public PageResult(global::System.Collections.Generic.List<T> items, Cursor cursor, int? count)
        {
            Items = items;
            Cursor = cursor;
            Count = count ?? 0;
        }
    }
}
