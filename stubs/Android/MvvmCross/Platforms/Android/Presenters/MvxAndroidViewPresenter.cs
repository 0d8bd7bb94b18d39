// Stands in for MvvmCross's Android view presenter. Nothing is drawn here, so the presenter keeps
// the screen as the list of shown views. It finds the view of a view model in the view assemblies,
// takes the view's presentation attribute (or the default for its kind: activity, fragment or
// dialog) and hands the request to the show action registered for that attribute type, or for its
// nearest registered base type. Activities stack up: as Android starts an activity, the view's class
// is created with its view model set (its own methods, such as OnCreate, are not run) and is the
// activity on top until it is closed. A fragment replaces what its host's container held unless it
// goes to the back stack; dialogs and tab pages are added to their host. The presenter runs the
// view model's view lifecycle where Android runs the view's: each view shown is created, appearing
// and appeared; each view removed (closed, replaced in its container, or inside a view being
// closed) is disappearing, disappeared and destroyed, the views inside first. An activity covered
// by another is not paused.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using AndroidX.Fragment.App;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Logging;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Presenters.Attributes;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace MvvmCross.Platforms.Android.Presenters
{
    public class MvxAndroidViewPresenter : IMvxAndroidViewPresenter
    {
        private readonly List<MvxShownView> _shownViews = new List<MvxShownView>();
        private readonly Dictionary<Type, Func<Type, MvxBasePresentationAttribute, MvxViewModelRequest, Task<bool>>> _showActions
            = new Dictionary<Type, Func<Type, MvxBasePresentationAttribute, MvxViewModelRequest, Task<bool>>>();

        public MvxAndroidViewPresenter(IEnumerable<Assembly> androidViewAssemblies)
        {
            AndroidViewAssemblies = androidViewAssemblies;
            ViewsContainer = new MvxViewsContainer(androidViewAssemblies);
        }

        public IEnumerable<Assembly> AndroidViewAssemblies { get; }

        public IMvxViewsContainer ViewsContainer { get; }

        /// <summary>
        /// In the order shown; a view shown inside another comes after its host.
        /// </summary>
        public IReadOnlyList<MvxShownView> ShownViews => _shownViews;

        protected MvxShownView CurrentActivity => _shownViews.LastOrDefault(v => v.Host == null);

        /// <summary>
        /// False when no view in the build shows the view model, or when the view's host is not
        /// shown.
        /// </summary>
        public virtual Task<bool> Show(MvxViewModelRequest request)
        {
            var viewType = ViewsContainer.GetViewType(request.ViewModelType);
            if (viewType == null)
            {
                Log($"No view shows {request.ViewModelType.Name}");
                return Task.FromResult(false);
            }
            var attribute = GetPresentationAttribute(viewType, request.ViewModelType);
            return ShowActionFor(attribute)(viewType, attribute, request);
        }

        /// <summary>
        /// Closes the view of the view model with everything shown inside it; false when it is not
        /// shown.
        /// </summary>
        public virtual Task<bool> Close(IMvxViewModel viewModel)
        {
            var shown = _shownViews.LastOrDefault(v => v.ViewModel == viewModel);
            if (shown == null)
            {
                return Task.FromResult(false);
            }
            Remove(shown);
            return Task.FromResult(true);
        }

        protected virtual void RegisterAttributeTypes()
        {
            Register<MvxActivityPresentationAttribute>(ShowActivity);
            Register<MvxFragmentPresentationAttribute>(ShowFragment);
            Register<MvxDialogFragmentPresentationAttribute>(ShowDialogFragment);
            Register<MvxTabLayoutPresentationAttribute>(ShowTab);
        }

        protected void Register<TAttribute>(Func<Type, TAttribute, MvxViewModelRequest, Task<bool>> showAction)
            where TAttribute : MvxBasePresentationAttribute
        {
            _showActions[typeof(TAttribute)] = (view, attribute, request) => showAction(view, (TAttribute)attribute, request);
        }

        protected virtual MvxBasePresentationAttribute GetPresentationAttribute(Type viewType, Type viewModelType)
        {
            var attribute = viewType.GetCustomAttribute<MvxBasePresentationAttribute>(true)
                ?? (typeof(DialogFragment).IsAssignableFrom(viewType) ? new MvxDialogFragmentPresentationAttribute()
                    : typeof(Fragment).IsAssignableFrom(viewType) ? new MvxFragmentPresentationAttribute()
                    : new MvxActivityPresentationAttribute());
            attribute.ViewType = viewType;
            attribute.ViewModelType = viewModelType;
            return attribute;
        }

        protected virtual Task<bool> ShowActivity(Type view, MvxActivityPresentationAttribute attribute, MvxViewModelRequest request)
        {
            var activity = (global::Android.App.Activity)Activator.CreateInstance(view);
            ((IMvxBindingContextOwner)activity).BindingContext.DataContext = request.ViewModelInstance;
            TopActivity.Activity = activity;
            Add(new MvxShownView(view, request.ViewModelInstance, attribute, null, 0) { Activity = activity });
            return Task.FromResult(true);
        }

        protected virtual Task<bool> ShowFragment(Type view, MvxFragmentPresentationAttribute attribute, MvxViewModelRequest request)
        {
            var host = FindHost(attribute);
            if (host == null)
            {
                return Task.FromResult(false);
            }
            if (!attribute.AddToBackStack)
            {
                foreach (var old in _shownViews.Where(v => v.Host == host && v.ContainerId == attribute.FragmentContentId).ToList())
                {
                    Remove(old);
                }
            }
            Add(new MvxShownView(view, request.ViewModelInstance, attribute, host, attribute.FragmentContentId));
            return Task.FromResult(true);
        }

        protected virtual Task<bool> ShowDialogFragment(Type view, MvxDialogFragmentPresentationAttribute attribute, MvxViewModelRequest request)
        {
            var host = CurrentActivity;
            if (host == null)
            {
                Log($"No activity to show {view.Name} over");
                return Task.FromResult(false);
            }
            Add(new MvxShownView(view, request.ViewModelInstance, attribute, host, 0));
            return Task.FromResult(true);
        }

        protected virtual Task<bool> ShowTab(Type view, MvxTabLayoutPresentationAttribute attribute, MvxViewModelRequest request)
        {
            var host = FindHost(attribute);
            if (host == null)
            {
                return Task.FromResult(false);
            }
            Add(new MvxShownView(view, request.ViewModelInstance, attribute, host, attribute.ViewPagerResourceId));
            return Task.FromResult(true);
        }

        /// <summary>
        /// The latest shown view of FragmentHostViewType when given, else the latest activity of
        /// ActivityHostViewModelType when given, else the activity on top.
        /// </summary>
        protected MvxShownView FindHost(MvxFragmentPresentationAttribute attribute)
        {
            var host = attribute.FragmentHostViewType != null
                ? _shownViews.LastOrDefault(v => attribute.FragmentHostViewType.IsAssignableFrom(v.ViewType))
                : attribute.ActivityHostViewModelType != null
                    ? _shownViews.LastOrDefault(v => v.Host == null && attribute.ActivityHostViewModelType.IsInstanceOfType(v.ViewModel))
                    : CurrentActivity;
            if (host == null)
            {
                Log($"The host of {attribute.ViewType.Name} is not shown");
            }
            return host;
        }

        /// <summary>
        /// Puts the view on the screen: its view model's view is created and appears.
        /// </summary>
        private void Add(MvxShownView shown)
        {
            _shownViews.Add(shown);
            shown.ViewModel.ViewCreated();
            shown.ViewModel.ViewAppearing();
            shown.ViewModel.ViewAppeared();
        }

        /// <summary>
        /// Takes the view and the views inside it off the screen, and their view models' views
        /// disappear and are destroyed, the views inside first, while the closing activity is still
        /// on top.
        /// </summary>
        protected void Remove(MvxShownView shown)
        {
            var removed = _shownViews.Where(v => v == shown || v.IsIn(shown)).Reverse().ToList();
            _shownViews.RemoveAll(removed.Contains);
            foreach (var view in removed)
            {
                view.ViewModel.ViewDisappearing();
                view.ViewModel.ViewDisappeared();
                view.ViewModel.ViewDestroy(true);
            }
            if (shown.Activity != null && TopActivity.Activity == shown.Activity)
            {
                TopActivity.Activity = CurrentActivity?.Activity;
            }
        }

        private static MvxAndroidCurrentTopActivity TopActivity => (MvxAndroidCurrentTopActivity)Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>();

        private Func<Type, MvxBasePresentationAttribute, MvxViewModelRequest, Task<bool>> ShowActionFor(MvxBasePresentationAttribute attribute)
        {
            if (_showActions.Count == 0)
            {
                RegisterAttributeTypes();
            }
            for (var type = attribute.GetType(); type != null; type = type.BaseType)
            {
                if (_showActions.TryGetValue(type, out var action))
                {
                    return action;
                }
            }
            throw new InvalidOperationException("No show action is registered for " + attribute.GetType().Name);
        }

        private static void Log(string message)
        {
            Mvx.IoCProvider.Resolve<IMvxLog>().Trace(message);
        }
    }
}
