// Stands in for Mono.Android's Android.Views.IMenuItem.
using System;
using Android.Graphics.Drawables;

namespace Android.Views
{
    public interface IMenuItem : IDisposable
    {
        int ItemId { get; }

        Drawable Icon { get; }

        IMenuItem SetIcon(Drawable icon);

        IMenuItem SetTitle(string title);
    }
}
