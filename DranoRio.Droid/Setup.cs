/*
 * Configures MvvmCross startup for the Android app. It supplies a custom view presenter built from
 * the view-assembly list, and extends that list with the assemblies of the MvvmCross list, grid,
 * layout and recycler widgets. It registers custom target bindings, each keyed by widget type and
 * binding name, and adds a "Language" value converter. MvvmCross calls these overrides while it
 * sets up, so every registration exists before any layout is inflated and bound.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using AndroidX.AppCompat.Widget;
using Android.Content.Res;
using Android.Views;
using Android.Widget;

using FFImageLoading.Cross;

using Google.Android.Material.Button;
using Google.Android.Material.TextField;
using Google.Android.Material.Tabs;

using ImageViews.Photo;

using MvvmCross;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.ViewModels;
using MvvmCross.Converters;
using MvvmCross.Localization;
using MvvmCross.Platforms.Android.Core;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.Platforms.Android.Binding.Views;

using Xamarin.Essentials;

using DranoRio.Droid.Bindings.Target;
using CardView = AndroidX.CardView.Widget.CardView;
using CheckedTargetBinding = DranoRio.Droid.Bindings.Target.CheckedTextView.CheckedTargetBinding;
using ProgressTargetBinding = DranoRio.Droid.Bindings.Target.DiscreteSeekBar.ProgressTargetBinding;
using ColorTargetBinding = DranoRio.Droid.Bindings.Target.DiscreteSeekBar.ColorTargetBinding;
using AssetTargetBinding = DranoRio.Droid.Bindings.Target.ImageView.AssetTargetBinding;
using FitAssetTargetBinding = DranoRio.Droid.Bindings.Target.ImageView.FitToViewAssetTargetBinding;
using PhotoTargetBinding = DranoRio.Droid.Bindings.Target.ImageView.PhotoViewTargetBinding;
using DrawableTargetBinding = DranoRio.Droid.Bindings.Target.ImageView.VectorDrawableTargetBinding;
using BackgroundTargetBinding = DranoRio.Droid.Bindings.Target.ImageButton.BackgroundTargetBinding;
using ToggleTargetBinding = DranoRio.Droid.Bindings.Target.MaterialButton.ToggleTargetBinding;
using IconTintTargetBinding = DranoRio.Droid.Bindings.Target.MaterialButton.IconTintTargetBinding;
using IndicatorColorTargetBinding = DranoRio.Droid.Bindings.Target.TabLayout.IndicatorColorTargetBinding;

namespace DranoRio.Droid
{
    public class Setup : MvxAndroidSetup<App>
    {
        protected override IMvxAndroidViewPresenter CreateViewPresenter()
        {
            // The presenter gets the same extended assembly list defined below, so it can resolve
            // views from those assemblies too.
            return new Presenter.ViewPresenter(AndroidViewAssemblies);
        }
        
        /// <summary>
        /// Starts from the base assemblies and appends four more, so the defaults are kept.
        /// MvvmCross searches these assemblies for custom view types named in layout XML. Each read
        /// of this property builds a new list.
        /// </summary>
        protected override IEnumerable<Assembly> AndroidViewAssemblies => new List<Assembly>(base.AndroidViewAssemblies)
        {
            typeof(MvxGridView).Assembly,
            typeof(MvxListView).Assembly,
            typeof(MvxLinearLayout).Assembly,
            typeof(MvvmCross.DroidX.RecyclerView.MvxRecyclerView).Assembly,
        };

        /// <summary>
        /// Each call maps a view type plus a binding name to a factory that creates one target
        /// binding per view instance. The name is what a layout uses in its bind expression, for
        /// example "Progress" on an AppCompatSeekBar.
        /// </summary>
        protected override void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
        {
            // The seek-bar bindings come from a DiscreteSeekBar namespace through the aliases
            // above, but they are registered for AppCompatSeekBar.
            registry.RegisterCustomBindingFactory<AppCompatSeekBar>("Progress", seekbar => new ProgressTargetBinding(seekbar));
            registry.RegisterCustomBindingFactory<AppCompatSeekBar>("AccentColor", seekbar => new ColorTargetBinding(seekbar));

            registry.RegisterCustomBindingFactory<EditText>("ActionDone", editText => new Bindings.Target.EditText.ActionDoneTargetBinding(editText));
            registry.RegisterCustomBindingFactory<EditText>("ActionSearch", editText => new Bindings.Target.EditText.ActionSearchTargetBinding(editText));
            // Registered for AppCompatEditText only, while the two action bindings above apply to
            // any EditText.
            registry.RegisterCustomBindingFactory<AppCompatEditText>("BackgroundTint", editText => new Bindings.Target.EditText.BackgroundTintTargetBinding(editText));
            
            registry.RegisterCustomBindingFactory<CheckedTextView>("Toggle", checkedTextView => new CheckedTargetBinding(checkedTextView));

            registry.RegisterCustomBindingFactory<MvxCachedImageView>("Asset", imageView => new AssetTargetBinding(imageView));
            registry.RegisterCustomBindingFactory<MvxCachedImageView>("FitToViewAsset", imageView => new FitAssetTargetBinding(imageView));
            registry.RegisterCustomBindingFactory<PhotoView>("Photo", imageView => new PhotoTargetBinding(imageView));
            registry.RegisterCustomBindingFactory<ImageView>("Vector", imageView => new DrawableTargetBinding(imageView));

            // "BackgroundColor" is also registered for MaterialButton and CardView, each with its
            // own binding class. The view's type decides which factory is used.
            registry.RegisterCustomBindingFactory<ImageButton>("BackgroundColor", button => new BackgroundTargetBinding(button));
            registry.RegisterCustomBindingFactory<MaterialButton>("ButtonToggle", button => new ToggleTargetBinding(button));
            registry.RegisterCustomBindingFactory<MaterialButton>("BackgroundColor", button => new Bindings.Target.MaterialButton.BackgroundTargetBinding(button));
            registry.RegisterCustomBindingFactory<MaterialButton>("IconTint", button => new IconTintTargetBinding(button));

            registry.RegisterCustomBindingFactory<ProgressBar>("ProgressColor", progressBar => new Bindings.Target.ProgressBar.ProgressColorTargetBinding(progressBar));

            registry.RegisterCustomBindingFactory<TextInputLayout>("HintTextColor", inputLayout => new Bindings.Target.TextInputLayout.HintTextColorTargetBinding(inputLayout));

            registry.RegisterCustomBindingFactory<TabLayout>("SelectedIndicatorColor", tabLayout => new IndicatorColorTargetBinding(tabLayout));

            registry.RegisterCustomBindingFactory<CardView>("BackgroundColor", cardView => new Bindings.Target.CardView.BackgroundTargetBinding(cardView));

            registry.RegisterCustomBindingFactory<TextView>("TextLinkColor", textView => new Bindings.Target.TextView.LinkColorTargetBinding(textView));

            // The MvvmCross default target bindings are added after the custom ones.
            base.FillTargetFactories(registry);
        }

        protected override void FillValueConverters(IMvxValueConverterRegistry registry)
        {
            base.FillValueConverters(registry);
            // Runs after the base registrations, so AddOrOverwrite replaces any converter already
            // named "Language" with the MvvmCross localization converter.
            registry.AddOrOverwrite("Language", new MvxLanguageConverter());
        }
    }
}
