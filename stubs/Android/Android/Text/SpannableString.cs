// Stands in for Mono.Android's Android.Text.SpannableString: text whose spans can be changed. The
// stand-in's HTML keeps no spans, so a copy starts with none.
using System.Collections.Generic;
using System.Linq;

namespace Android.Text
{
    public class SpannableString : Java.Lang.Object, ISpanned
    {
        private readonly string _text;
        private readonly List<(Java.Lang.Object Span, int Start, int End, SpanTypes Flags)> _spans = new List<(Java.Lang.Object, int, int, SpanTypes)>();

        public SpannableString(Java.Lang.ICharSequence source)
        {
            _text = source.ToString();
        }

        public int Length()
        {
            return _text.Length;
        }

        public Java.Lang.Object[] GetSpans(int start, int end, Java.Lang.Class type)
        {
            return _spans.Where(s => s.Start < end && s.End > start && type.IsInstance(s.Span)).Select(s => s.Span).ToArray();
        }

        public int GetSpanStart(Java.Lang.Object what)
        {
            // A span that is not set gives 0 here, unlike Android, which gives -1.
            return _spans.FirstOrDefault(s => s.Span == what).Start;
        }

        public int GetSpanEnd(Java.Lang.Object what)
        {
            return _spans.FirstOrDefault(s => s.Span == what).End;
        }

        public SpanTypes GetSpanFlags(Java.Lang.Object what)
        {
            return _spans.FirstOrDefault(s => s.Span == what).Flags;
        }

        /// <summary>
        /// There is no range check here, while Android throws when start or end lies outside the
        /// text.
        /// </summary>
        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags)
        {
            RemoveSpan(what);
            _spans.Add((what, start, end, flags));
        }

        public void RemoveSpan(Java.Lang.Object what)
        {
            _spans.RemoveAll(s => s.Span == what);
        }

        public override string ToString()
        {
            return _text;
        }
    }
}
