// Part of the stand-in for MvvmCross's Android presenter: one view on screen, with the host it was
// shown in (none for an activity) and the container of the host that holds it; for an activity,
// the activity itself.
using System;
using MvvmCross.Presenters.Attributes;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android.Presenters
{
    public class MvxShownView
    {
        public MvxShownView(Type viewType, IMvxViewModel viewModel, MvxBasePresentationAttribute attribute, MvxShownView host, int containerId)
        {
            ViewType = viewType;
            ViewModel = viewModel;
            Attribute = attribute;
            Host = host;
            ContainerId = containerId;
        }

        public Type ViewType { get; }

        public IMvxViewModel ViewModel { get; }

        public MvxBasePresentationAttribute Attribute { get; }

        public MvxShownView Host { get; }

        public int ContainerId { get; }

        public global::Android.App.Activity Activity { get; set; }

        public bool IsIn(MvxShownView ancestor)
        {
            for (var host = Host; host != null; host = host.Host)
            {
                if (host == ancestor)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
