/*
 * Checks which custom target binding the app's Setup registers for a widget type and binding name.
 * A nested subclass of Setup fills a fresh registry through FillTargetFactories. Each case creates
 * the widget and asks that registry to build the named binding.
 */
using System;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.CardView.Widget;
using DranoRio.Droid;
using Google.Android.Material.Button;
using MvvmCross.Binding.Bindings.Target.Construction;
using Xunit;

namespace DranoRio.Tests.Start
{
    public class SetupTests
    {
        /// <summary>
        /// Subclasses Setup only to call FillTargetFactories and keep the registry it fills.
        /// </summary>
        private class TargetFactories : Setup
        {
            public MvxTargetBindingFactoryRegistry Registry { get; } = new MvxTargetBindingFactoryRegistry();

            public TargetFactories() => FillTargetFactories(Registry);
        }

        /// <summary>
        /// A null binding type means no binding may be found, as for a plain SeekBar with Progress
        /// or a plain EditText with BackgroundTint.
        /// </summary>
        [Theory]
        [InlineData(typeof(MaterialButton), "BackgroundColor", typeof(Droid.Bindings.Target.MaterialButton.BackgroundTargetBinding))]
        [InlineData(typeof(ImageButton), "BackgroundColor", typeof(Droid.Bindings.Target.ImageButton.BackgroundTargetBinding))]
        [InlineData(typeof(CardView), "BackgroundColor", typeof(Droid.Bindings.Target.CardView.BackgroundTargetBinding))]
        [InlineData(typeof(AppCompatSeekBar), "Progress", typeof(Droid.Bindings.Target.DiscreteSeekBar.ProgressTargetBinding))]
        [InlineData(typeof(SeekBar), "Progress", null)]
        [InlineData(typeof(AppCompatEditText), "ActionSearch", typeof(Droid.Bindings.Target.EditText.ActionSearchTargetBinding))]
        [InlineData(typeof(EditText), "BackgroundTint", null)]
        public void A_binding_name_means_the_binding_registered_for_the_widget_type(Type widget, string name, Type binding)
        {
            // Each case builds its own registry, so no registration carries over between cases.
            var found = new TargetFactories().Registry.TryCreateBinding(Activator.CreateInstance(widget), name, out var created);

            // Found must be true exactly when a binding type is expected.
            Assert.Equal(binding != null, found);
            // The created binding's exact type must match; when nothing is found, created is null
            // and both sides are null.
            Assert.Equal(binding, created?.GetType());
        }
    }
}
