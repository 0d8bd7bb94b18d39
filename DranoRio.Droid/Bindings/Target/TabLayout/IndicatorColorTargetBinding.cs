using MvvmCross.Binding;
using MvvmCross.Platforms.Android.Binding.Target;
using System;

namespace DranoRio.Droid.Bindings.Target.TabLayout
{
    /// <summary>
    /// Binds an Android.Graphics.Color to the selected tab's indicator.
    /// </summary>
    public class IndicatorColorTargetBinding : MvxAndroidTargetBinding
    {
        public IndicatorColorTargetBinding(Google.Android.Material.Tabs.TabLayout target) : base(target) { }

        public override Type TargetType => typeof(Android.Graphics.Color);

        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        protected override void SetValueImpl(object target, object value)
        {
            if (!(target is Google.Android.Material.Tabs.TabLayout tabLayout))
                return;

            // A null or non-Color value throws on the cast.
            tabLayout.SetSelectedTabIndicatorColor((Android.Graphics.Color)value);
        }
    }
}
