/*
 * Shows the items of a bound collection as children of an AndroidX GridLayout, and leaves item
 * creation and change tracking to an MvvmCross adapter. The adapter's DataSetChanged event calls
 * AdapterOnDataSetChanged, which passes each collection change to the UpdateDataSetFromChange
 * extension to update the child views. ItemsSource and ItemTemplateId only forward to the adapter,
 * so an adapter must already be set. The two-argument constructor provides one. When a child view
 * that owns a binding context is removed, its bindings are cleared. Dispose detaches both event
 * handlers.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using AndroidX.GridLayout.Widget;
using MvvmCross.Binding;
using MvvmCross.Binding.Attributes;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using System;
using System.Collections;
using System.Collections.Specialized;

namespace DranoRio.Droid.Bindings.Controls
{
    [Register("DranoRio.Droid.Bindings.Controls.MvxGridLayout")]
    public class MvxGridLayout : GridLayout, IMvxWithChangeAdapter
    {
        /// <summary>
        /// Backing field for Adapter. The setter makes sure that only the adapter stored here is
        /// subscribed to AdapterOnDataSetChanged.
        /// </summary>
        private IMvxAdapterWithChangedEvent _adapter;

        public MvxGridLayout(Context context, IAttributeSet attrs)
            : this(context, attrs, new MvxAdapterWithChangedEvent(context))
        {
        }

        public MvxGridLayout(Context context, IAttributeSet attrs, IMvxAdapterWithChangedEvent adapter)
            : base(context, attrs)
        {
            // The item template id is read from the view's XML attributes and given to the
            // adapter, so every generated child inflates that layout. If a null adapter is passed,
            // the id is dropped.
            var template = MvxAttributeHelpers.ReadListItemTemplateId(context, attrs);
            if (adapter != null)
            {
                Adapter = adapter;
                Adapter.ItemTemplateId = template;
            }

            // This subscription lasts for the whole life of the view and is removed again in
            // Dispose.
            ChildViewRemoved += OnChildViewRemoved;
        }

        /// <summary>
        /// The Android runtime uses this constructor to wrap an existing Java instance. No adapter
        /// is created here and no child-removal handler is attached, so Adapter stays null.
        /// </summary>
        protected MvxGridLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public void AdapterOnDataSetChanged(object sender, NotifyCollectionChangedEventArgs eventArgs)
        {
            this.UpdateDataSetFromChange(sender, eventArgs);
        }

        private void OnChildViewRemoved(object sender, ChildViewRemovedEventArgs childViewRemovedEventArgs)
        {
            // Only children that own a binding context are cleaned up. Clearing their bindings
            // means a detached child no longer reacts to view-model changes.
            if (!(childViewRemovedEventArgs.Child is IMvxBindingContextOwner owner))
                return;

            owner.ClearAllBindings();
        }

        public IMvxAdapterWithChangedEvent Adapter
        {
            get { return _adapter; }

            protected set
            {
                var oldAdapter = _adapter;
                // Assigning the same adapter again returns early, so the event is not subscribed
                // twice.
                if (oldAdapter == value)
                    return;

                if (oldAdapter != null)
                {
                    oldAdapter.DataSetChanged -= AdapterOnDataSetChanged;

                    if (value != null)
                    {
                        // A replacement adapter takes over the old adapter's source and template,
                        // so the grid keeps showing the same data after the swap.
                        value.ItemsSource = oldAdapter.ItemsSource;
                        value.ItemTemplateId = oldAdapter.ItemTemplateId;
                    }
                }

                _adapter = value;
                if (_adapter != null)
                {
                    _adapter.DataSetChanged += AdapterOnDataSetChanged;
                }
                else
                {
                    MvxBindingLog.Warning(
                            "Setting Adapter to null is not recommended - you may lose ItemsSource binding when doing this");
                }

                // Forget any ItemsSource held by the old adapter - it must be responsible
                // for clearing any of its own source bindings - see MvxAdapter.SubscribeToCollectionChanges
                if (oldAdapter != null)
                    oldAdapter.ItemsSource = null;
            }
        }

        [MvxSetToNullAfterBinding]
        public IEnumerable ItemsSource
        {
            get { return Adapter.ItemsSource; }
            set { Adapter.ItemsSource = value; }
        }

        public int ItemTemplateId
        {
            get { return Adapter.ItemTemplateId; }
            set { Adapter.ItemTemplateId = value; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_adapter != null)
                {
                    _adapter.DataSetChanged -= AdapterOnDataSetChanged;
                }

                ChildViewRemoved -= OnChildViewRemoved;
            }

            base.Dispose(disposing);
        }
    }
}
