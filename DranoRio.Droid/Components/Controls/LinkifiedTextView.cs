using System;
using System.Windows.Input;
using Android.Content;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Widget;
using FenbeFen.Libraries.Droid.Compat;

namespace DranoRio.Droid.Components.Controls
{
    /// <summary>
    /// A TextView for HTML text whose links do not open a browser: the URL of a tapped link goes to
    /// the bound HyperlinkClick command, such as one that opens it in WebPageView.
    /// </summary>
    [Register("DranoRio.Droid.Components.Controls.LinkifiedTextView")]
    public class LinkifiedTextView : TextView
    {
        private string _htmlText;

        public LinkifiedTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // The spans of the text get taps only through a link movement method.
            MovementMethod = LinkMovementMethod.Instance;
        }

        public ICommand HyperlinkClick { get; set; }

        /// <summary>
        /// The text as HTML. Each link keeps its place but is replaced by a span that hands its
        /// URL to HyperlinkClick.
        /// </summary>
        public string HtmlText
        {
            get => _htmlText;
            set
            {
                _htmlText = value;

                var text = new SpannableString((value ?? string.Empty).FromHtml());
                foreach (URLSpan link in text.GetSpans(0, text.Length(), Java.Lang.Class.FromType(typeof(URLSpan))))
                {
                    text.SetSpan(new HyperlinkSpan(this, link.URL), text.GetSpanStart(link), text.GetSpanEnd(link), text.GetSpanFlags(link));
                    text.RemoveSpan(link);
                }

                TextFormatted = text;
            }
        }

        private sealed class HyperlinkSpan : ClickableSpan
        {
            // Weak, so the text does not keep a closed view alive.
            private readonly WeakReference<LinkifiedTextView> _view;
            private readonly string _url;

            public HyperlinkSpan(LinkifiedTextView view, string url)
            {
                _view = new WeakReference<LinkifiedTextView>(view);
                _url = url;
            }

            public override void OnClick(View widget)
            {
                if (_view.TryGetTarget(out var view) && view.HyperlinkClick != null && view.HyperlinkClick.CanExecute(_url))
                    view.HyperlinkClick.Execute(_url);
            }
        }
    }
}
