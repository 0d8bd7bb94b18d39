// Stands in for MvvmCross's view lookup, built from the view assemblies. An activity or fragment
// names its view model through its generic base (BaseView<StartViewModel>); a view without one
// is matched by name (ImprintView shows ImprintViewModel).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MvvmCross.ViewModels;

namespace MvvmCross.Views
{
    public class MvxViewsContainer : IMvxViewsContainer
    {
        private readonly Dictionary<Type, Type> _byViewModel = new Dictionary<Type, Type>();
        private readonly Dictionary<string, Type> _byName = new Dictionary<string, Type>();

        public MvxViewsContainer(IEnumerable<Assembly> viewAssemblies)
        {
            var views = viewAssemblies.Distinct().SelectMany(a => a.GetTypes())
                .Where(t => t.IsClass && !t.IsAbstract && !t.ContainsGenericParameters
                            && (typeof(global::Android.App.Activity).IsAssignableFrom(t) || typeof(AndroidX.Fragment.App.Fragment).IsAssignableFrom(t)));
            foreach (var view in views)
            {
                var viewModel = ViewModelOf(view);
                if (viewModel != null)
                {
                    _byViewModel[viewModel] = view;
                }
                else
                {
                    _byName[view.Name + "Model"] = view;
                }
            }
        }

        /// <summary>
        /// Null when no view in the view assemblies shows this view model.
        /// </summary>
        public Type GetViewType(Type viewModelType)
        {
            if (_byViewModel.TryGetValue(viewModelType, out var view) || _byName.TryGetValue(viewModelType.Name, out view))
            {
                return view;
            }
            return null;
        }

        private static Type ViewModelOf(Type view)
        {
            for (var type = view; type != null; type = type.BaseType)
            {
                var viewModel = type.IsGenericType ? type.GetGenericArguments().FirstOrDefault(typeof(IMvxViewModel).IsAssignableFrom) : null;
                if (viewModel != null)
                {
                    return viewModel;
                }
            }
            return null;
        }
    }
}
