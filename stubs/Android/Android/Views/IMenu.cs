// Stands in for Mono.Android's Android.Views.IMenu: the items of an options menu.
using System;

namespace Android.Views
{
    public interface IMenu : IDisposable
    {
        IMenuItem FindItem(int id);
    }
}
