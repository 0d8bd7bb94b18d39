// Stands in for Mono.Android's Android.Views.View: an id and layout parameters; nothing is
// drawn, so a view has no size and no window. Every view belongs to the application context.
// PerformClick is a user's tap and raises Click.
using Android.Content.Res;
using Android.OS;

namespace Android.Views
{
    public class View : Java.Lang.Object
    {
        public View()
        {
        }

        public View(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public int Id { get; set; }

        public Android.Content.Context Context => Android.App.Application.Context;

        public ViewStates Visibility { get; set; }

        public float Alpha { get; set; } = 1f;

        public int Width { get; set; }

        public int Height { get; set; }

        public ColorStateList BackgroundTintList { get; set; }

        public bool Enabled { get; set; } = true;

        public bool Clickable { get; set; }

        public bool Activated { get; set; }

        public string ContentDescription { get; set; }

        public event System.EventHandler LongClick
        {
            add { }
            remove { }
        }

        public void StartAnimation(Android.Views.Animations.Animation animation)
        {
            animation.Run();
        }

        public bool ClipToOutline { get; set; }

        public event System.EventHandler Click;

        /// <summary>
        /// A user's tap on the view: raises Click; false when no handler is set.
        /// </summary>
        public bool PerformClick()
        {
            Click?.Invoke(this, System.EventArgs.Empty);
            return Click != null;
        }

        public IBinder WindowToken => null;

        public void ClearFocus()
        {
        }

        public ViewGroup.LayoutParams LayoutParameters { get; set; }

        public virtual View FindViewById(int id)
        {
            return Id == id ? this : null;
        }

        public T FindViewById<T>(int id) where T : View
        {
            return FindViewById(id) as T;
        }

        public void SendAccessibilityEvent(Android.Views.Accessibility.EventTypes eventType)
        {
        }

        public float GetX()
        {
            return 0f;
        }

        public float GetY()
        {
            return 0f;
        }

        /// <summary>
        /// Runs the action at once: there is no separate UI thread here.
        /// </summary>
        public bool Post(System.Action action)
        {
            action();
            return true;
        }

        public void BringToFront()
        {
        }

        public ViewPropertyAnimator Animate()
        {
            return new ViewPropertyAnimator(this);
        }

        /// <summary>
        /// Nothing is measured here: the view keeps the size it is given.
        /// </summary>
        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
        }

        protected void SetMeasuredDimension(int measuredWidth, int measuredHeight)
        {
            Width = measuredWidth;
            Height = measuredHeight;
        }

        protected virtual void DispatchDraw(Android.Graphics.Canvas canvas)
        {
        }

        public void SetBackgroundColor(Android.Graphics.Color color)
        {
        }
    }
}
