using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Graphics;
using FenbeFen.Plugin.Directions.Droid;
using MvvmCross.Binding.Attributes;
using MvvmCross.WeakSubscription;

namespace DranoRio.Droid.Components.UI.Map.Directions
{
    /// <summary>
    /// Draws one line per route of ItemsSource (DirectionsResponse of the Directions plugin) in the
    /// given width and colour, and follows the collection as MvxMarkerSet follows its items.
    /// Disposing removes the lines.
    /// </summary>
    public class DirectionsManager : Java.Lang.Object
    {
        private readonly GoogleMap _map;
        private readonly int _width;
        private readonly Color _color;
        private readonly List<KeyValuePair<object, Polyline>> _lines = new List<KeyValuePair<object, Polyline>>();
        private IEnumerable _itemsSource;
        private IDisposable _token;

        public DirectionsManager(GoogleMap map, int width, Color color)
        {
            _map = map;
            _width = width;
            _color = color;
        }

        /// <summary>
        /// Unbinding sets this to null, which removes every line.
        /// </summary>
        [MvxSetToNullAfterBinding]
        public IEnumerable ItemsSource
        {
            get => _itemsSource;
            set
            {
                if (_itemsSource == value)
                    return;

                // The old collection can no longer change the lines.
                _token?.Dispose();
                _token = null;

                _itemsSource = value;
                if (_itemsSource is INotifyCollectionChanged notifyCollection)
                {
                    _token = notifyCollection.WeakSubscribe(OnCollectionChanged);
                }
                RemoveAll();
                AddAll(_itemsSource);
            }
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    AddAll(e.NewItems);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    foreach (var item in e.OldItems)
                        Remove(item);
                    break;
                case NotifyCollectionChangedAction.Replace:
                    foreach (var item in e.OldItems)
                        Remove(item);
                    AddAll(e.NewItems);
                    break;
                default:
                    // A move changes no line; a reset (Clear) draws the collection as it is now.
                    RemoveAll();
                    AddAll(_itemsSource);
                    break;
            }
        }

        private void AddAll(IEnumerable items)
        {
            if (items == null)
                return;

            foreach (var item in items)
            {
                var options = ((DirectionsResponse)item).PolylineOptions.InvokeWidth(_width).InvokeColor(_color);
                _lines.Add(new KeyValuePair<object, Polyline>(item, _map.AddPolyline(options)));
            }
        }

        /// <summary>
        /// Removes the line of this route object, not of an equal one.
        /// </summary>
        private void Remove(object item)
        {
            var index = _lines.FindIndex(line => ReferenceEquals(line.Key, item));
            if (index < 0)
                return;

            _lines[index].Value.Remove();
            _lines.RemoveAt(index);
        }

        private void RemoveAll()
        {
            _lines.ForEach(line => line.Value.Remove());
            _lines.Clear();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _token?.Dispose();
                _token = null;
                RemoveAll();
            }
            base.Dispose(disposing);
        }
    }
}
