/*
 * Keeps Android widget, MvvmCross and System members alive through Xamarin's linker, which strips
 * members that no compiled code references. Bindings reach events and properties by name through
 * reflection, so without a static reference those members could vanish from a release build and
 * bindings would fail. Each Include overload touches the members one view or binding type needs;
 * the bodies only have to compile and reference them.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Input;
using Android.App;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.CardView.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using DranoRio.Droid.Components.Controls;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.DroidX.RecyclerView.ItemTemplates;
using MvvmCross.IoC;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Xamarin.Essentials;

namespace DranoRio.Droid
{
    /// <summary>
    /// Preserve with AllMembers keeps every Include method itself from being stripped, so the
    /// references inside them survive linking.
    /// </summary>
    [global::Android.Runtime.Preserve(AllMembers = true)]
    public class LinkerPleaseInclude
    {
        public void Include(Button button)
        {
            // Reading and reassigning Text references both the getter and the setter that a
            // two-way binding uses; appending the empty string leaves the value unchanged.
            button.Click += (s, e) => { button.Text = button.Text + ""; };
        }

        public void Include(CheckBox checkBox)
        {
            checkBox.CheckedChange += (sender, args) => { checkBox.Checked = !checkBox.Checked; };
        }

        public void Include(Switch @switch)
        {
            @switch.CheckedChange += (sender, args) => { @switch.Checked = !@switch.Checked; };
        }

        public void Include(View view)
        {
            // Each event is a separate member to the linker, so Click and LongClick are each
            // subscribed.
            view.Click += (s, e) => { view.ContentDescription = view.ContentDescription + ""; };
            view.LongClick += (s, e) => { };
        }

        public void Include(TextView text)
        {
            text.TextChanged += (sender, args) => { text.Text = text.Text + ""; };
            // The SetText overload taking a BufferType is a different member from the Text setter,
            // so it is referenced on its own.
            text.SetText("INCLUDE", TextView.BufferType.Normal);
            text.Hint = text.Hint + "";
        }

        public void Include(CheckedTextView text)
        {
            text.AfterTextChanged += (sender, args) => { text.Text = text.Text + ""; };
            text.Hint = text.Hint + "";
        }

        public void Include(CompoundButton cb)
        {
            cb.CheckedChange += (sender, args) => { cb.Checked = !cb.Checked; };
        }

        public void Include(SeekBar sb)
        {
            // The increment both reads and writes Progress, covering the getter and the setter in
            // one expression.
            sb.ProgressChanged += (sender, args) => { sb.Progress++; };
        }

        public void Include(LinkifiedTextView linkableTextview)
        {
            // Subscribing to CanExecuteChanged and calling CanExecute and Execute keeps the
            // command members a binding on the view's HyperlinkClick invokes.
            linkableTextview.HyperlinkClick.CanExecuteChanged += (s, e) =>
            {
                if (linkableTextview.HyperlinkClick.CanExecute(null))
                {
                    linkableTextview.HyperlinkClick.Execute(null);
                }
            };
        }

        public void Include(RadioGroup radioGroup)
        {
            radioGroup.CheckedChange += (sender, args) => { radioGroup.Check(args.CheckedId); };
        }

        public void Include(RadioButton radioButton)
        {
            radioButton.CheckedChange += (sender, args) => { radioButton.Checked = args.IsChecked; };
        }

        public void Include(RatingBar ratingBar)
        {
            ratingBar.RatingBarChange += (sender, args) => { ratingBar.Rating = 0 + ratingBar.Rating; };
        }

        public void Include(Activity act)
        {
            act.Title = act.Title + "";
        }

        public void Include(INotifyCollectionChanged changed)
        {
            changed.CollectionChanged += (s, e) =>
            {
                // Formatting every property of the event arguments references their getters; the
                // resulting string is discarded.
                var ss = string.Format("{0}{1}{2}{3}{4}", e.Action, e.NewItems, e.NewStartingIndex, e.OldItems,
                    e.OldStartingIndex);
            };
        }

        public void Include(ICommand command)
        {
            command.CanExecuteChanged += (s, e) =>
            {
                if (command.CanExecute(null))
                    command.Execute(null);
            };
        }

        public void Include(MvvmCross.IoC.MvxPropertyInjector injector)
        {
            // Assigning a new instance to the parameter only serves to reference the parameterless
            // constructor; the instance is dropped on return.
            injector = new MvxPropertyInjector();
        }

        public void Include(INotifyPropertyChanged changed)
        {
            changed.PropertyChanged += (sender, e) =>
            {
                var fff = e.PropertyName;
            };
        }

        public void Include(MvxTaskBasedBindingContext context)
        {
            context.Dispose();
            // References both Dispose and the parameterless constructor.
            new MvxTaskBasedBindingContext().Dispose();
        }

        public void Include(MvxNavigationService service, IMvxViewModelLoader loader)
        {
            service = new MvxNavigationService(null, loader);
        }


        public void Include(MvxDefaultTemplateSelector selector)
        {
            selector = new MvxDefaultTemplateSelector();
        }


        public void Include(ConsoleColor color)
        {
            Console.Write("");
            Console.WriteLine("");
            // Reading ForegroundColor covers the getter; each assignment below references the
            // setter and one ConsoleColor value.
            color = Console.ForegroundColor;

            Console.ForegroundColor = ConsoleColor.Red;
            Console.ForegroundColor = ConsoleColor.Yellow;
            Console.ForegroundColor = ConsoleColor.Magenta;
            Console.ForegroundColor = ConsoleColor.White;
            Console.ForegroundColor = ConsoleColor.Gray;
            Console.ForegroundColor = ConsoleColor.DarkGray;
        }

        public void Include(RecyclerView.ViewHolder vh, MvxRecyclerView list)
        {
            vh.ItemView.Click += (sender, args) => { };
            vh.ItemView.LongClick += (sender, args) => { };
            // Assigning ItemsSource references the setter an ItemsSource binding on the list
            // calls.
            list.ItemsSource = null;
            list.Click += (sender, args) => { };
        }

        public void Include(ConstraintLayout layout)
        {
            layout = new ConstraintLayout(null);
        }

        public void Include(MvvmCross.Plugin.Json.Plugin plugin)
        {
            // Calling Load references the Json plugin's loading entry point.
            plugin.Load();
        }

        public void Include(MvxSwipeRefreshLayout swipeRefreshLayout)
        {
            swipeRefreshLayout.Activated = true;
            // References the Activated and Refreshing setters that bindings on the layout set.
            swipeRefreshLayout.Refreshing = true;
        }
    }
}
